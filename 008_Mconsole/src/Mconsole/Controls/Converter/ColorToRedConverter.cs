using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;
using Mconsole.Model;

namespace Mconsole.Controls.Converter
{
    /// <summary>
    /// Edits the red channel as two hex digits, e.g. 171 is shown as "AB".
    /// </summary>
    public class ColorToRedConverter : IValueConverter
    {
        /// <summary>
        /// Holds the last bound color or the color built by ConvertBack, so each call changes only red and keeps the other
        /// channels from earlier calls.
        /// </summary>
        private Color? _curColor;

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is Color)
            {
                _curColor = (Color)value;
                return ((Color)value).R.ToString("X2");
            }

            return "FF";
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is string)
            {
                var strV = value as string;
                // If no color has been bound yet, the color is seeded from a fixed ARGB hex constant.
                if (!_curColor.HasValue)
                {
                    string strColor = "00ffffff";
                    int nColor = 0;
                    int.TryParse(strColor, System.Globalization.NumberStyles.AllowHexSpecifier, null, out nColor);
                    Color color = new Color();
                    color.A = (byte)((nColor >> 24) & 0xFF);
                    color.R = (byte)((nColor >> 16) & 0xFF);
                    color.G = (byte)((nColor >> 8) & 0xFF);
                    color.B = (byte)((nColor >> 0) & 0xFF);
                    _curColor = color;
                }
                var cl = _curColor.Value;
                // Throws on text that is not a hex byte, such as "1G" or "100".
                cl.R = System.Convert.ToByte(strV, 16);
                _curColor = cl;
                return _curColor;
            }
            return null;
        }
    }
}
