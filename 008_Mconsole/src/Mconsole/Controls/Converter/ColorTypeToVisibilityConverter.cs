using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using Mconsole.Model;

namespace Mconsole.Controls.Converter
{
    public class ColorTypeToVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Returns a bool rather than a Visibility on this path and on a failed parse.
            if (value == null)
                return false;

            ColorType colorType = (ColorType)value;
            ColorType targetColorType;
            // The parameter must be a ColorType member name, and a null parameter throws here.
            if (!Enum.TryParse(parameter.ToString(), out targetColorType))
                return false;

            return colorType == targetColorType ? Visibility.Visible : Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
