/*
 * Splits an identity number into space-separated groups for display, and strips the spaces again
 * when the edited text is written back.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace IXDENIA.Models
{
    /// <summary>
    /// 识别证号码格式化
    /// </summary>
    public class IdNoConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string vs = (value != null ? value.ToString() : null) ?? "";

            // A name of more than 14 characters becomes 6 + 8 + rest, so "123456789012345678"
            // gives "123456 78901234 5678"; 7 to 14 characters split once after the sixth, and
            // shorter text passes through unchanged.
            if (vs.Length > 14)
            {
                return vs[..6] + " " + vs.Substring(6, 8) + " " + vs[14..];
            }
            else if (vs.Length > 6)
            {
                return vs[..6] + " " + vs.Substring(6, vs.Length - 6);
            }
            else
               return vs;  
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string vs = (value != null ? value.ToString() : null) ?? "";
            return vs.Replace(" ", "");
        }
    }
}
