/*
 * A WPF value converter in which Convert and ConvertBack both return null for any value, target
 * type, parameter and culture.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace Mconsole.Commom.Converts
{
    public class ColorToBrushConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
