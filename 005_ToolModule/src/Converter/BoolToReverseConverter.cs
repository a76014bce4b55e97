/*
 * Inverts a bound boolean for one-way WPF bindings, so true shows as false and false as true.
 * Binding back to the source throws NotSupportedException.
 */
using System;
using System.Windows.Data;

namespace ToolModule.Converter
{
    public class BoolToReverseConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return !(bool)value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
