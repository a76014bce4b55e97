/*
 * Wraps a bound Color in a new SolidColorBrush, using Transparent for any other value, and reads
 * the color back out of a brush.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;
using Mconsole.Model;

namespace Mconsole.Controls.Converter
{
    public class ColorToBrushConverter : IValueConverter
    {

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is Color)
                return new SolidColorBrush((Color)value);
            return new SolidColorBrush(Colors.Transparent);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Any value that is not a SolidColorBrush leaves the as-cast null, so reading Color
            // throws.
            return (value as SolidColorBrush).Color;
        }
    }
}
