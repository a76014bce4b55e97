/*
 * A value converter for WPF bindings; each direction ignores its arguments and returns null for
 * every input it is given.
 */
using System;
using System.Globalization;
using System.Windows.Data;
namespace Mconsole.Commom.Converts
{
    public class ConnCheckConverter : IValueConverter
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
