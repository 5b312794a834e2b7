/*
 * One-way display of an identity number with characters 6 to 13 replaced by four asterisks;
 * converting back only strips spaces.
 */
using System;
using System.Windows.Data;

namespace IXDENIA.Models
{
    /// <summary>
    /// 识别证号码格式化保密型
    /// </summary>
    public class PrivateIdNoConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            string vs = (value != null ? value.ToString() : null) ?? "";

            // "123456789012345678" gives "123456****5678"; text of 14 characters or fewer is shown
            // unmasked.
            if (vs.Length > 14)
            {
                return vs[..6] + "****" + vs[14..];
            }
            else
                return vs;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            string vs = (value != null ? value.ToString() : null) ?? "";
            return vs.Replace(" ", "");
        }
    }
}
