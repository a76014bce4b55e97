using System;
using System.Globalization;
using System.Windows.Data;
using DevOperate;
namespace Mconsole.Commom.Converts
{
    /// <summary>
    /// A connection type shown as its number (e.g. a selected index) and back.
    /// </summary>
    public class ConnectTypeToNumberConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is Enum_ConnectType type ? (int)type : 0;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value == null ? Enum_ConnectType.Serial : (Enum_ConnectType)System.Convert.ToInt32(value);
        }
    }
}
