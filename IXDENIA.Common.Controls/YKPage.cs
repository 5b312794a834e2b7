/*
 * Base page that copies the main window's font size and the shared foreground brush at
 * construction, so a main window must already exist.
 */
using System.Windows;
using System.Windows.Controls;

namespace IXDENIA.Common.Controls;

/// <summary>
/// YK页
/// </summary>
public class YKPage : Page
{
    public YKPage()
    {
        this.FontSize = Application.Current.MainWindow.FontSize;

        this.Foreground = ControlerHelper.Foreground;
    }
}
