/*
 * HeaderedContentControl whose default style and template are looked up under the YKContainer type
 * key.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

namespace IXDENIA.Common.Controls;

public class YKContainer : HeaderedContentControl
{
    static YKContainer()
    {
        DefaultStyleKeyProperty.OverrideMetadata(typeof(YKContainer), new FrameworkPropertyMetadata(typeof(YKContainer)));
    }
}
