using System;
using System.Globalization;
using System.Windows.Data;

namespace Mconsole.Controls.Converter
{
    /// <summary>
    /// 数值转半值
    /// </summary>
    public class ValueHalfValueConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Text that is not a number throws FormatException here.
            var v = System.Convert.ToDouble(value);
            return v / 2;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
