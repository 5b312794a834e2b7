/*
 * Wraps LockSDK.dll for the console host: each public method logs, calls one native function and
 * turns its integer status into a ResponseBase. Status codes are cast to EReturnValue, whose
 * member name becomes the message, and only 操作成功 (1) counts as success. Every method reads the
 * shared static _Config: LockType at initialization, LockEdit to choose between the V3.3 Ex and
 * V3.0 read and write functions, and BeginDT and EndDT when writing. Output values come back
 * through StringBuilder buffers with capacity 32.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using static LockCardApp;

namespace IXDENIA.CardRW.YGSV33;

/// <summary>
/// 门锁
/// </summary>
internal class YGSV33
{
    /// <summary>
    /// Static and shared across instances; the host replaces it from its command-line JSON before
    /// any command runs.
    /// </summary>
    internal static Config _Config = new();

    private const string DllFileName = "LockSDK.dll";

    /// <summary>
    /// 返回标志
    /// </summary>
    private enum EReturnValue
    {
        /// <summary>
        /// An SDK return value with no member here still casts. Its ToString then gives the bare
        /// number, which becomes the error message.
        /// </summary>
        操作成功 = 1,
        没检测到卡片 = -1,
        没检测到读卡器 = -2,
        无效卡 = -3,
        卡类型错误 = -4,
        读写错误 = -5,
        端口未打开 = -6,
        数据卡结束 = -7,
        无效参数 = -8,
        无效操作 = -9,
        其它错误 = -10,
        端口已被占用 = -11,
        通讯错误 = -12,
        客户码错误 = -20,
        未注册 = -29,
        无授权卡信息 = -30,
        房数超出了可用扇区 = -31,
    }

    #region 调用底层（DLL）

    /// <summary>
    /// 初始化读写头
    /// </summary>
    /// <param name="LockType"></param>
    /// <returns></returns>
    [DllImport(DllFileName)]
    private static extern int TP_Configuration(Int16 LockType);

    /// <summary>
    /// 制作房卡（V3.0版函数）
    /// </summary>
    /// <param name="card_snr">生成的房卡物理卡号</param>
    /// <param name="room_no">房号（0-999999）</param>
    /// <param name="checkin_time">入住时间yyyy-mm-dd hh:mm:ss</param>
    /// <param name="checkout_time">离店时间 yyyy-mm-dd hh:mm:ss</param>
    /// <param name="iflags">制卡标志,0主卡,8子卡</param>
    /// <returns></returns>
    [DllImport(DllFileName)]
    private static extern int TP_MakeGuestCard(StringBuilder card_snr, string room_no, string checkin_time, string checkout_time, Int16 iflags);

    /// <summary>
    /// 制作房卡（V3.3版函数）
    /// </summary>
    /// <param name="card_snr">生成的房卡物理卡号</param>
    /// <param name="room_no">房号（0-999999）</param>
    /// <param name="checkin_time">入住时间yyyy-mm-dd hh:mm:ss</param>
    /// <param name="checkout_time">离店时间 yyyy-mm-dd hh:mm:ss</param>
    /// <param name="iflags">制卡标志,0主卡,8子卡</param>
    /// <returns></returns>
    [DllImport(DllFileName)]
    private static extern int TP_MakeGuestCardEx(StringBuilder card_snr, string room_no, string checkin_time, string checkout_time, Int32 iflags);

    /// <summary>
    /// 读取房卡（V3.0版函数）
    /// </summary>
    /// <param name="card_snr">物理卡号</param>
    /// <param name="room_no">入住房号</param>
    /// <param name="checkin_time">入住时间</param>
    /// <param name="checkout_time">离店时间</param>
    /// <returns></returns>
    [DllImport(DllFileName)]
    private static extern int TP_ReadGuestCard(StringBuilder card_snr, StringBuilder room_no, StringBuilder checkin_time, StringBuilder checkout_time);

    /// <summary>
    /// 读取房卡（V3.3版函数）
    /// </summary>
    /// <param name="card_snr">物理卡号</param>
    /// <param name="room_no">入住房号</param>
    /// <param name="checkin_time">入住时间</param>
    /// <param name="checkout_time">离店时间</param>
    /// <param name="iflags">房卡类型，0主卡，8子卡</param>
    /// <returns></returns>
    [DllImport(DllFileName)]
    private static extern int TP_ReadGuestCardEx(StringBuilder card_snr, StringBuilder room_no, StringBuilder checkin_time, StringBuilder checkout_time, ref Int32 iflags);

    /// <summary>
    /// 清除房卡
    /// </summary>
    /// <param name="card_snr"></param>
    /// <returns></returns>
    [DllImport(DllFileName)]
    private static extern int TP_CancelCard(StringBuilder card_snr);

    /// <summary>
    /// 获取卡号
    /// </summary>
    /// <param name="card_snr"></param>
    /// <returns></returns>
    [DllImport(DllFileName)]
    private static extern int TP_GetCardSnr(StringBuilder card_snr);
    #endregion

    /// <summary>
    /// 初始化
    /// </summary>
    /// <returns></returns>
    public async Task<ResponseBase> InitTaskAsync()
    {
        var prefix = "[初始化]";
        await Task.Delay(100);
        // RF57 passes 4 and RF50 passes 5 to the SDK.
        var ret = (EReturnValue)TP_Configuration((short)_Config.LockType);
        LogHelper.Write(prefix + "-结果：" + ret.ToString());
        return new ResponseBase(ret == EReturnValue.操作成功, ret.ToString());
    }

    /// <summary>
    /// 注销
    /// </summary>
    /// <returns></returns>
    public ResponseBase Erase()
    {
        var prefix = "[注销卡]";

        var card_snr = new StringBuilder(32);
        // The card number written into card_snr is not returned; the response carries only the
        // status.
        var ret = (EReturnValue)TP_CancelCard(card_snr);
        LogHelper.Write(prefix + "-结果：" + ret.ToString());
        return new() { Code = ret == EReturnValue.操作成功, Message = ret.ToString() };
    }

    /// <summary>
    /// 读卡
    /// </summary>
    /// <returns></returns>
    public async Task<ResponseBase> ReadTaskAsync()
    {
        var prefix = "[读卡]";
        LogHelper.Write(prefix + "-开始");
        await Task.Delay(500);

        //门锁编号         （成功后读取到的）
        var card_snr = new StringBuilder(32);
        var roomno = new StringBuilder(32);
        var intime = new StringBuilder(32);
        var outtime = new StringBuilder(32);
        // Together with the 500 ms await, the read waits about 1.3 s before calling the SDK, and
        // this sleep blocks the thread.
        Thread.Sleep(800);

        EReturnValue ret;
        if (_Config.LockEdit == ELockEdit.V33)  //V33锁
        {
            var iFlags = 0;
            // The card flag (0 main, 8 sub) comes back in iFlags but is not reported.
            ret = (EReturnValue)TP_ReadGuestCardEx(card_snr, roomno, intime, outtime, ref iFlags);
        }
        else
            ret = (EReturnValue)TP_ReadGuestCard(card_snr, roomno, intime, outtime);

        // All four buffers are logged even on failure, so any partial SDK output is visible in the
        // log.
        LogHelper.Write($"{prefix}-结果:{ret};card_snr:{card_snr};roomno:{roomno};intime:{intime};outtime:{outtime};");

        if (ret != EReturnValue.操作成功)
            return new ResponseBase(ret.ToString());

        // Normalizes the room number into a lock number. It trims, collapses '.00' and then '.0'
        // to '.', and drops leading zeros, e.g. '001.002' becomes '001.2' and then '1.2'.
        var lockNo = roomno.ToString()?.Trim().Replace(".00", ".").Replace(".0", ".")?.TrimStart('0');
        return new() { Code = true, LockNo = lockNo, CardNo = card_snr.ToString() };
    }

    /// <summary>
    /// 写卡
    /// </summary>
    /// <param name="isMain"></param>
    /// <param name="lockNo"></param>
    /// <param name="dtBegin"></param>
    /// <param name="dtEnd"></param>
    /// <returns></returns>
    public async Task<ResponseBase> WriteTaskAsync(bool isMain, string lockNo, DateTime dtBegin, DateTime dtEnd)
    {
        await Task.Delay(200);
        LogHelper.Write($"[写卡]-开始-{isMain}-{lockNo}-开始时间：{dtBegin}-结束时间：{dtEnd}");

        var card_snr = new StringBuilder(32);
        // Widens the validity window: the start moves BeginDT minutes earlier and the end EndDT
        // minutes later. With the defaults 0 and 30, a stay ending at 12:00 is written as ending
        // at 12:30.
        var intime = dtBegin.AddMinutes(-_Config.BeginDT).ToString("yyyy-MM-dd HH:mm:ss");
        var outtime = dtEnd.AddMinutes(_Config.EndDT).ToString("yyyy-MM-dd HH:mm:ss");

        EReturnValue ret;
        // Flag 0 writes a main card and 8 a sub card. The V3.3 function takes the flag as Int32
        // and the V3.0 one as Int16.
        if (_Config.LockEdit == ELockEdit.V33)
            ret = (EReturnValue)TP_MakeGuestCardEx(card_snr, lockNo, intime, outtime, isMain ? 0 : 8);
        else
            ret = (EReturnValue)TP_MakeGuestCard(card_snr, lockNo, intime, outtime, (short)(isMain ? 0 : 8));
        LogHelper.Write($"[写卡]-结果:{ret};card_snr:{card_snr};lockNo:{lockNo};intime:{intime};outtime:{outtime};");
        // Card and lock numbers are set even on failure, but in that case the host prints only the
        // message.
        return new ResponseBase(ret == EReturnValue.操作成功, ret.ToString(), card_snr.ToString(), lockNo);
    }
}
