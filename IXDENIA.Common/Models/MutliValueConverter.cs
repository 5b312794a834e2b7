/*
 * One-way multi-binding converter joining all bound values with single spaces; null entries become
 * empty strings.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Data;

namespace IXDENIA.Models
{
    public class MutliValueConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            return String.Join(" ", values);
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
