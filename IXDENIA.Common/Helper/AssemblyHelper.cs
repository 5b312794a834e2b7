/*
 * Loads plug-in assemblies listed in a JSON configuration file, keeps one Main instance per
 * assembly type, and puts UI content into three WPF frames that the host supplies. The static
 * constructor reads the configuration on the first use of the class. SetFrame must run before any
 * content or visibility method, because those methods use the stored frame fields and their
 * Dispatchers directly. GetMain turns an interface type into an EAssemblyType, finds its
 * configuration entry, loads the DLL through PluginLoadContext and caches the resulting object for
 * later calls.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Controls;
using IXDENIA.Common.Base.Helper;
using IXDENIA.Models;

namespace IXDENIA.Helper
{
    public static class AssemblyHelper
    {
        #region 初始化
        /// <summary>
        /// Cache keyed by the EAssemblyType name. Entries are added only after a successful load
        /// and are never removed here, so each Main object is created at most once per key.
        /// </summary>
        private readonly static Dictionary<string, object> _MainContainer = new();
        static AssemblyHelper()
        {
            ConfigInit();
        }
        /// <summary>
        /// 配置信息
        /// </summary>
        public static List<YKAssembly> Configs { get; set; } = null;
        #endregion


        #region Frame区域加载
        private static Frame _FrameHome;
        private static Frame _FrameWorkArea;
        private static Frame _FrameWorkArea2;
        

        public static Action ActionGotoHome { get; set; }
        /// <summary>
        /// Stores the frames that every later frame method uses, so the host must call this before
        /// anything else in the Frame region.
        /// </summary>
        public static void SetFrame(Frame home, Frame work, Frame work2)
        {
            _FrameHome = home;
            _FrameWorkArea = work;
            _FrameWorkArea2 = work2;
        }
        /// <summary>
        /// 设置框架的首景内容
        /// </summary>
        /// <param name="obj">组件对象</param>
        /// <param name="frameWorkAreaMarginTop">工作区域的Margin的Top值</param>
        public static void SetHomeContent(object obj, int frameWorkAreaMarginTop)
        {
            // CheckAccess is true only on the frame's UI thread. On any other thread the same work
            // runs synchronously through Dispatcher.Invoke. Both work-area frames get the same top
            // margin, so a value of 120 gives Thickness(0,120,0,0) on each.
            if (_FrameHome.Dispatcher.CheckAccess())
            {
                _FrameWorkArea.Margin = _FrameWorkArea2.Margin = new System.Windows.Thickness(0, frameWorkAreaMarginTop, 0, 0);
                _FrameHome.Content = obj;
            }
            else
                _FrameHome.Dispatcher.Invoke(() =>
                {
                    _FrameHome.Content = obj;
                    _FrameWorkArea.Margin = _FrameWorkArea2.Margin = new System.Windows.Thickness(0, frameWorkAreaMarginTop, 0, 0);
                });
        }
        /// <summary>
        /// 隐藏工作区域
        /// </summary>
        public static void HideWorkArea()
        {
            // Always goes through Invoke, which runs the lambda directly when called on the UI
            // thread. The lambda returns the assigned Visibility, so it binds to the Func
            // overload.
            _FrameWorkArea.Dispatcher.Invoke(() =>
            {
                return _FrameWorkArea.Visibility = System.Windows.Visibility.Collapsed;
            });
        }
        /// <summary>
        /// 显示工作区域
        /// </summary>
        public static void ShowWorkArea()
        {
            _FrameWorkArea.Dispatcher.Invoke(() =>
            {
                return _FrameWorkArea.Visibility = System.Windows.Visibility.Visible;
            });
        }
        /// <summary>
        /// Setting null clears the frame but leaves its visibility unchanged, so hiding it needs a
        /// separate HideWorkArea call.
        /// </summary>
        public static void SetWorkAreaContent(object obj)
        {
            if (_FrameWorkArea.Dispatcher.CheckAccess())
            {
                _FrameWorkArea.Content = obj;
            }
            else _FrameWorkArea.Dispatcher.Invoke(() => _FrameWorkArea.Content = obj);

            // A frame given non-null content is always made visible.
            if (obj != null)
                ShowWorkArea();
        }
        /// <summary>
        /// 隐藏工作区域
        /// </summary>
        public static void HideWorkArea2()
        {
            // Same pattern as HideWorkArea, applied to the second work-area frame.
            _FrameWorkArea2.Dispatcher.Invoke(() =>
            {
                return _FrameWorkArea2.Visibility = System.Windows.Visibility.Collapsed;
            });
        }
        /// <summary>
        /// 显示工作区域
        /// </summary>
        public static void ShowWorkArea2()
        {
            _FrameWorkArea2.Dispatcher.Invoke(() =>
            {
                return _FrameWorkArea2.Visibility = System.Windows.Visibility.Visible;
            });
        }
        /// <summary>
        /// Unlike SetWorkAreaContent, this never changes visibility. Callers pair it with
        /// ShowWorkArea2 or HideWorkArea2.
        /// </summary>
        public static void SetWorkArea2Content(object obj)
        {
            if (_FrameWorkArea2.Dispatcher.CheckAccess())
            {
                _FrameWorkArea2.Content = obj;
            }
            else _FrameWorkArea2.Dispatcher.Invoke(() => _FrameWorkArea2.Content = obj);
        }
        #endregion 
        #region 配置文件
        /// <summary>
        /// 读取配置信息
        /// </summary>
        public static void ConfigInit()
        {
            // A missing file yields an empty list, and an existing file is parsed as a JSON list
            // of YKAssembly.
            Configs = File.Exists(ConstHelper.FilenameAssemblyConfigs)
                     ? JsonHelper.To<List<YKAssembly>>(File.ReadAllText(ConstHelper.FilenameAssemblyConfigs))
                     : new List<YKAssembly>();
            // Null entries, such as a literal null in the array, are dropped so that GetMain can
            // read AssemblyType without a null check.
            Configs.RemoveAll(ii => ii == null);
        }
        /// <summary>
        /// 获取配置文件信息，以ns为类型定义，然后转为t对象
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="ns"></param>
        /// <returns></returns>
        public static T GetConfig<T>(string ns) where T : new()
        {
            //如果基础目录下存在配置文件，则读取，否则构建新的配置文件
            string filename = Path.Combine(ConstHelper.PathConfig, ns + ".txt");
            // Per-type settings are read from PathConfig\<ns>.txt. A missing or empty file yields
            // new T(), and nothing is written to disk here.
            if (File.Exists(filename))
            {
                string json = File.ReadAllText(filename);
                if (!string.IsNullOrEmpty(json))
                {
                    return JsonHelper.To<T>(json);
                }
            }

            return new T();
        }
        #endregion

        #region 获取程序集对应的Main对象  
        /// <summary>
        /// 获取程序集对应的Main实例
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        public static T GetMain<T>()
        {
            try
            {
                // The enum name is the type name minus its first character, so IPms becomes Pms
                // and ICardRW becomes CardRW. A name that matches no member makes Enum.Parse throw
                // into the catch below.
                var assemblyType = Enum.Parse<EAssemblyType>(typeof(T).Name.Substring(1));
                var key = assemblyType.ToString();
                System.Diagnostics.Trace.WriteLine(key);
                if (_MainContainer.ContainsKey(key))
                { return (T)_MainContainer[key]; }
                else
                {
                    // If several entries share an AssemblyType, the first one in the file wins.
                    var config = Configs.Where(ii => ii.AssemblyType == assemblyType).FirstOrDefault() ?? throw new Exception($"没有{assemblyType}的配置信息");

                    // The DLL path is
                    // PathAssembly\<AssemblyStatus>\<AssemblyName>\<AssemblyName>.dll. For
                    // example, status Publish and name Foo give Publish\Foo\Foo.dll under
                    // PathAssembly.
                    string? filename = Path.Combine(Path.Combine(ConstHelper.PathAssembly, config.AssemblyStatus.ToString(), config.AssemblyName), config.AssemblyName + ".dll");
                    if (!File.Exists(filename)) throw new Exception(filename + "不存在");
                    // Each first load creates its own PluginLoadContext for the file. The assembly
                    // is then requested by a name equal to the file name without its extension.
                    PluginLoadContext context = new(filename);
                    var assembly = context.LoadFromAssemblyName(new System.Reflection.AssemblyName(Path.GetFileNameWithoutExtension(filename)));
                    if (assembly == null) throw new Exception(config.AssemblyName + "的程序集为空");
                    // The entry object must be a type named <AssemblyName>.Main. A null result
                    // from CreateInstance is turned into an exception.
                    var objMain = assembly.CreateInstance(config.AssemblyName + ".Main") ?? throw new Exception("没有" + config.AssemblyName + ".Main的对象");

                    // Only successful loads are cached, so a failed load is attempted again on the
                    // next call.
                    _MainContainer[key] = objMain;
                    return (T)objMain;
                }
            }
            catch (Exception ex)
            {
                // Every failure, including a failed cast on a cache hit, is logged and rethrown as
                // a new Exception. Its message holds T's name, the original message and any inner
                // message, but the original exception is not attached.
                LogHelper.Write(ex);
                throw new Exception($"获取{typeof(T).Name}时发生异常：{ex.Message}\r\n{ex.InnerException?.Message}");
            }

        }
        #endregion
    }
}
