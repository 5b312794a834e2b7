/*
 * Holds the settings for card reading and writing: waits before and after reads and writes,
 * check-in and check-out minute offsets, a lock-software restart wait, a write-retry count, and
 * whether to force a secondary card or save writes to the PMS. It is a plain property bag with
 * defaults and no logic.
 */
using System.ComponentModel;
using IXDENIA.Common.Help;
using IXDENIA.Models;

namespace IXDENIA.CardRW.Base
{
    [Description("Dev建-2023.10.09")]
    public class ConfigBase
    {
        /// <summary>
        /// Has no initializer, so it starts at 0 seconds, like WriteBeforeTime.
        /// </summary>
        [Description("W-延时读卡时间；单位：秒(读卡前等待时间)")]
        public int ReadBeforeTime { get; set; }
        [Description("W-入住提前分钟数")]
        public int PresetMinutes { get; set; } = 0;
        [Description("W-退房延迟分钟数")]
        public int RetardationMinutes { get; set; } = 0;
        [Description("W-重启门锁软件等待时长,单位秒")]
        public int RestartLockTime { get; set; } = 10;
        [Description("W-是否强制写副卡")]
        public EYesOrNo IsViceCard { get; set; } = EYesOrNo.是;

        [Description("W-延时写卡时间；单位：秒(制卡前等待时间)")]
        public int WriteBeforeTime { get; set; } = 0;

        [Description("W-写卡时间延时；单位：秒(制卡后等待时间)")]
        public int WriteTime { get; set; } = 1;

        /// <summary>
        /// By its description, this is the number of retry rounds after a failed write; it defaults
        /// to 2.
        /// </summary>
        [Description("W-写卡失败轮训次数")]
        public int WriteEorrNum { get; set; } = 2;

        [Description("W-写卡保存至Pms标识")]
        public int SavePmsFlag { get; set; } = 1;

        [Description("W-写卡是否保存至Pms")]
        public EWriteSavePms WriteSavePms { get; set; } = EWriteSavePms.默认不上传;
    }
}
