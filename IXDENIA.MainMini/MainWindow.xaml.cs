/*
 * Runs the main window and startup. Once the window loads, it downloads changed files for each
 * non-Publish plugin config, then starts the IPms main entry or falls back to the setup screen.
 * The constructor hands the window's frames to MBHelper and AssemblyHelper, which the class then
 * uses for messages and navigation. Closing only hides the window. Unhandled dispatcher errors are
 * logged, reported and followed by a return home.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using IXDENIA.Common.Base.Helper;
using IXDENIA.Common.Controls;
using IXDENIA.Helper;
using IXDENIA.Interface;
using IXDENIA.Setup;

namespace IXDENIA.MainMini
{
    /// <summary>
    /// MainWindow.xaml 的交互逻辑
    /// </summary>
    public partial class MainWindow : Window
    {
        #region ctor
        public MainWindow()
        {
            InitializeComponent();

            #region 全局错误捕获
            // Subscribed before the window loads, so errors raised during plugin update and
            // startup reach this handler.
            Application.Current.DispatcherUnhandledException += Current_DispatcherUnhandledException;
            #endregion

            MBHelper.Init(FrameMB);

            #region 组件导航
            // ShowActionMenu later reads these same frames' Content to decide whether its menu may
            // open.
            AssemblyHelper.SetFrame(FrameHome, FrameWorkArea, FrameWorkArea2);
            #endregion

            Loaded += MainWindow_Loaded;
        }

        #endregion

        #region handle
        protected override void OnClosing(CancelEventArgs e)
        {
            // Cancelling keeps the window and process alive; Open_Click or a taskbar double-click
            // brings the window back.
            e.Cancel = true;
            Hide();
            base.OnClosing(e);
        }
        #endregion

        #region handle
        void Open_Click(object sender, RoutedEventArgs e)
        {
            Show();
            Activate();
        }

        void Exit_Click(object sender, RoutedEventArgs e)
        {
            Application.Current.Shutdown();
        }
        void TaskbarIcon_MouseDoubleClick(object sender, RoutedEventArgs e)
        {
            Show();
            Activate();
        }

        #region 全局错误捕获
        private async void Current_DispatcherUnhandledException(object sender, System.Windows.Threading.DispatcherUnhandledExceptionEventArgs e)
        {
            // Marking the exception handled keeps WPF from terminating the application.
            e.Handled = true;

            var s = $@"{this.GetType().Name}系统错误：
            {e.Exception.Message}
            {e.Exception.InnerException?.Message}

            {e.Exception.StackTrace}";

            // The millisecond timestamp gives each error its own file under YKLog.
            var filePath = Path.Combine(ConstHelper.CurrentDirectory, "YKLog", "Ex" + DateTime.Now.ToString("yyyy-MM-dd-HH-mm-ss-fff") + ".txt");
            File.WriteAllText(filePath, s);
            await MBHelper.WrongAsync("发生系统错误" + e.Exception.Message + "，将返回首页");
            // Runs after the error message is awaited, and only if a home action has been
            // registered.
            AssemblyHelper.ActionGotoHome?.Invoke();
        }
        #endregion
        #endregion

        #region 加载完成
        private async void MainWindow_Loaded(object sender, RoutedEventArgs e)
        {
            #region 刷新程序集
            // Awaited first, so the plugin check in HomeAsync runs only after downloads finish.
            await UpdateAssemblyAsync();
            #endregion

            #region 导航首页
            await HomeAsync();
            #endregion
        }

        #endregion

        #region 返回首页
        /// <summary>
        /// 返回首页
        /// </summary>
        /// <returns></returns>
        private static async Task HomeAsync()
        {
            if (AssemblyHelper.Configs.Count == 0)
            {
                await SetupAsync();
            }
            else
            {
                try
                {
                    // A missing IPms entry, a failing start and having no configs all end on the
                    // setup screen.
                    var pms = AssemblyHelper.GetMain<IPms>();
                    if (pms == null)
                    {
                        await SetupAsync();
                    }
                    else
                    {
                        await pms.StartAsync();
                    }
                }
                catch (Exception ex)
                {
                    LogHelper.Write(ex);
                    await MBHelper.WrongAsync("PMS插件启动失败：" + ex.Message);
                    await SetupAsync();
                }
            }
        }

        private static async Task SetupAsync()
        {
            // Passes true only when no config has Publish status: two test configs give true,
            // while one published config gives false.
            await Setup.Main.StartAsync(!AssemblyHelper.Configs.Any(ii => ii.AssemblyStatus == EAssemblyStatus.Publish));
        }
        /// <summary>
        /// Kills other processes whose name contains "IXDENIA." and differs from this process's
        /// name. Each failed Kill is swallowed, so the remaining processes are still tried.
        /// </summary>
        private static void DownloadAppAsync()
        {
            var self = Process.GetCurrentProcess();
            foreach (var ps in Process.GetProcesses().Where(ii => ii.Id != self.Id && ii.ProcessName != self.ProcessName && ii.ProcessName.Contains("IXDENIA.")))
            {
                try
                {
                    ps.Kill();
                }
                catch
                {
                }
            }
        }
        #endregion

        #region 更新插件
        /// <summary>
        /// 更新插件
        /// </summary>
        /// <returns></returns>
        public static async Task UpdateAssemblyAsync()
        {
            // Published configs are skipped here. The loop stops at the first plugin whose
            // download reports false.
            foreach (var item in AssemblyHelper.Configs.Where(ii => ii.AssemblyStatus != EAssemblyStatus.Publish))
            {
                MBHelper.Loading("检查插件" + item.AssemblyName + "...");
                if (!await DownloadDllAsync(item.AssemblyStatus, item.AssemblyName))
                {
                    return;
                }
            }
        }
        public static async Task<bool> DownloadDllAsync(EAssemblyStatus assemblyStatus, string assemblyName)
        {
            string dir = null;
            EBucket bucket;
            // Publish maps to the publish folder and the yk bucket; any other status maps to the
            // test folder and yktest.
            if (assemblyStatus == EAssemblyStatus.Publish)
            {
                dir = ConstHelper.PathPublish;
                bucket = EBucket.yk;
            }
            else
            {
                dir = ConstHelper.PathTest;
                bucket = EBucket.yktest;
            }


            var list = await OSSHelper.GetFileMetasAsync(bucket, assemblyName, "");
            var signPath = Path.Combine(dir, assemblyName, "sign.dat");
            Dictionary<string, string> localFiles;
            // sign.dat maps each remote file name to its last downloaded signature. Without it,
            // every remote file counts as changed.
            if (File.Exists(signPath))
            {
                localFiles = JsonHelper.To<Dictionary<string, string>>(File.ReadAllBytes(signPath));
            }
            else
            {
                localFiles = new Dictionary<string, string>();
            }

            //下载签名不同的文件
            foreach (var meta in list.Where(ii => !localFiles.TryGetValue(ii.Name, out var sign) || sign != ii.Sign))
            {
                MBHelper.Loading("下载" + meta.Name + "...");
                // Drops the assemblyName prefix and leading '/', so "Pms/bin/a.dll" for plugin
                // "Pms" saves to dir/Pms/bin/a.dll. This assumes every name starts with
                // assemblyName.
                await OSSHelper.DownloadAsync(bucket, meta.Name, Path.Combine(dir, assemblyName, meta.Name[assemblyName.Length..].TrimStart('/')));
                // Recorded only after the download completes. Because sign.dat is written once at
                // the end, an exception before then makes the next run repeat these downloads.
                localFiles[meta.Name] = meta.Sign;
            }
            // Ensures the plugin folder exists for sign.dat even when nothing was downloaded.
            Directory.CreateDirectory(Path.Combine(dir, assemblyName));
            File.WriteAllText(signPath, localFiles.ToJsonString());
            return true;
        }
        #endregion

        private async void ShowActionMenu(object s, MouseButtonEventArgs e)
        {
            // Opens in a Debug build, or otherwise only when the home frame has content and both
            // work areas and the message frame are empty.
            if (Assembly.GetExecutingAssembly().GetCustomAttribute<AssemblyConfigurationAttribute>().Configuration == "Debug"
                || (this.FrameHome.Content != null && this.FrameWorkArea.Content == null && this.FrameWorkArea2.Content == null && this.FrameMB.Content == null))
            {
                switch (await MBHelper.QuestionAsync("您要？", "取消", "设置", "返回首页", "重启"))
                {
                    // Result 1 opens setup, 2 goes home and 3 shuts down with exit code 1. Any
                    // other result does nothing.
                    case 1:
                        await SetupAsync();
                        break;
                    case 2:
                        AssemblyHelper.ActionGotoHome?.Invoke();
                        break;
                    case 3:
                        Application.Current.Shutdown(1);
                        break;
                    default:
                        break;
                }
            }
        }
    }
}
