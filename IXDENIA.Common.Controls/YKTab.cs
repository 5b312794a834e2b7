/*
 * Tab control and tab item subclasses, each overriding its default style key with its own type so
 * that the theme styles for YKTab and YKTabItem apply instead of the base ones.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

namespace IXDENIA.Common.Controls;

/// <summary>
/// 自定义选项卡
/// </summary>
public class YKTab : TabControl
{
    static YKTab()
    {
        DefaultStyleKeyProperty.OverrideMetadata(typeof(YKTab), new FrameworkPropertyMetadata(typeof(YKTab)));
    }
}

/// <summary>
/// 自定义单选项
/// </summary>
public class YKTabItem : TabItem
{
    static YKTabItem()
    {
        DefaultStyleKeyProperty.OverrideMetadata(typeof(YKTabItem), new FrameworkPropertyMetadata(typeof(YKTabItem)));
    }
}
