/*
 * View model for the setup page, where the plugin list and each plugin's Config are edited.
 * Selecting a plugin loads its Config once, caches it by assembly name in _Loaded, and shows its
 * ConfigItems. Save applies each cached item list to its config object and writes the config as
 * JSON to <name>.txt under PathConfig. It then writes the plugin list and shuts the application
 * down with exit code 1. Only configs opened during this session are rewritten.
 */
using System.Collections.ObjectModel;
using System.Windows;
using IXDENIA.Common.Base.Helper;
using IXDENIA.Common.Base.Models;
using IXDENIA.Common.Controls;
using IXDENIA.Helper;
using IXDENIA.Models;

namespace IXDENIA.Setup
{
    /// <summary>
    /// 设置页：插件列表（添加、删除），所选插件的Config，保存后重启
    /// </summary>
    public class VMSetup : VMBase
    {
        //已打开的插件Config
        private readonly Dictionary<string, (object Config, List<ConfigItem> Items)> _Loaded = new();

        /// <summary>
        /// Starts as a copy of AssemblyHelper.Configs; adding and removing change only this copy
        /// until Save writes it.
        /// </summary>
        public ObservableCollection<YKAssembly> Configs { get; } = new(AssemblyHelper.Configs);
        public EAssemblyStatus[] Statuses { get; } = Enum.GetValues<EAssemblyStatus>();
        public string NewAssemblyName { get; set; }
        public EAssemblyStatus NewAssemblyStatus { get; set; } = EAssemblyStatus.Development;

        private YKAssembly _SelectedAssembly;
        public YKAssembly SelectedAssembly
        {
            get => _SelectedAssembly;
            set
            {
                _SelectedAssembly = value;
                RaisePropertyChanged();
                // Loads on first selection and swaps the item list on every change; it is null
                // when nothing is selected.
                Items = value == null ? null : Load(value).Items;
            }
        }

        private List<ConfigItem> _Items;
        public List<ConfigItem> Items
        {
            get => _Items;
            set { _Items = value; RaisePropertyChanged(); }
        }

        public VMCommand CmdAdd { get; }
        public VMCommand CmdRemove { get; }
        public VMCommand CmdSave { get; }
        public VMCommand CmdBack { get; }

        public VMSetup()
        {
            CmdAdd = new VMCommand(o =>
            {
                var name = NewAssemblyName?.Trim();
                // A name that is empty after trimming, or that exactly matches an existing name,
                // is ignored.
                if (string.IsNullOrEmpty(name) || Configs.Any(ii => ii.AssemblyName == name)) return;
                Configs.Add(new YKAssembly(name, NewAssemblyStatus));
            });
            CmdRemove = new VMCommand(o => Configs.Remove(SelectedAssembly), o => SelectedAssembly != null);
            // SaveAsync handles its own errors, so the fire-and-forget async lambda does not throw
            // into the UI.
            CmdSave = new VMCommand(async o => await SaveAsync());
            // Back is disabled when no home action is set; otherwise it clears the work area
            // before going home.
            CmdBack = new VMCommand(o =>
            {
                AssemblyHelper.SetWorkAreaContent(null);
                AssemblyHelper.ActionGotoHome?.Invoke();
            }, o => AssemblyHelper.ActionGotoHome != null);
        }

        /// <summary>
        /// 从插件的DLL中取 &lt;AssemblyName&gt;.Config，值取自 Config/&lt;AssemblyName&gt;.txt
        /// </summary>
        private (object Config, List<ConfigItem> Items) Load(YKAssembly ya)
        {
            // Cached results are returned, including failed ones with a null Config, so a failing
            // plugin is not reloaded in this session.
            if (_Loaded.TryGetValue(ya.AssemblyName, out var loaded)) return loaded;

            loaded = (null, new List<ConfigItem>());
            try
            {
                if (File.Exists(ya.Filename))
                {
                    var assembly = new PluginLoadContext(ya.Filename).LoadFromAssemblyName(new System.Reflection.AssemblyName(ya.AssemblyName));
                    // The config type must be named <AssemblyName>.Config; when it is missing, the
                    // plugin shows no items.
                    var type = assembly.GetType(ya.AssemblyName + ".Config");
                    if (type != null)
                    {
                        // GetConfig is generic, so it is called through reflection with the type
                        // found at runtime. Its argument is the config name.
                        var config = typeof(AssemblyHelper).GetMethod(nameof(AssemblyHelper.GetConfig)).MakeGenericMethod(type).Invoke(null, new object[] { ya.AssemblyName });
                        loaded = (config, ConfigItem.From(config));
                    }
                }
            }
            catch (Exception ex)
            {
                // Any load error is logged, and the plugin then shows an empty list.
                LogHelper.Write(ex);
            }
            // Stored whether loading succeeded or not.
            return _Loaded[ya.AssemblyName] = loaded;
        }

        /// <summary>
        /// 保存 Assembly.configs 和各插件的Config，然后重启
        /// </summary>
        private async Task SaveAsync()
        {
            try
            {
                Directory.CreateDirectory(ConstHelper.PathConfig);
                // Each config is applied and written in turn. A bad number throws into the catch
                // below, so configs already written stay written, and the plugin list and shutdown
                // are skipped.
                foreach (var (name, (config, items)) in _Loaded.Where(ii => ii.Value.Config != null))
                {
                    items.ForEach(ii => ii.Apply(config));
                    File.WriteAllText(Path.Combine(ConstHelper.PathConfig, name + ".txt"), config.ToJsonString());
                }
                File.WriteAllText(ConstHelper.FilenameAssemblyConfigs, Configs.ToList().ToJsonString());
            }
            catch (Exception ex)
            {
                LogHelper.Write(ex);
                await MBHelper.WrongAsync("保存失败：" + ex.Message);
                return;
            }
            // Shutdown runs only after every file has been written.
            Application.Current.Shutdown(1);
        }
    }
}
