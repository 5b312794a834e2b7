/*
 * Room grid over PmsHelper.Rooms, bound to the list present at construction; Home returns through
 * ActionGotoHome if set.
 */
using System.Windows;
using EvleNex.Pms.Generic.Helper;
using IXDENIA.Common.Controls;
using IXDENIA.Helper;

namespace EvleNex.Pms.Generic.Pages
{
    /// <summary>
    /// 房间列表：房号、房型、门锁房号
    /// </summary>
    public partial class PageRoom : YKPage
    {
        public PageRoom()
        {
            InitializeComponent();
            DGRooms.ItemsSource = PmsHelper.Rooms;
        }

        private void Home_Click(object sender, RoutedEventArgs e) => AssemblyHelper.ActionGotoHome?.Invoke();
    }
}
