/*
 * Converts between RGB bytes and HSL using the standard hexcone formulas. HueToRGB supplies each
 * channel of the reverse conversion, and ToByte clamps and rounds the result.
 */
using System;
using Mconsole.Controls.Crl;

namespace Mconsole.Model
{
    /// <summary>
    /// RGB and HSL conversion for the color picker: hue in degrees 0 to 360, saturation and
    /// lightness in percent 0 to 100.
    /// </summary>
    public static class ColorHelper
    {
        public static HSL RGBConvertToHSL(byte r, byte g, byte b)
        {
            double rd = r / 255d, gd = g / 255d, bd = b / 255d;
            double max = Math.Max(rd, Math.Max(gd, bd));
            double min = Math.Min(rd, Math.Min(gd, bd));
            double h = 0, s = 0, l = (max + min) / 2;
            double d = max - min;
            // Grays have d = 0 and keep hue and saturation at 0. For example, (255,0,0) gives l =
            // 0.5, s = 1 and h = 0, so H 0, S 100, L 50.
            if (d > 0)
            {
                s = l > 0.5 ? d / (2 - max - min) : d / (max + min);
                if (max == rd)
                    h = (gd - bd) / d + (gd < bd ? 6 : 0);
                else if (max == gd)
                    h = (bd - rd) / d + 2;
                else
                    h = (rd - gd) / d + 4;
                h *= 60;
            }
            return new HSL { H = h, S = s * 100, L = l * 100 };
        }

        public static byte[] HSLConvertToRGB(double h, double s, double l)
        {
            s /= 100;
            l /= 100;
            double r = l, g = l, b = l;
            // (0,100,50) gives q = 1 and p = 0. The red, green and blue arguments 1/3, 0 and 2/3
            // yield 1, 0 and 0, so the result is 255,0,0.
            if (s > 0)
            {
                double q = l < 0.5 ? l * (1 + s) : l + s - l * s;
                double p = 2 * l - q;
                double hk = h / 360;
                r = HueToRGB(p, q, hk + 1 / 3d);
                g = HueToRGB(p, q, hk);
                b = HueToRGB(p, q, hk - 1 / 3d);
            }
            return new[] { ToByte(r), ToByte(g), ToByte(b) };
        }

        private static double HueToRGB(double p, double q, double t)
        {
            // Wraps t into the range 0 to 1, because the callers offset it by plus or minus one
            // third.
            if (t < 0) t += 1;
            if (t > 1) t -= 1;
            if (t < 1 / 6d) return p + (q - p) * 6 * t;
            if (t < 1 / 2d) return q;
            if (t < 2 / 3d) return p + (q - p) * (2 / 3d - t) * 6;
            return p;
        }

        private static byte ToByte(double v)
        {
            return (byte)Math.Round(Math.Min(1, Math.Max(0, v)) * 255);
        }
    }
}
