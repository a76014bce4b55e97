/*
 * WPF binding converter that negates a bool for display, so true gives false and false gives true;
 * writing back through ConvertBack yields null.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace Mconsole.Modules.Views.Wins.Group
{
    public class BooleanToInverseBooleanConverter : IValueConverter
    {



        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                // A null source counts as false, so the target gets true.
                return true;
            }

            // Unboxing requires a bool, so any other non-null type throws here.
            return !(bool)value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
