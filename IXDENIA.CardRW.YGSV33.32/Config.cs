/*
 * Settings loaded from JSON on the command line: LockType is sent to the SDK at initialization,
 * LockEdit chooses which SDK read and write functions run, and BeginDT and EndDT shift the card's
 * validity window in minutes.
 */
using System;
using System.ComponentModel;

namespace IXDENIA.CardRW.YGSV33;

/// <summary>
/// V33 selects the V3.3 Ex functions; any other value, V99 included, uses the V3.0 functions.
/// </summary>
public enum ELockEdit
{
    V33,
    V99
}

/// <summary>
/// Members are cast to Int16 and passed as they are to TP_Configuration, so the numbers 4 and 5 are
/// what the SDK receives.
/// </summary>
public enum ELockType
{
    RF57门锁 = 4,
    RF50门锁 = 5,
}

[Description("2022.3.7 Dev新建")]
public class Config
{
    /// <summary>
    /// 门锁类型 4：RF57 门锁  5：RF50 门锁
    /// </summary>
    [Description("门锁类型")]
    public ELockType LockType { get; set; } = ELockType.RF50门锁;

    /// <summary>
    /// 门锁SDK版本号（默认V3.3版）
    /// </summary>
    [Description("门锁版本")]
    public ELockEdit LockEdit { get; set; } = ELockEdit.V33;

    [Description("SQL数据库信息;Access:mdb文件路径、密码;SQL:服务器IP、库名、账号和密码(为空表示不需要写卡记录,英文分号(;)隔开)")]
    public string SQLData { get; set; } = "192.168.0.199;YGS-99V;sa;YOUR_PASSWORD;1";

    [Description("SQL执行是否后台处理;0-默认；1-开启；(注：SQL数据库信息 不为空生效)")]
    public Int32 SQLUploadType { get; set; } = 0;

    [Description("W-写卡时间延时；单位：秒(制卡后等待时间)")]
    public Int32 WriteTime { get; set; } = 1;

    [Description("W-延时写卡时间；单位：秒(制卡前等待时间)")]
    public Int32 WriteBeforeTime { get; set; } = 0;

    [Description("W-延时读卡时间；单位：秒(读卡前等待时间)")]
    public Int32 ReadBeforeTime { get; set; }

    [Description("房型名称|0|0默认(客房)；1：示例酒店(SL)")]
    public Int32 RoomTypeName { get; set; } = 0;

    [Description("写卡时间是否提前|0|单位分钟")]
    public Int32 BeginDT { get; set; } = 0;

    [Description("离店时间是否延后|30|单位分钟")]
    public Int32 EndDT { get; set; } = 30;

    [Description("重启门锁软件等待时长,单位秒")]
    public Int32 RestartLockTime { get; set; } = 5;
}
