/*
 * Builds a uniform Thickness of half the bound double minus the parameter, so 100 with parameter
 * 10 gives 40 on every side; ConvertBack returns null.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Mconsole.Controls.Converter
{
    public class ValueMarginConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                var param = System.Convert.ToDouble(parameter);
                var v = ((double)value / 2 - param);

                return new Thickness(v, v, v, v);
            }
            catch
            {
                // Any failure, such as a value that is not a boxed double, falls back to a zero
                // margin.
                return new Thickness(0);
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
