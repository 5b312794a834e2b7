/*
 * Plug-in kinds. GetMain maps IPms to Pms by dropping the first letter, so each member name must
 * match its interface name.
 */
using System.ComponentModel;

namespace IXDENIA.Helper
{
    /// <summary>
    /// 分类名
    /// </summary>
    public enum EAssemblyType
    {
        [Description("PmsUI")]
        Pms = 0,
        [Description("证件UI")]
        IDRead = 1,
        [Description("发卡器UI")]
        CardRS = 2,
        [Description("读写器UI")]
        CardRW = 3,
        [Description("客控UI")]
        FaceLock = 4,
        [Description("治安UI")]
        Police = 5
    }
}
