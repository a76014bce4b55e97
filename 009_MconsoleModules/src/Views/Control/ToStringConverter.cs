using System;
using System.Globalization;
using System.Windows.Data;

namespace Mconsole.Modules.Views.Control
{
    /// <summary>
    /// A value as its text, for a command that takes text (a band's index to the bypass command).
    /// </summary>
    public class ToStringConverter : IValueConverter
    {
        public static ToStringConverter Instance { get; } = new ToStringConverter();

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) => value?.ToString();

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();
    }
}
