/*
 * One-way WPF converter that turns an InfoIdCard into its true name with the second character
 * masked, followed by GetSex() in parentheses; any other value becomes an empty string.
 */
using System;
using System.Collections.Generic;
using System.Windows.Data;
using IXDENIA.Extensions;

namespace IXDENIA.Models
{
    /// <summary>
    /// 
    /// 姓名【性别】
    /// </summary>
    public class ICConverter : IValueConverter
    {
        List<char> oldvalues = new List<char>();
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if(value is InfoIdCard info)
            {
                string s = info.TrueName ?? "";

                // A name of three or more characters keeps all but the second, so "ABCD" gives
                // "A*CD"; one or two characters give "A*"; an empty or null name stays empty but
                // still gets the sex suffix.
                if (s.Length > 2)
                {
                    s = s[0] + "*" + s[2..];
                }
                else if (s.Length > 0)
                    s = s[0] + "*";

                s = s + "(" + info.GetSex() + ")";

                return s;
            }

            return "";
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {

            return null;
        }
    }
}
