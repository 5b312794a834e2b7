/*
 * Button that takes its default style keyed by its own type, not Button's.
 */
using System.Windows;
using System.Windows.Controls;

namespace IXDENIA.Common.Controls;
public class YKButton : Button
{
    static YKButton()
    {
        DefaultStyleKeyProperty.OverrideMetadata(typeof(YKButton), new FrameworkPropertyMetadata(typeof(YKButton)));
    }
}
