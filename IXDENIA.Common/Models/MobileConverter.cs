/*
 * Groups a mobile number as 3-4-rest with spaces for display; converting back removes every space
 * so the source gets the plain digits.
 */
using System;
using System.Collections.Generic;
using System.Windows.Data;

namespace IXDENIA.Models
{
    /// <summary>
    /// 手机尾号
    /// </summary>
    public class MobileConverter : IValueConverter
    {
        List<char> oldvalues = new List<char>();
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            string vs = (value != null ? value.ToString() : null) ?? "";

            // "13812345678" gives "138 1234 5678"; 4 to 7 characters split once, so "1381234"
            // gives "138 1234", and three or fewer pass through unchanged.
            if (vs.Length > 7)
            {
                return vs[..3] + " " + vs.Substring(3, 4) + " " + vs[7..];
            }
            else if (vs.Length > 3)
            {
                return vs[..3] + " " + vs.Substring(3, vs.Length - 3);
            }
            else
               return vs;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return value.ToString().Replace(" ", "");
        }
    }
}
