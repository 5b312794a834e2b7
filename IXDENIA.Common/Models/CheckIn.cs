/*
 * Check-in kinds as bit flags with power-of-two values, so kinds combine. For example, 2 | 256
 * gives 258.
 */
using System;

namespace IXDENIA.Models
{
    /// <summary>
    /// 入住类型
    /// </summary>
    [Flags]
    public enum ECheck
    {
        散客 = 1 ,
        过夜房 = 2,
        钟点房 = 4,
        团队 = 8,
        访客 = 16,
        续住 = 32,
        退房 = 64,
        凌晨房 = 128,
        入住发卡 = 256
    }
}
