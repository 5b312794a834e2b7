/*
 * Shows loading, confirm and question overlays by swapping the content of the single Frame passed
 * to Init, which must be called before any overlay is shown. The static constructor builds one
 * page and one view model for each overlay kind, so later calls only update bound properties and
 * reuse those pages. All overlays share one CancellationTokenSource: each new dialog first calls
 * HideLoading, which cancels the previous one, and the button commands cancel it to end a
 * countdown early. Messages and choices are written to the log with the caller's file, member and
 * line.
 */
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using IXDENIA.Common.Base.Helper;
using IXDENIA.Common.Base.Models;

namespace IXDENIA.Common.Controls;

/// <summary>
/// 消息号模块
/// </summary>
public static class MBHelper
{

    /// <summary>
    /// Host frame for every overlay; SetFrameContent dereferences it, so any show or hide before
    /// Init throws NullReferenceException.
    /// </summary>
    private static Frame? _FrameMB;

    /// <summary>
    /// 初始化
    /// </summary>
    /// <param name="frame"></param>
    public static void Init(Frame frame)
    {
        _FrameMB = frame;
    }


    static PageLoading? _PageLoading;
    static VMLoading _VMLoading;
    static PageConfirm? _PageConfirm;
    static VMConfirm _VMConfirm;
    static PageQuestion? _PageQuestion;
    static VMQuestion _VMQuestion;
    /// <summary>
    /// Index of the question button last pressed, shared between the command below and
    /// QuestionAsync.
    /// </summary>
    static int _QuestionResult;

    /// <summary>
    /// Each page constructor runs through YKPage, which reads Application.Current.MainWindow, so
    /// the first use of this class needs the main window to exist.
    /// </summary>
    static MBHelper()
    {
        _VMLoading = new VMLoading()
        {
            Cmd = new VMCommand(o =>
            {
                HideLoading();
            })
        };
        _PageLoading = new PageLoading(_VMLoading);

        _VMConfirm = new VMConfirm()
        {
            Cmd = new VMCommand(o =>
            {
                // Ends the confirm countdown early, after which ConfirmAsync clears the frame.
                _Cts?.Cancel();
            })
        };
        _PageConfirm = new PageConfirm(_VMConfirm);

        _VMQuestion = new VMQuestion()
        {
            Cmd = new VMCommand(o =>
            {
                // The command parameter is expected to be the button's index as text; a
                // non-numeric value makes int.Parse throw.
                _QuestionResult = int.Parse(o.ToString());
                _Cts?.Cancel();
            })
        };
        _PageQuestion = new PageQuestion(_VMQuestion);
    }

    /// <summary>
    /// 隐藏所有弹出内容
    /// </summary>
    public static void HideLoading()
    {
        // Cancelling here also ends any running confirm or question countdown.
        _Cts?.Cancel();
        _VMLoading.V = Visibility.Collapsed;
        SetFrameContent(null);
    }

    public static async Task HideLoadingTask()
    {
        _Cts?.Cancel();
        _VMLoading.V = Visibility.Collapsed;
        SetFrameContent(null);
        // The returned task completes 50 ms after the overlay is cleared.
        await Task.Delay(50);
    }

    /// <summary>
    /// 显示加载框
    /// </summary>
    /// <param name="msg">提示文字</param>
    public static void Loading(string msg, [CallerFilePath] string filePath = "", [CallerLineNumber] int lineNumber = 0, [CallerMemberName] string memberName = "")
    {
        // Only a call made while the overlay is collapsed mounts the page; later calls just
        // replace the message.
        if (_VMLoading.V == Visibility.Collapsed)
        {
            _VMLoading.V = Visibility.Visible;
            SetFrameContent(_PageLoading);
        }
        _VMLoading.Msg = msg;
        LogHelper.Write(msg, filePath: filePath, memberName: memberName, lineNumber: lineNumber);
    }



    /// <summary>
    /// 显示成功框
    /// </summary>
    /// <param name="msg"></param>
    /// <param name="btnTitle">按钮上的文字</param>
    /// <param name="timeOffset">倒计时多少秒</param>
    /// <param name="filePath"></param>
    /// <param name="lineNumber"></param>
    /// <param name="memberName"></param>
    public static Task SuccessAsync(object msg, string btnTitle = "确定", int timeOffset = 15,
        [CallerFilePath] string filePath = "", [CallerLineNumber] int lineNumber = 0, [CallerMemberName] string memberName = "")
    {
        return ConfirmAsync("√", msg, btnTitle, timeOffset, filePath, lineNumber, memberName);
    }


    /// <summary>
    /// 显示错误提示
    /// </summary>
    /// <param name="msg"></param>
    /// <param name="btnTitle">按钮上的文字</param>
    /// <param name="timeOffset">倒计时多少秒</param>
    /// <param name="filePath"></param>
    /// <param name="lineNumber"></param>
    /// <param name="memberName"></param>
    public static Task WrongAsync(object msg, string btnTitle = "确定", int timeOffset = 15,
        [CallerFilePath] string filePath = "", [CallerLineNumber] int lineNumber = 0, [CallerMemberName] string memberName = "")
    {
        return ConfirmAsync("×", msg, btnTitle, timeOffset, filePath, lineNumber, memberName);
    }


    /// <summary>
    /// 显示提示
    /// </summary>
    /// <param name="msg"></param>
    /// <param name="btnTitle">按钮上的文字</param>
    /// <param name="timeOffset">倒计时多少秒</param>
    /// <param name="filePath"></param>
    /// <param name="lineNumber"></param>
    /// <param name="memberName"></param>
    public static Task InformationAsync(object msg, string btnTitle = "确定", int timeOffset = 15,
        [CallerFilePath] string filePath = "", [CallerLineNumber] int lineNumber = 0, [CallerMemberName] string memberName = "")
    {
        return ConfirmAsync("I", msg, btnTitle, timeOffset, filePath, lineNumber, memberName);
    }


    static CancellationTokenSource? _Cts;

    /// <summary>
    /// 显示确认框
    /// </summary>
    /// <param name="iconText">消息图标</param>
    /// <param name="msg">消息</param>
    /// <param name="btnTitle">按钮文字</param>
    /// <param name="timerOffset">倒计时</param>
    /// <param name="filePath"></param>
    /// <param name="lineNumber"></param>
    /// <param name="memberName"></param>
    /// <returns></returns>
    public static async Task ConfirmAsync(string iconText, object msg, string btnTitle = "确定", int timerOffset = 10,
        [CallerFilePath] string filePath = "", [CallerLineNumber] int lineNumber = 0, [CallerMemberName] string memberName = "")
    {
        // A non-string message is shown and logged as its JSON form.
        string message = msg is string str ? str : JsonHelper.ToJsonString(msg);

        LogHelper.Write("确认消息：" + message, filePath: filePath, memberName: memberName, lineNumber: lineNumber);

        _VMConfirm.Msg = message;
        _VMConfirm.TimerOffset = timerOffset;
        _VMConfirm.BtnTitle = btnTitle;
        _VMConfirm.IconText = iconText;

        // Runs before the new source is created, so it cancels only the previous dialog's
        // countdown and removes any loading overlay.
        HideLoading();
        SetFrameContent(_PageConfirm);

        // Stored in the shared field so buttons and later calls can cancel it, and kept locally so
        // the check after the loop can tell whether a later dialog has replaced it.
        var cts = _Cts = new CancellationTokenSource();
        // Counts down to 0 once per second: timerOffset 10 gives up to 11 waits, about 11 seconds.
        // The loop stops early when DelayAsync returns false for this token.
        for (int i = timerOffset; i >= 0; i--)
        {
            _VMConfirm.TimerOffset = i;
            if (!await Utility.DelayAsync(cts.Token, 1000))
            {
                break;
            }
        }

        //之后显示的弹框或加载框仍在时不清除
        if (_Cts == cts && _VMLoading.V == Visibility.Collapsed)
            SetFrameContent(null);
    }

    /// <summary>
    /// 显示提问框
    /// </summary>
    /// <param name="msg"></param>
    /// <param name="btnTitles"></param>
    /// <returns>所选按钮的序号</returns>
    public static Task<int> QuestionAsync(object msg, params string[] btnTitles)
    {
        return QuestionAsync(msg, 15, btnTitles);
    }

    public static async Task<int> QuestionAsync(object msg, int timerOffset, params string[] btnTitles)
    {
        // Reset so that a countdown ending without a click returns index 0, the first button.
        _QuestionResult = 0;
        string message = msg is string str ? str : JsonHelper.ToJsonString(msg);


        _VMQuestion.TimerOffset = timerOffset;
        _VMQuestion.Msg = message;
        // For btnTitles ["OK","Cancel"] the items become (0,"OK") and (1,"Cancel"), and the
        // pressed item's key is what the command parses.
        _VMQuestion.SetItems(btnTitles);

        HideLoading();
        SetFrameContent(_PageQuestion);

        var cts = _Cts = new CancellationTokenSource();

        for (int i = timerOffset; i >= 0; i--)
        {
            _VMQuestion.TimerOffset = i;
            if (!await Utility.DelayAsync(cts.Token, 1000))
            {
                break;
            }
        }

        //之后显示的弹框或加载框仍在时不清除
        if (_Cts == cts && _VMLoading.V == Visibility.Collapsed)
            SetFrameContent(null);

        // The chosen index is mapped back to its title; with an empty btnTitles this indexing
        // throws IndexOutOfRangeException.
        LogHelper.WriteNoCaller("选择框：" + message + " 选择结果：" + btnTitles[_QuestionResult]);

        return _QuestionResult;
    }


    /// <summary>
    /// 设置消息框内容
    /// </summary>
    /// <param name="obj"></param>
    private static void SetFrameContent(object? obj)
    {
        // Frame content may only be set on the frame's dispatcher thread, so calls from other
        // threads are marshalled there synchronously with Invoke.
        if (_FrameMB!.Dispatcher.CheckAccess())
        {
            _FrameMB!.Content = obj;
        }
        else
        {
            _FrameMB!.Dispatcher.Invoke(() =>
            {
                return _FrameMB!.Content = obj;
            });
        }
    }
}
