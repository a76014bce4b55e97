/*
 * Exposes the saturation of a bound color and rebuilds a color when saturation is edited,
 * converting RGB to HSL and back through ColorHelper while hue, lightness and alpha of the stored
 * color carry over.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;
using Mconsole.Model;
using Mconsole.View;

namespace Mconsole.Controls.Converter
{
    public class SToColorConverter : IValueConverter
    {
        /// <summary>
        /// Set by Convert when ColorPickerWindow.FIRST is false and by every ConvertBack, so each
        /// edit builds on the latest color.
        /// </summary>
        private Color? _curColor;
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var color = new Color();

            if (value is Color && !ColorPickerWindow.FIRST)
            {
                color = (Color)value;
                _curColor = color;

                var hsl = ColorHelper.RGBConvertToHSL(color.R, color.G, color.B);
                return hsl.S;
            }
            // A non-Color value, or any value while FIRST is true, gives a boxed int 0 rather than
            // a double.
            return 0;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is Double)
            {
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

                var hsl = ColorHelper.RGBConvertToHSL(cl.R, cl.G, cl.B);
                // The edited value is scaled by 100 before it replaces S; for example 0.25 becomes
                // 25.
                hsl.S = (float)(double)value*100;
                var rgb = ColorHelper.HSLConvertToRGB(hsl.H, hsl.S, hsl.L);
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
