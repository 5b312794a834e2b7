/*
 * Two ListBox subclasses, each overriding its default style key with its own type, so the theme
 * can style the plain and wrapper variants differently.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

namespace IXDENIA.Common.Controls;

/// <summary>
/// 自定义列表
/// </summary>
public class YKListBox : ListBox
{
    static YKListBox()
    {
        DefaultStyleKeyProperty.OverrideMetadata(typeof(YKListBox), new FrameworkPropertyMetadata(typeof(YKListBox)));
    }
}

/// <summary>
/// 自定义列表
/// </summary>
public class YKListBoxWrapper : ListBox
{
    static YKListBoxWrapper()
    {
        DefaultStyleKeyProperty.OverrideMetadata(typeof(YKListBoxWrapper), new FrameworkPropertyMetadata(typeof(YKListBoxWrapper)));
    }
}
