using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;

namespace Mconsole.Commom.Converts
{
    /// <summary>
    /// Colour to a solid brush; anything else gives a transparent brush.
    /// </summary>
    public class ColorToBrushConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is Color color)
                return new SolidColorBrush(color);
            return new SolidColorBrush(Colors.Transparent);
        }

        /// <summary>
        /// A solid brush gives back its colour.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return (value as SolidColorBrush)?.Color ?? Colors.Transparent;
        }
    }
}
