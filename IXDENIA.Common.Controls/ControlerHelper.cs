/*
 * Holds shared static brushes and a flag that any code can reassign; YKPage reads Foreground each
 * time a page is constructed.
 */
using System.Windows.Media;

namespace IXDENIA.Common.Controls;

/// <summary>
/// 控件样式管理
/// </summary>
public static class ControlerHelper
{
    public static bool IsWindowize = false;

    public static SolidColorBrush Foreground = new(Colors.Black);
    public static SolidColorBrush Background = new(Color.FromRgb(230, 230, 230))
    {
        Opacity = 0.74
    };

    public static SolidColorBrush BackgroundMain = new(Color.FromRgb(203, 202, 203))
    {
        Opacity = 1
    };

    /// <summary>
    /// Points to the same brush object as Background, so changing that brush's properties changes
    /// both.
    /// </summary>
    public static SolidColorBrush BackgroundTool = Background;
}
