using System;
using System.Windows.Data;

namespace Mconsole.Commom.Converts
{
    /// <summary>
    /// Multi-binding converter: true when every bound value is true.
    /// </summary>
    public class AllCheckedConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (values == null || values.Length == 0) return false;
            foreach (var v in values)
            {
                if (!(v is bool b) || !b) return false;
            }
            return true;
        }

        /// <summary>
        /// Checking the "all" box gives every source the same state.
        /// </summary>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            var result = new object[targetTypes.Length];
            for (int i = 0; i < result.Length; i++) result[i] = value;
            return result;
        }
    }
}
