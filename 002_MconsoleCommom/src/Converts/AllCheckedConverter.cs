/*
 * A WPF multi-value converter whose two directions both return null, whatever values, target
 * types, parameter or culture the binding supplies.
 */
using System;
using System.Windows.Data;

namespace Mconsole.Commom.Converts
{
    public class AllCheckedConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}
