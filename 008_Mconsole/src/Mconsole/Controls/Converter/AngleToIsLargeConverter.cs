/*
 * Reports whether a bound angle in degrees exceeds 180 as a bool, so 180 gives false and 180.5
 * gives true; ConvertBack gives DependencyProperty.UnsetValue.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Mconsole.Controls.Converter
{
    class AngleToIsLargeConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Needs a boxed double; null or a boxed int throws on this cast.
            var angle = (double)value;

            return angle > 180;
        }

        public object ConvertBack(object value, Type targetTypes, object parameter, CultureInfo culture)
        {

            return DependencyProperty.UnsetValue;
        }
    }
}
