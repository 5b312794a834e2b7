/*
 * Turns a plugin Config object into editable setup entries by reflection, and writes the edits
 * back. From keeps only writable properties with a Description whose type is string, int,
 * string[], int[] or an enum. The constructor copies the current value into Text for the text
 * kinds, or into Options for enums, with one option per enum name. Apply parses Text, or adds up
 * the selected option values, and sets the property on the config object it is given. This should
 * be the same object that From read.
 */
using System.ComponentModel;
using System.Reflection;
using System.Windows.Controls;
using IXDENIA.Common.Base.Models;

namespace IXDENIA.Setup
{
    /// <summary>
    /// 选项
    /// </summary>
    public class ConfigOption : VMBase
    {
        public string Name { get; set; }
        public long Value { get; set; }

        private bool _IsSelected;
        public bool IsSelected
        {
            get => _IsSelected;
            set { _IsSelected = value; RaisePropertyChanged(); }
        }
    }

    /// <summary>
    /// 插件Config的一项（有Description的属性）
    /// </summary>
    public class ConfigItem : VMBase
    {
        /// <summary>
        /// The property that Apply writes back to.
        /// </summary>
        private readonly PropertyInfo _Property;

        public string Title { get; }
        public EConfigItemType ItemType { get; }
        public string Text { get; set; }
        public List<ConfigOption> Options { get; } = new();

        /// <summary>
        /// String, number and array items are edited as text, and enum items as choices.
        /// </summary>
        public bool IsText => ItemType is EConfigItemType.String or EConfigItemType.Int or EConfigItemType.StringArray or EConfigItemType.IntArray;
        public bool IsChoice => !IsText;
        /// <summary>
        /// Flags enums allow several options; other enums allow one.
        /// </summary>
        public SelectionMode SelectionMode => ItemType == EConfigItemType.MultiChoice ? SelectionMode.Multiple : SelectionMode.Single;

        private ConfigItem(PropertyInfo property, EConfigItemType itemType, object config)
        {
            _Property = property;
            ItemType = itemType;
            // From passes only properties with a DescriptionAttribute, so this never sees a
            // missing attribute.
            Title = property.GetCustomAttribute<DescriptionAttribute>().Description;

            var value = property.GetValue(config);
            switch (itemType)
            {
                case EConfigItemType.String:
                case EConfigItemType.Int:
                    Text = value?.ToString();
                    break;
                case EConfigItemType.StringArray:
                case EConfigItemType.IntArray:
                    // Arrays are shown comma-joined: int[] {1,2,3} becomes "1,2,3", and a null
                    // array becomes "".
                    Text = value == null ? "" : string.Join(",", ((System.Collections.IEnumerable)value).Cast<object>());
                    break;
                default:
                    // Enum values are widened to long so flags can be tested with bitwise AND.
                    var current = Convert.ToInt64(value);
                    foreach (var name in Enum.GetNames(property.PropertyType))
                    {
                        var v = Convert.ToInt64(Enum.Parse(property.PropertyType, name));
                        // A zero flag would always look selected, since (current & 0) == 0, so it
                        // is left out.
                        if (itemType == EConfigItemType.MultiChoice && v == 0) continue;
                        // With flags A=1, B=2, C=4 and a current value of 5, A and C are selected.
                        // A single choice is selected only on an exact match. Names sharing one
                        // value each become an option.
                        var selected = itemType == EConfigItemType.MultiChoice ? (current & v) == v : current == v;
                        Options.Add(new ConfigOption { Name = name, Value = v, IsSelected = selected });
                    }
                    break;
            }
        }

        /// <summary>
        /// Config类中有Description且类型可编辑的属性
        /// </summary>
        public static List<ConfigItem> From(object config)
        {
            var items = new List<ConfigItem>();
            // Read-only properties and properties without a Description are never shown.
            foreach (var p in config.GetType().GetProperties().Where(ii => ii.CanWrite && ii.IsDefined(typeof(DescriptionAttribute))))
            {
                var t = p.PropertyType;
                // Other types, such as bool, double or nullable types, map to null and are
                // skipped.
                EConfigItemType? itemType = t == typeof(string) ? EConfigItemType.String
                    : t == typeof(int) ? EConfigItemType.Int
                    : t == typeof(string[]) ? EConfigItemType.StringArray
                    : t == typeof(int[]) ? EConfigItemType.IntArray
                    : t.IsEnum ? (t.IsDefined(typeof(FlagsAttribute)) ? EConfigItemType.MultiChoice : EConfigItemType.SingleChoice)
                    : null;
                if (itemType.HasValue)
                    items.Add(new ConfigItem(p, itemType.Value, config));
            }
            return items;
        }

        /// <summary>
        /// 把编辑的值写回Config
        /// </summary>
        public void Apply(object config)
        {
            // Empty pieces are dropped and spaces trimmed: " 1, ,2 " gives "1" and "2".
            var parts = (Text ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
            // Int and IntArray parse with int.Parse, so empty or non-numeric text throws. Enums
            // add up the selected values, which equals OR for distinct bits: A and C selected
            // gives 5. No selection gives 0.
            object value = ItemType switch
            {
                EConfigItemType.String => Text,
                EConfigItemType.Int => int.Parse(Text),
                EConfigItemType.StringArray => parts,
                EConfigItemType.IntArray => parts.Select(int.Parse).ToArray(),
                _ => Enum.ToObject(_Property.PropertyType, Options.Where(ii => ii.IsSelected).Sum(ii => ii.Value)),
            };
            _Property.SetValue(config, value);
        }
    }
}
