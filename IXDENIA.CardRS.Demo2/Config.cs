using System.ComponentModel;

namespace IXDENIA.CardRS.Demo2
{
    /// <summary>发卡器配置</summary>
    [Description("Demo2-根据本地文件检测房卡-Lqz建-2023.0.09")]
    public class Config
    {
    }
}
