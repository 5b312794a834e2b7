/*
 * Code-behind for the confirm overlay page; the given view model becomes its binding source.
 */
using System.Windows.Markup;

namespace IXDENIA.Common.Controls;

/// <summary>
/// PageConfirm.xaml 的交互逻辑
/// </summary>
public partial class PageConfirm : YKPage
{
    public PageConfirm(object vm)
    {
        InitializeComponent();
        this.DataContext = vm;
    }
}
