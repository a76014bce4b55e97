/*
 * Writes a Color as eight hex digits in AARRGGBB order and parses edited text back into a Color.
 * Convert never touches the cached color, so ConvertBack starts from a seeded color on its first
 * call and from its own last result afterwards.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;
using Mconsole.Model;

namespace Mconsole.Controls.Converter
{
    public class ColorToStringConverter : IValueConverter
    {
        /// <summary>
        /// Written only by ConvertBack, so it carries alpha, green and blue from one short-text
        /// edit to the next.
        /// </summary>
        private Color? _curColor;

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is Color)
            {
                return ((Color)value).A.ToString("X2") +
                       ((Color)value).R.ToString("X2") +
                       ((Color)value).G.ToString("X2") +
                       ((Color)value).B.ToString("X2");
            }

            // Non-Color values show six hex digits, unlike the eight written for a Color.
            return "FFFFFF";
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is string)
            {
                var strV = value as string;
                if (!_curColor.HasValue)
                {
                    string strColor = "00ffffff";
                    int nColor = 0;
                    // AllowHexSpecifier parses the text as bare hex digits with no 0x prefix.
                    int.TryParse(strColor, System.Globalization.NumberStyles.AllowHexSpecifier, null, out nColor);
                    Color color = new Color();
                    // Each channel is one byte of the 32-bit value, shifted down to the low byte
                    // and masked with 0xFF.
                    color.A = (byte)((nColor >> 24) & 0xFF);
                    color.R = (byte)((nColor >> 16) & 0xFF);
                    color.G = (byte)((nColor >> 8) & 0xFF);
                    color.B = (byte)((nColor >> 0) & 0xFF);
                    _curColor = color;
                }
                var cl = _curColor.Value;
                // Eight hex digits are read in ARGB order, as Convert writes them.
                // Shorter text goes through ToByte and sets only the red channel.
                if (strV.Length == 8)
                {
                    // For example 80FF0000 gives A=0x80, R=0xFF, G=0 and B=0; non-hex text throws
                    // FormatException.
                    uint nArgb = System.Convert.ToUInt32(strV, 16);
                    cl.A = (byte)((nArgb >> 24) & 0xFF);
                    cl.R = (byte)((nArgb >> 16) & 0xFF);
                    cl.G = (byte)((nArgb >> 8) & 0xFF);
                    cl.B = (byte)(nArgb & 0xFF);
                }
                else
                {
                    cl.R = System.Convert.ToByte(strV, 16);
                }
                _curColor = cl;
                // The nullable holds a value here, so it boxes as a plain Color.
                return _curColor;
            }
            return null;
        }
    }
}
