/*
 * Turns an angle in degrees and a radius into point text on a circle. Sine gives x and negative
 * cosine gives y, so 0 degrees lies straight above the center and larger angles move clockwise on
 * a screen whose y grows downward. The multi-value form adds a circle center and an offset and
 * picks its labels from the parameter. The single-value form gives the point around the origin,
 * and neither ConvertBack yields a value.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Mconsole.Controls.Converter
{
    class AngleToPointConverter : IValueConverter, IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            var count = System.Convert.ToInt32(parameter);

            // Four values are read below, so fewer than four bound values give no result.
            if (values.Length >= count && values.Length >= 4)
            {
                // Each bound value must be a boxed int, and a boxed double throws
                // InvalidCastException on these unboxing casts.
                int angle = (int)values[0];
                int radius = (int)values[1];
                int circleCenter = (int)values[2];
                int centerOffSet = (int)values[3];

                var rads = Math.PI * angle / 180.0;
                var x = circleCenter + Math.Sin(rads) * radius;
                var y = -Math.Cos(rads) * radius + circleCenter;
                // A parameter of 2 picks X/Y labels and subtracts the offset from x, so angle 90,
                // radius 10, center 20 and offset 5 give about X=25, Y=25; any other count picks
                // Start/End and adds the offset to both, giving Start=35, End=25.
                var start = (count == 2) ? ("X") : ("Start");
                var end = (count == 2) ? ("Y") : ("End");
                var xOffsetSign = (count == 2) ? (-1) : (1);
                var yOffsetSign = 1;

                return $"{start}={xOffsetSign * centerOffSet + x}, {end}={yOffsetSign * centerOffSet + y}";
            }

            return null;
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            int angle = (int)value;
            int radius = System.Convert.ToInt32(parameter);

            var rads = Math.PI * angle / 180.0;
            var x = Math.Sin(rads) * radius;
            var y = -Math.Cos(rads) * radius;

            return $"X={x }, Y={y}";
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {

            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {

            return DependencyProperty.UnsetValue;
        }
    }
}
