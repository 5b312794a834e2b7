/*
 * Shows an int amount held in hundredths as a decimal string and parses edited text back into
 * hundredths.
 */
using System;
using System.Windows.Data;

namespace IXDENIA.Models
{
    /// <summary>
    /// 金额转换
    /// </summary>
   public class MoneyConverter : IValueConverter
    {
        
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if(value is int num)
            {
                // Dividing by the decimal 100m keeps the fraction: 1234 becomes "12.34"; non-int
                // values give null.
                return (num / 100m).ToString();
            }

            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Text ending in "." is rejected so a half-typed value returns null; otherwise the
            // cast truncates, so "12.345" becomes 1234.
            if (!value.ToString().EndsWith(".") && decimal.TryParse(value.ToString(), out decimal dvalue))
            {
                return (int)(dvalue * 100);
            }
            return null;
        }
    }
}
