/*
 * Abstract base for WPF value converters: both directions are virtual and return null, so a
 * subclass overrides only the direction it needs.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Mconsole.Commom.Converts
{
    public abstract class BaseConverter : IValueConverter
    {
        public virtual object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }

        public virtual object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
