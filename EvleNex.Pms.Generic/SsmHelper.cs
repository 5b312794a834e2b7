/*
 * Runs an unattended room-card kiosk. StartAsync initialises the PMS helper, the card writer and
 * the ID reader, then starts two background loops. One issues a room card when an ID card is read
 * and a stay is found. The other takes an inserted card, reports checkout for each guest and
 * erases the card. The loops share the _IsBusy flag so only one works at a time. StartAsync then
 * builds the home view model, whose command opens pages or exits; GotoHome restores that home
 * state, and VMPolice lets staff resend police registration for one room.
 */
using System.Windows;
using IXDENIA.Common.Controls;
using IXDENIA.Common.Base.Helper;
using IXDENIA.Helper;
using IXDENIA.Interface;
using EvleNex.Pms.Generic.Helper;
using System.Collections.Generic;
using IXDENIA.Common.Base.Models;
using IXDENIA.Models;
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvleNex.Pms.Generic.Pages;
using IXDENIA.Sql;
using Microsoft.EntityFrameworkCore;

namespace EvleNex.Pms.Generic
{
    internal static class SsmHelper
    {
        /// <summary>
        /// Resolved once when the class is first used and shared by both loops and the command
        /// handlers.
        /// </summary>
        internal static ICardRW _RW = AssemblyHelper.GetMain<ICardRW>();
        internal static ICardRS _RS = AssemblyHelper.GetMain<ICardRS>();
        internal static IIDRead _IDRead = AssemblyHelper.GetMain<IIDRead>();
        /// <summary>
        /// Assigned only inside StartAsync, so GotoHome, which dereferences it, must not run before
        /// StartAsync has reached that point.
        /// </summary>
        static VMMain _VMMain = null!;
        public static Config PmsConfig { get; set; }

        /// <summary>
        /// Cancelled only by the Exit command; both loops test it at the top of each pass.
        /// </summary>
        static CancellationTokenSource _CTS = null!;
        /// <summary>
        /// Set while a card is being issued or taken back, and cleared in each path's finally block
        /// or early exit; the reader callback waits on it and the checkout loop skips while it is
        /// set.
        /// </summary>
        static bool _IsBusy = false;

        public static async Task StartAsync(Config config)
        {
            await Task.Delay(1000);
            PmsConfig = config;
            await PmsHelper.InitAsync(config);
            await _RW.InitAsync();

            // An empty or blank reply means the reader opened; any other text is shown as the
            // error and StartAsync returns before any loop starts, the home page is built or the
            // loading indicator is hidden.
            string retInit = await _IDRead.ExtAsync("Open");
            if (string.IsNullOrWhiteSpace(retInit) == false)
            {
                await MBHelper.WrongAsync($"身份证阅读器初始化失败：{retInit}！");
                return;
            }

            _CTS = new();
            _ = Task.Run(
                async () =>
                {
                    // Each pass arms the reader with a new token source, which the callback
                    // cancels and disposes in its finally block; the pass then awaits
                    // Utility.DelayAsync with that source before looping.
                    while (_CTS.IsCancellationRequested == false)
                    {
                        CancellationTokenSource cts = new();
                        _IDRead.Read(
                            null!,
                            async ic =>
                            {
                                try
                                {
                                    //退房处理中时等它结束
                                    while (_IsBusy)
                                        await Task.Delay(1000);
                                    // Polls once a second until the checkout loop releases the
                                    // flag, then claims it for this card.
                                    _IsBusy = true;
                                    //取房卡剩余
                                    if (_RS.GetCardStatus() == ECardStatus.卡少)
                                    {
                                        // A low stock only gives a spoken warning; issuing goes
                                        // on.
                                        TtsHelper.Speak("卡少");
                                        await Task.Delay(1000);
                                    }

                                    //取房卡无
                                    if (await _RS.NoCardAsync())
                                    {
                                        // An empty stock ends the attempt, but the finally block
                                        // still cancels cts and clears _IsBusy.
                                        TtsHelper.Speak("请补充房卡");
                                        await Task.Delay(2000);
                                        return;
                                    }
                                    TtsHelper.Speak("读取到身份证");
                                    await Task.Delay(2000);
                                    //查询入住记录
                                    var order = await PmsHelper.GetStayedOrderByIdNoAsync(ic.No);
                                    // No stay is found for this ID number, so no card is issued.
                                    if (order == null)
                                    {
                                        TtsHelper.Speak("没有查询到入住信息");
                                        await Task.Delay(2000);
                                        return;
                                    }

                                    //判断是否已经制卡
                                    if (PmsConfig.limitSendCard == EYesOrNo.是) 
                                    {
                                        using DB22 db = new();
                                        // Both the reference number and the guest name must match;
                                        // the same order under a different guest name is still
                                        // allowed a card.
                                        if (await db.RoomCards.AnyAsync(x => x.ReferenceNo == order.ReferenceNo && x.GuestName == order.TrueName))
                                        {
                                            TtsHelper.Speak("请勿重复取卡");
                                            await Task.Delay(2000);
                                            return;
                                        }
                                    }

                                    // Asks for exactly one card and sets the order's guest list to
                                    // the one ID just read, so the police check and the card write
                                    // see only this guest.
                                    order.RoomCardQuantity = 1;

                                    order.InfoIdCards = new List<InfoIdCard>() { ic };

                                    //开始公安提交
                                    string ret = await AssemblyHelper.GetMain<IPolice>().CheckAsync(order, ic);
                                    // A police rejection is only logged; the card is still
                                    // written.
                                    if (string.IsNullOrWhiteSpace(ret) == false)
                                    {
                                        LogHelper.Write($"{ic.TrueName}-{ic.No}公安上传失败！失败原因：{ret}");
                                    }

                                    IFaceLock faceLock = AssemblyHelper.GetMain<IFaceLock>();
                                    await faceLock.CheckAsync(order);

                                    //读写器写卡，写卡结果返回卡数量
                                    int successQuantity = await AssemblyHelper.GetMain<ICardRW>().WriteAndSaveDbAsync(order);
                                    // The writer returns the number of cards written, so zero
                                    // means nothing was issued.
                                    if (successQuantity == 0)
                                    {
                                        TtsHelper.Speak("制卡失败");
                                        await Task.Delay(2000);
                                        return;
                                    }

                                    TtsHelper.Speak("办理成功");
                                    await Task.Delay(2000);
                                }
                                catch (Exception ex)
                                {
                                    // Exceptions are only logged, with no spoken prompt.
                                    LogHelper.Write($"出现异常：{ex.Message}");
                                }
                                finally
                                {
                                    cts.Cancel();
                                    cts.Dispose();
                                    // Logged as handled on every path, including early returns and
                                    // exceptions.
                                    LogHelper.Write($"【{ic.No}人员处理成功】...");
                                    // Cleared last, so the checkout loop resumes only after this
                                    // card is fully handled.
                                    _IsBusy = false;
                                }
                            },
                            ""
                        );
                        await Utility.DelayAsync(cts);
                    }
                },
                _CTS.Token
            );

            _ = Task.Run(
                async () =>
                { 
                    while (_CTS.IsCancellationRequested == false)
                    {
                        LogHelper.Write($"【当前是否收发器忙碌】：{_IsBusy}");
                        // Waits while a card is being issued.
                        if (_IsBusy) 
                        {
                            await Task.Delay(1000);
                            continue;
                        }

                        //等待插卡
                        bool retWaitForInsert = await _RS.WaitForInsertAsync();       
                        LogHelper.Write($"【等待插卡结果】：{retWaitForInsert}");
                        // The flag is checked again because the ID callback may have claimed it
                        // while WaitForInsertAsync was pending; a false wait result just retries
                        // after two seconds.
                        if (_IsBusy || retWaitForInsert == false)
                        {
                            await Task.Delay(2000);
                            continue;
                        }
                        _IsBusy = true;

                        TtsHelper.Speak("正在读卡");
                        await Task.Delay(2000);
                        //读取
                        TRoomCard? room = await _RW.ReadAsync();

                        LogHelper.Write($"【接收到读写记录】:{room.ToJsonString()}");
                        // This path is outside the try block, so the flag is cleared here and
                        // _RS.Close is not called.
                        if (room == null)
                        {
                            _IsBusy = false;
                            continue;
                        }
                        try
                        {
                            if (room == null) continue;
                            // A card without a room number gets one by matching its LockNo to a
                            // room's LockRoomNo; if no room matches, RoomNo stays null and the
                            // next check rejects it.
                            room.RoomNo ??= PmsHelper.Rooms.FirstOrDefault(ii => ii.LockRoomNo == room?.LockNo)?.RoomNo;
                            if (string.IsNullOrWhiteSpace(room.RoomNo))
                            {
                                TtsHelper.Speak("没有读取到房号");
                                await Task.Delay(2000);
                                // Gives the card back; the continue inside the try still runs the
                                // finally block, so Close and the flag reset happen.
                                await _RS.SendToTakeAsync();
                                continue;
                            }
                            TOrder? retCheckin = await PmsHelper.GetStayedOrderByRoomNoAsync(room.RoomNo);
                            if (retCheckin == null)
                            {
                                TtsHelper.Speak("没有查询到入住记录");
                                await Task.Delay(2000);
                                await _RS.SendToTakeAsync();
                                continue;
                            }
                            // Every guest on the stay is sent to the police check; failures are
                            // only logged and checkout goes on.
                            foreach (InfoIdCard ic in retCheckin.InfoIdCards)
                            {
                                //开始公安提交
                                string ret = await AssemblyHelper.GetMain<IPolice>().CheckAsync(retCheckin, ic);
                                if (string.IsNullOrWhiteSpace(ret) == false)
                                {
                                    LogHelper.Write($"{ic.TrueName}-{ic.No}公安退房失败！失败原因：{ret}");
                                }
                            }

                            try
                            {
                                // Errors from erasing are swallowed, so Rec and the success prompt
                                // follow whether or not the erase threw; only the log line depends
                                // on it.
                                _RW.EraseAndSave(room);
                                LogHelper.Write($"【注销成功】...");
                            }
                            catch
                            {
                            }
                            _RS.Rec();
                            TtsHelper.Speak("退房成功");
                            await Task.Delay(2000);
                        }
                        catch (Exception ex)
                        {
                            LogHelper.Write(ex.Message);
                            TtsHelper.Speak("退房失败");
                            // On any other error the card is given back to the guest.
                            await _RS.SendToTakeAsync();
                        }
                        finally
                        {
                            // Runs on every path inside the try, including each continue.
                            _RS.Close();
                            LogHelper.Write($"【退房结束】...");
                            _IsBusy = false;
                        }
                    }
                },
                _CTS.Token
            );

            _VMMain = new VMMain();
            // Lets other code call GotoHome through AssemblyHelper to get back to the home state.
            AssemblyHelper.ActionGotoHome = GotoHome;
            _VMMain.Commands = new VMCommand(
                async o => 
                {
                    try
                    {
                        // Disables the commands and hides home while a command runs; after Police
                        // or Room they stay disabled until GotoHome runs.
                        _VMMain.CanExecuteCmd = false;
                        _VMMain.VHome = Visibility.Collapsed;
                        switch (o.ToString())
                        {
                            case "Exit":
                                // Stops both loops, closes the ID reader and then closes the main
                                // window.
                                _CTS.Cancel();
                                await _IDRead.ExtAsync("Close");
                                Application.Current.MainWindow.Close();
                                break;
                            case "Police":
                                AssemblyHelper.SetWorkAreaContent(new PagePolice());
                                break;
                            case "Room":
                                AssemblyHelper.SetWorkAreaContent(new PageRoom());
                                break;
                        }
                    }
                    catch (Exception ex)
                    {
                        LogHelper.Write(ex?.ToString() + "\r\n" + ex.InnerException?.Message);
                        await MBHelper.WrongAsync(ex.Message + "\r\n" + ex.InnerException?.Message);
                        // Any error returns the screen to home and re-enables the commands.
                        GotoHome();
                    }
                }, o => _VMMain.CanExecuteCmd);

            PageHome page = new PageHome(config, _VMMain);
            // Shows the home page offset by the configured MarginTop.
            AssemblyHelper.SetHomeContent(page, config.MarginTop);
            
            // Reached only when the reader opened, so the loading indicator stays up on that early
            // return.
            MBHelper.HideLoading();
        }

        public static void GotoHome()
        {
            // Stops speech, clears both work areas, then shows home and re-enables commands,
            // undoing what the command handler set.
            TtsHelper.Stop();
            AssemblyHelper.SetWorkArea2Content(null);
            AssemblyHelper.SetWorkAreaContent(null);
            _VMMain.VHome = Visibility.Visible;
            _VMMain.CanExecuteCmd = true;
        }
    }

    /// <summary>
    /// Raises change notices for VHome and CanExecuteCmd; CanExecuteCmd is also the predicate the
    /// home command uses to decide whether it can run.
    /// </summary>
    public class VMMain : VMBase
    {
        public VMCommand Commands { get; set; }

        Visibility _VHome = Visibility.Visible;
        public Visibility VHome
        {
            get => _VHome;
            set
            {
                _VHome = value;
                RaisePropertyChanged(nameof(VHome));
            }
        }

        bool _CanExecuteCmd = true;
        public bool CanExecuteCmd
        {
            get => _CanExecuteCmd;
            set
            {
                _CanExecuteCmd = value;
                RaisePropertyChanged(nameof(CanExecuteCmd));
            }
        }
    }

    public class VMPolice : VMBase
    {
        /// <summary>
        /// Resolved once for each view model instance.
        /// </summary>
        IPolice _Police = AssemblyHelper.GetMain<IPolice>();
        public VMCommand Cmd { get; set; }

        string _RoomNo;
        public string RoomNo
        {
            get => _RoomNo;
            set
            {
                _RoomNo = value;
                RaisePropertyChanged(nameof(RoomNo));
            }
        }

        public VMPolice()
        {
            //提交这个房间在住订单的每位客人，显示治安系统的回答
            Cmd = new VMCommand(async o =>
            {
                try
                {
                    MBHelper.Loading("正在查询入住记录...");
                    // The room number is trimmed, and a null entry becomes an empty string.
                    TOrder? order = await PmsHelper.GetStayedOrderByRoomNoAsync(RoomNo?.Trim() ?? "");
                    if (order == null)
                    {
                        await MBHelper.WrongAsync($"房间{RoomNo}没有查询到入住记录");
                        return;
                    }
                    var answers = new List<string>();
                    foreach (InfoIdCard ic in order.InfoIdCards)
                    {
                        string ret = await _Police.CheckAsync(order, ic);
                        // A blank reply is shown as 登记成功 and any other reply is shown as given,
                        // one line per guest, for example two guests give two lines joined by
                        // CRLF.
                        answers.Add($"{ic.GetPrivateTrueNameAndSex()}：{(string.IsNullOrWhiteSpace(ret) ? "登记成功" : ret)}");
                    }
                    await MBHelper.InformationAsync(string.Join("\r\n", answers));
                }
                catch (Exception ex)
                {
                    // An exception partway through the guests discards the replies already
                    // collected and shows only the error.
                    LogHelper.Write(ex);
                    await MBHelper.WrongAsync("治安登记失败：" + ex.Message);
                }
            });
        }
    }
}
