/*
 * Maps a bound boolean to element visibility. True shows the element, and false collapses it so
 * that it takes no layout space. Converting back is not supported.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace ToolModule.Converter
{
    public class BoolToVisible : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            
            if ((bool)value) return Visibility.Visible;
            
            return Visibility.Collapsed;
        }


        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
