/*
 * Police registration page bound to a new VMPolice; Home calls ActionGotoHome and does nothing
 * while that is unset.
 */
using System.Windows;
using IXDENIA.Common.Controls;
using IXDENIA.Helper;

namespace EvleNex.Pms.Generic.Pages
{
    /// <summary>
    /// 治安登记：按房号提交在住客人
    /// </summary>
    public partial class PagePolice : YKPage
    {
        public PagePolice()
        {
            InitializeComponent();
            DataContext = new VMPolice();
        }

        private void Home_Click(object sender, RoutedEventArgs e) => AssemblyHelper.ActionGotoHome?.Invoke();
    }
}
