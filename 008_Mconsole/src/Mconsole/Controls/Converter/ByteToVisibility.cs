/*
 * Shows or collapses an element by the Convert.ToBoolean truth of the bound value, with a true
 * parameter swapping the two results; ConvertBack returns null.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Mconsole.Controls.Converter
{
    public class ByteToVisibility : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A null parameter counts as false, and a string parameter must read True or False or
            // Convert.ToBoolean throws a FormatException.
            var inverse = System.Convert.ToBoolean(parameter);
            var v = System.Convert.ToBoolean(value);
            if (inverse)
            {
                return v ? Visibility.Collapsed : Visibility.Visible;
            }

            return v ? Visibility.Visible : Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
