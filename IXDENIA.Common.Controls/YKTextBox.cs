/*
 * TextBox subclass that takes its default style from the theme entry keyed by YKTextBox.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

namespace IXDENIA.Common.Controls;
public class YKTextBox : TextBox
{
    static YKTextBox()
    {
        DefaultStyleKeyProperty.OverrideMetadata(typeof(YKTextBox), new FrameworkPropertyMetadata(typeof(YKTextBox)));
    }
}
