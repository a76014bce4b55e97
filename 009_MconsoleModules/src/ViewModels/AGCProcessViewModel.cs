/*
 * Resolves this channel's AGC block and AGC bypass switch from the current device message through
 * the base's ChannelBlock, then copies the switch into the base's State flag. ResetLine does not
 * use the stored blocks: it draws a transfer curve only from the numbers it is given, for the view
 * to bind.
 */
using System;
using System.Windows;
using System.Windows.Media;
using DevOperate;

namespace Mconsole.Modules.ViewModels
{
    /// <summary>
    /// View model for one channel's AGC block. It holds the device's AGC block and bypass switch of
    /// its channel, and builds the transfer curve.
    /// </summary>
    public class AGCProcessViewModel : ProcessViewModelBase
    {
        private ProAGC _models;
        public ProAGC Models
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
            Models = ChannelBlock(CurMess?.AGCList);
            Bypass = ChannelBlock(CurMess?.AGCBypassList);

            // With no bypass entry for this channel, the bypass state is false.
            BypassChangeMethod(Channel);
        }

        /// <summary>
        /// Follows the bypass switch of this channel; a missing entry reads false.
        /// </summary>
        private void BypassChangeMethod(string channal)
        {
            // CreateData passes Channel itself, so this guard only filters calls that carry
            // another channel's name.
            if (channal != Channel) return;
            Reset_Chart(Bypass?.Bypass?.GetBypassToBool() ?? false);
        }

        private void Reset_Chart(bool state)
        {
            State = state;
        }

        /// <summary>
        /// Samples one point per whole unit from min to max; Y is negated so that higher levels
        /// plot upward on screen.
        /// </summary>
        public PathGeometry ResetLine(double value, double ratio, double TargetThrd, double min, double max, bool enabled)
        {
            var pathGeometry = new PathGeometry();
            double _value = Math.Round(value, 2);
            double _ratio = Math.Round(ratio, 2);
            double _TargetThrd = Math.Round(TargetThrd, 2);

            double _min = Math.Round(min, 2);
            double _max = Math.Round(max, 2);

            // The slope above the bend is 1/ratio; a ratio of 1 gives slope 1 and so a straight
            // unity line.
            double _LFRatio = 1 / _ratio;

            PathFigure polyLineFigure = new PathFigure();
            polyLineFigure.IsClosed = false;
            polyLineFigure.IsFilled = false;

            if (_value > _TargetThrd)
            {
                polyLineFigure.StartPoint = new Point(0, 0);
                for (int i = (int)_min; i <= (int)_max; i++)
                {
                    Point p = new Point();
                    p.X = i;
                    // The bend sits at b = TargetThrd + max·(1 − 1/ratio); below it the output
                    // equals the input, above it y = −(b + (i − b)/ratio). Example: TargetThrd
                    // −20, ratio 2, max 0 give b = −20, so i = −30 maps to 30 and i = −10 maps to
                    // 15.
                    if (Math.Abs(_LFRatio) > 0 && i >= _TargetThrd + _max * (1 - _LFRatio))
                        p.Y = -(_TargetThrd + _LFRatio * (i - (_TargetThrd + _max * (1 - _LFRatio))) + _max * (1 - _LFRatio));
                    else
                        p.Y = -i;
                    polyLineFigure.Segments.Add(new LineSegment(p, true));
                }
            }
            else
            {
                // When value does not exceed TargetThrd, the figure holds only the origin, so
                // nothing visible is drawn.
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
