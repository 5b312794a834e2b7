/*
 * Code-behind for the question overlay page; the given view model becomes its binding source.
 */
using System.Windows.Markup;

namespace IXDENIA.Common.Controls;

/// <summary>
/// PageQuestion.xaml 的交互逻辑
/// </summary>
public partial class PageQuestion : YKPage
{
    public PageQuestion(object vm)
    {
        InitializeComponent();
        this.DataContext = vm;
    }
}
