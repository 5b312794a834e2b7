/*
 * Home page. It shows the hotel and company names from Config and binds to VMMain. Exit is guarded
 * by a password panel: Exit shows an emptied panel, Cancel hides it, and OK hides it and runs the
 * view model's "Exit" command only when the typed text matches ExitPassword.
 */
using System.Windows;
using IXDENIA.Common.Controls;

namespace EvleNex.Pms.Generic.Pages
{
    /// <summary>
    /// 首页：酒店名称、技术支持，治安登记、房间列表、退出（先输入退出密码）
    /// </summary>
    public partial class PageHome : YKPage
    {
        private readonly Config _Config;
        private readonly VMMain _VM;

        public PageHome(Config config, VMMain vm)
        {
            InitializeComponent();
            _Config = config;
            _VM = vm;
            DataContext = vm;
            TBHotelName.Text = config.HotelName;
            TBCompanyName.Text = config.CompanyName;
        }

        private void Exit_Click(object sender, RoutedEventArgs e)
        {
            // Clears the previous attempt so each exit starts with an empty box.
            TBPassword.Text = "";
            SPExit.Visibility = Visibility.Visible;
        }

        private void ExitCancel_Click(object sender, RoutedEventArgs e)
        {
            SPExit.Visibility = Visibility.Collapsed;
        }

        private async void ExitOk_Click(object sender, RoutedEventArgs e)
        {
            SPExit.Visibility = Visibility.Collapsed;
            // The input is compared exactly with the text form of ExitPassword, so extra spaces
            // fail. After a wrong password the panel stays hidden and Exit must be pressed again.
            if (TBPassword.Text != _Config.ExitPassword.ToString())
            {
                await MBHelper.WrongAsync("退出密码错误");
                return;
            }
            _VM.Commands.Execute("Exit");
        }
    }
}
