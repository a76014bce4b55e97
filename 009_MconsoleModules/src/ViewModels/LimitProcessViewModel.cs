using System;
using DevOperate;
using System.Windows.Media;
using System.Windows;

namespace Mconsole.Modules.ViewModels
{
    /// <summary>
    /// View model for one channel's limiter block. It holds the device's limiter block and bypass
    /// switch of its channel, and builds the transfer curve.
    /// </summary>
    public class LimitProcessViewModel : ProcessViewModelBase
    {
        private ProPeakDrc _models;
        public ProPeakDrc Models
        {
            get { return _models; }
            set
            {
                if (value != _models)
                {
                    _models = value;
                }
            }
        }
        private ProBypass _bypass;
        public ProBypass Bypass
        {
            get { return _bypass; }
            set
            {
                if (value != _bypass)
                {
                    _bypass = value;
                }
            }
        }

        public override void CreateData()
        {
            base.CreateData();
            // The device's limiter block and bypass switch of this channel.
            Models = ChannelBlock(CurMess?.ClipList);
            Bypass = ChannelBlock(CurMess?.ClipBypassList);

            // With no bypass entry for this channel, the bypass state is false.
            BypassChangeMethod(Channel);
        }

        /// <summary>
        /// Follows the bypass switch of this channel; a missing entry reads false.
        /// </summary>
        private void BypassChangeMethod(string channal)
        {
            if (channal != Channel) return;
            Reset_Chart(Bypass?.Bypass?.GetBypassToBool() ?? false);
        }

        private void Reset_Chart(bool state)
        {
            State = state;
        }

        /// <summary>
        /// Draws one open polyline with a point at each whole dB from min to max. Y is negated so
        /// that higher levels are drawn upward.
        /// </summary>
        public PathGeometry ResetLine(double value, double ratio, double knee, double min, double max, bool enabled)
        {
            var pathGeometry = new PathGeometry();
            // All inputs are rounded to two decimals before use.
            double _value = Math.Round(value, 2);
            double _ratio = Math.Round(ratio, 2);
            double _knee = Math.Round(knee, 2);

            double _min = Math.Round(min, 2);
            double _max = Math.Round(max, 2);

            // L is the inverse of the ratio; a ratio of 4 gives a slope of 0.25 above the bend
            // point.
            double _LFRatio = 1 / _ratio;

            PathFigure polyLineFigure = new PathFigure();
            polyLineFigure.IsClosed = false;
            polyLineFigure.IsFilled = false;

            // Only when value is above the knee is the full curve drawn. Otherwise the figure is a
            // single point at the origin.
            if (_value > _knee)
            {
                polyLineFigure.StartPoint = new Point(0, 0);
                // The loop bounds are truncated toward zero, so a max of 6.9 ends the loop at 6.
                for (int i = (int)_min; i <= (int)_max; i++)
                {
                    Point p = new Point();
                    p.X = i;
                    // The bend is at knee + max*(1-L). With knee -10, max 0 and ratio 2, points
                    // from X=-10 upward take the slope 0.5 term.
                    if (Math.Abs(_LFRatio) > 0 && i >= _knee + _max * (1 - _LFRatio))
                        p.Y = -(_knee + _LFRatio * (i - (_knee + _max * (1 - _LFRatio))) + _max * (1 - _LFRatio));
                    else
                        p.Y = -i;
                    polyLineFigure.Segments.Add(new LineSegment(p, true));
                }
            }
            else
            {
                polyLineFigure.StartPoint = new Point(0, 0);
                Point p = new Point();
                p.X = 0;
                p.Y = 0;
                polyLineFigure.Segments.Add(new LineSegment(p, true));
            }

            pathGeometry.Figures.Add(polyLineFigure);
            return pathGeometry;
        }
    }
}
