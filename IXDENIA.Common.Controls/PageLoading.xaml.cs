/*
 * Code-behind for the loading overlay page; the given view model becomes its binding source.
 */
using System.Windows.Media.Animation;

namespace IXDENIA.Common.Controls;

/// <summary>
/// PageLoading.xaml 的交互逻辑
/// </summary>
public partial class PageLoading : YKPage
{
    public PageLoading(object vm)
    {
        InitializeComponent();
        this.DataContext = vm;
    }
}
