using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;
using Mconsole.Model;


namespace Mconsole.Controls.Converter
{

    /// <summary>
    /// Shows the hue of the bound color. Non-color input is treated as the default color.
    /// </summary>
    public class HToColorConverter : IValueConverter
    {
        /// <summary>
        /// Holds the bound color or the color built by ConvertBack, so hue edits keep the saturation and lightness
        /// from earlier calls.
        /// </summary>
        private Color? _curColor;
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var color = new Color();
            if (value is Color)
            {
                color = (Color)value;
                _curColor = color;
            }
            var hsl = ColorHelper.RGBConvertToHSL(color.R, color.G, color.B);

            return hsl.H;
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

                // Converting to HSL and back keeps S and L, while the new hue from the binding
                // replaces H.
                var hsl = ColorHelper.RGBConvertToHSL(cl.R, cl.G, cl.B);
                // Hue is passed on unscaled, unlike S and L, which are multiplied by 100.
                hsl.H = (float)(double)value;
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
