/*
 * TextBlock whose default style is resolved under the YKTextBlock type key.
 */
using System.Windows;
using System.Windows.Controls;

namespace IXDENIA.Common.Controls;

public class YKTextBlock : TextBlock
{
    static YKTextBlock()
    {
        DefaultStyleKeyProperty.OverrideMetadata(typeof(YKTextBlock), new FrameworkPropertyMetadata(typeof(YKTextBlock)));
    }
}
