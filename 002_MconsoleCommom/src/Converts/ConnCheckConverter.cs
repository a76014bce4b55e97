using System;
using System.Globalization;
using System.Windows.Data;
namespace Mconsole.Commom.Converts
{
    /// <summary>
    /// Radio buttons of the connection kind: the parameter names the kind (COM 0, USB 1, TCP 2,
    /// UDP 3); Convert is true when the bound number is that kind, ConvertBack gives its number.
    /// </summary>
    public class ConnCheckConverter : IValueConverter
    {
        private static readonly string[] Kinds = { "COM", "USB", "TCP", "UDP" };

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null || parameter == null) return false;
            return Array.IndexOf(Kinds, parameter.ToString()) == System.Convert.ToInt32(value);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!(value is bool check) || !check || parameter == null) return Binding.DoNothing;
            return Math.Max(0, Array.IndexOf(Kinds, parameter.ToString()));
        }
    }
}
