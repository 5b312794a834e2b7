/*
 * Setup entry point. It hides the loading indicator and shows a PageSetup with a fresh VMSetup in
 * the work area; both parameters are ignored.
 */
using IXDENIA.Common.Controls;
using IXDENIA.Helper;
using IXDENIA.Interface;

namespace IXDENIA.Setup
{
    /// <summary>
    /// 设置：插件配置和每个插件的Config
    /// </summary>
    public class Main : ISetup
    {
        /// <summary>
        /// Static shortcut that never asks to change the hotel.
        /// </summary>
        public static Task StartAsync(bool needLogin) => new Main().StartAsync(needLogin, false);

        /// <summary>
        /// 显示设置页
        /// </summary>
        /// <param name="needLogin">登录厂商云端，这个登录服务不在此重建</param>
        /// <param name="needChangeHotel">在云端选择酒店，同上</param>
        public Task StartAsync(bool needLogin, bool needChangeHotel)
        {
            MBHelper.HideLoading();
            AssemblyHelper.SetWorkAreaContent(new PageSetup(new VMSetup()));
            return Task.CompletedTask;
        }
    }
}
