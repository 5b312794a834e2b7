/*
 * ContentControl whose default style is looked up under its own type key instead of
 * ContentControl's.
 */
using System.Windows;
using System.Windows.Controls;

namespace IXDENIA.Common.Controls;

public class YKBorder : ContentControl
{
    static YKBorder()
    {
        DefaultStyleKeyProperty.OverrideMetadata(typeof(YKBorder), new FrameworkPropertyMetadata(typeof(YKBorder)));
    }
}
