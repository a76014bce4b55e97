/*
 * A WPF value converter whose Convert and ConvertBack ignore value, target type, parameter and
 * culture, and each simply return null.
 */
using System;
using System.Globalization;
using System.Windows.Data;
namespace Mconsole.Commom.Converts
{
    public class ConnectTypeToNumberConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
