/*
 * WPF binding converter that shows an element only when the bound value equals the converter
 * parameter, otherwise collapsing it; ConvertBack returns null.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;


namespace Mconsole.Modules.Views.Wins.Group
{
    public class EnumToVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // With value Mode.A and parameter Mode.A the result is Visible. Any mismatch gives
            // Collapsed, which also frees layout space. A null value throws.
            return value.Equals(parameter) ? Visibility.Visible : Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
