using System;
using System.Globalization;
using System.Windows.Data;


namespace Mconsole.Modules.Views.Wins.Group
{
    /// <summary>
    /// Reports whether the bound value equals the parameter, e.g. to check one radio button per
    /// enum member.
    /// </summary>
    public class EnumToBooleanConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // value must not be null, because Equals is called on it.
            return value.Equals(parameter);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Only a checked state maps back to parameter; unchecked leaves the source as it is.
            return value.Equals(true) ? parameter : Binding.DoNothing;
        }
    }
}
