/*
 * Picks a button template for each KeyValuePair<int,string> item: key 0 gets DTCancel and any
 * other key gets DTDefault; any other item type makes the cast throw.
 */
using System.Windows;
using System.Windows.Controls;

namespace IXDENIA.Common.Controls;

public class DTSelectorBtn : DataTemplateSelector
{
    public DataTemplate DTCancel { get; set; }
    public DataTemplate DTDefault { get; set; }

    public override DataTemplate SelectTemplate(object item, DependencyObject container)
    {
        if (((KeyValuePair<int, string>)item).Key == 0)
        {
            return DTCancel;
        }
        return DTDefault;
    }
}
