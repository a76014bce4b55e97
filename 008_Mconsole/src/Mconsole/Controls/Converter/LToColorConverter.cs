/*
 * Exposes the lightness of a bound color and rebuilds a color when lightness is edited, converting
 * RGB to HSL and back through ColorHelper. Convert stores the bound color unless
 * ColorPickerWindow.FIRST is set, and ConvertBack changes only L of the stored color, so hue,
 * saturation and alpha carry over between edits.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;
using Mconsole.Model;
using Mconsole.View;

namespace Mconsole.Controls.Converter
{
    public class LToColorConverter:IValueConverter
    {
        /// <summary>
        /// Holds the color bound through Convert or built by ConvertBack, so lightness edits keep
        /// the hue and saturation from earlier calls.
        /// </summary>
        private Color? _curColor;
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var color = new Color();
            // While FIRST is true the bound color is neither stored nor used, and lightness is
            // reported for the default Color, whose channels are all zero.
            if (value is Color && !ColorPickerWindow.FIRST)
            {
                color = (Color)value;
                _curColor = color;
            }
            var hsl = ColorHelper.RGBConvertToHSL(color.R, color.G, color.B);

            return hsl.L;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is Double)
            {
                // If no color is known yet, the color is seeded from a fixed ARGB hex constant.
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

                var hsl = ColorHelper.RGBConvertToHSL(cl.R, cl.G, cl.B);
                // The edited value is scaled by 100 before it replaces L, so 0.5 becomes 50.
                hsl.L = (float)(double)value*100;
                var rgb = ColorHelper.HSLConvertToRGB(hsl.H, hsl.S, hsl.L);
                // Only the first three entries of the RGB array are read, as red, green and blue;
                // alpha stays as stored.
                cl.R = rgb[0];
                cl.G = rgb[1];
                cl.B = rgb[2];


                _curColor = cl;
                return _curColor;
            }
            return null;
        }
    }
}
