/*
 * Shows an element only when the bound ColorTypeEnum value equals the enum member named by the
 * converter parameter, and collapses it otherwise; ConvertBack returns null.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using Mconsole.Controls.Crl;

namespace Mconsole.Controls.Converter
{
    public class ColorTypeToVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A null value collapses the element before the parameter is read, so a null parameter
            // only throws for non-null values.
            if (value == null)
                return Visibility.Collapsed;

            ColorTypeEnum colorType = (ColorTypeEnum)value;
            ColorTypeEnum targetColorType;
            // The parameter must be a ColorTypeEnum member name, and a null parameter throws here.
            if (!Enum.TryParse(parameter.ToString(), out targetColorType))
                return Visibility.Collapsed;

            return colorType == targetColorType ? Visibility.Visible : Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
