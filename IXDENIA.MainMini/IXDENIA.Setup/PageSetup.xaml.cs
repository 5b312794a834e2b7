/*
 * Setup page that binds the given VMSetup as its data context.
 */
using IXDENIA.Common.Controls;

namespace IXDENIA.Setup
{
    /// <summary>
    /// 设置页
    /// </summary>
    public partial class PageSetup : YKPage
    {
        public PageSetup(VMSetup vm)
        {
            InitializeComponent();
            DataContext = vm;
        }
    }
}
