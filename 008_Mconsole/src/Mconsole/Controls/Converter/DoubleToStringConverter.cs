using System;
using System.Globalization;
using System.Windows.Data;

namespace Mconsole.Controls.Converter
{
    public class DoubleToStringConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is Double)
            {
                // ToString uses the current culture, the same culture TryParse reads with.
                return ((Double)value).ToString();
            }

            return "FF";
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is string)
            {
                var strV = value as string;
                Double res = 255;
                // TryParse sets res to 0 when parsing fails, so the starting 255 is lost: abc
                // gives 0, 300 is clamped to 255 and -4 to 0.
                Double.TryParse(strV, out res);
                if (res > 255)
                {
                    res = 255;
                }
                if (res < 0)
                {
                    res = 0;
                }
                return res;
            }
            return null;
        }
    }
}
