/*
 * DataGrid subclass that overrides its default style key so the theme style for YKDataGrid
 * applies.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

namespace IXDENIA.Common.Controls;

public class YKDataGrid : DataGrid
{
    static YKDataGrid()
    {
        DefaultStyleKeyProperty.OverrideMetadata(typeof(YKDataGrid), new FrameworkPropertyMetadata(typeof(YKDataGrid)));
    }
}
