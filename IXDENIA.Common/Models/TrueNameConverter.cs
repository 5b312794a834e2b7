/*
 * One-way converter masking the second character of a name for display.
 */
using System;
using System.Collections.Generic;
using System.Windows.Data;

namespace IXDENIA.Models
{
    /// <summary>
    /// 姓名
    /// </summary>
   public class TrueNameConverter : IValueConverter
    {
        List<char> oldvalues = new List<char>();
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            string vs = (value != null ? value.ToString() : null) ?? "";

            // "ABC" gives "A*C"; "AB" and "A" both give a first character plus "*"; empty or null
            // input returns "".
            if (vs.Length > 2)
            {
                return vs[0] + "*" + vs[2..];
            }
            else if (vs.Length > 0)
               return vs[0] + "*";
            else
               return vs;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {

            return null;
        }
    }
}
