/*
 * One-way display of a mobile number keeping the first three and everything from index 7, joined
 * by a single asterisk.
 */
using System;
using System.Collections.Generic;
using System.Windows.Data;

namespace IXDENIA.Models
{
    /// <summary>
    /// 手机尾号
    /// </summary>
    public class PrivateMobileConverter : IValueConverter
    {
        List<char> oldvalues = new List<char>();
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            string vs = (value != null ? value.ToString() : null) ?? "";
            // "13812345678" gives "138*5678"; seven characters or fewer are shown unmasked.
            if(vs.Length > 7)
            {
                return vs[..3] + "*" + vs[7..];
            }
            else
                return vs;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            
            return null;
        }
    }
}
