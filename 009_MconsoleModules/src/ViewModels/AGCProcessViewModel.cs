using System;
using System.Windows;
using System.Windows.Media;
using DevOperate;

namespace Mconsole.Modules.ViewModels
{
    /// <summary>
    /// View model for one channel's AGC block. It binds the parameters and the bypass switch, and
    /// builds the transfer curve.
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
            foreach (var p in Models)
            {
                // This handler is added once per entry in Models, so a single change invokes it
                // that many times.
                PropertyAutoChanged += Set__AGC_Channel_Set_PathChangedEvent;
                CreateProperty(p, Analytical);
            }
            // Added once, after the loop, so it runs once per change.
            PropertyAutoChanged += RmsDrcChangeMethod;

            foreach (var p in Bypass)
            {
                // Added once per bypass entry, so it runs that many times per change.
                PropertyAutoChanged += BypassChangeMethod;
                CreateProperty(p, Analytical);
            }

            // If there is no compressor data for this channel, the chart values keep whatever they
            // held before.
            var model = Models.CompressorObj(Chanel);
            if (model != null)
            {
                ThresholdValue = model.TargetThrd;//门限
                DenoiseThrdValue = model.DenoiseThrd;//降低噪音门限
                DefaultRatioValue = model.Ratio;//默认比率
                MaxGainValue = model.MaxGain;//补偿增益
                AttackValue = model.Attack;//启动时间
                ReleaseValue = model.Release;//释放时间
                OutputNoise = model.OutputNoise;//输出噪音

                // The mouse-down copies start out equal to the values just loaded.
                ThresholdMouseDownValue = ThresholdValue;
                DenoiseThrdMouseDownValue = DenoiseThrdValue;
                DefaultRatioMouseDownValue = DefaultRatioValue;
                MaxGainMouseDownValue = MaxGainValue;
                AttackMouseDownValue = AttackValue;
                ReleaseMouseDownValue = ReleaseValue;
                OutputNoiseMouseDownValue = OutputNoise;

            }


            // With no bypass entry for this channel, the chart flag is false.
            var channels = BypassModel.Channels(Chanel);
            if (channels != null)
                Reset_chart = channels.Switch;
            else
                Reset_chart = false;
        }

        /// <summary>
        /// Ignores changes for other channels, then reloads every value from the stored compressor
        /// data.
        /// </summary>
        private void RmsDrcChangeMethod(string key, AGCModel data)
        {
            if (key != Chanel) return;
            var model = Models.CompressorObj(Chanel);
            if (model != null)
            {
                ThresholdValue = model.TargetThrd;//门限
                DenoiseThrdValue = model.DenoiseThrd;//降低噪音门限
                DefaultRatioValue = model.Ratio;//默认比率
                MaxGainValue = model.MaxGain;//补偿增益
                AttackValue = model.Attack;//启动时间
                ReleaseValue = model.Release;//释放时间
                OutputNoise = model.OutputNoise;//输出噪音


                ThresholdMouseDownValue = ThresholdValue;
                DenoiseThrdMouseDownValue = DenoiseThrdValue;
                DefaultRatioMouseDownValue = DefaultRatioValue;
                MaxGainMouseDownValue = MaxGainValue;
                AttackMouseDownValue = AttackValue;
                ReleaseMouseDownValue = ReleaseValue;
                OutputNoiseMouseDownValue = OutputNoise;
            }

        }


        /// <summary>
        /// Unlike CreateData, a missing entry here leaves Reset_chart unchanged.
        /// </summary>
        private void BypassChangeMethod(string channal)
        {
            if (channal != Chanel) return;
            var channels = BypassModel.Channels(channal);
            if (channels != null)
                Reset_chart = channels.Switch;
        }

        private void Reset_Chart(bool state)
        {
            Reset_chart = state;
        }

        /// <summary>
        /// Builds the curve as one open, unfilled polyline with a point at each whole dB from min
        /// to max. Y is negated so that higher levels are drawn upward on the WPF canvas.
        /// </summary>
        public PathGeometry ResetLine(double value, double ratio, double TargetThrd, double min, double max, bool enabled)
        {
            var pathGeometry = new PathGeometry();
            // All inputs are rounded to two decimals before use, so the curve can differ slightly
            // from the raw values.
            double _value = Math.Round(value, 2);
            double _ratio = Math.Round(ratio, 2);
            double _TargetThrd = Math.Round(TargetThrd, 2);

            double _min = Math.Round(min, 2);
            double _max = Math.Round(max, 2);

            // L is the inverse of the ratio; a ratio of 4 gives a slope of 0.25 above the bend
            // point.
            double _LFRatio = 1 / _ratio;

            PathFigure polyLineFigure = new PathFigure();
            polyLineFigure.IsClosed = false;
            polyLineFigure.IsFilled = false;

            // Only when value is above the threshold is the full curve drawn. Otherwise the figure
            // is a single point at the origin.
            if (_value > _TargetThrd)
            {
                polyLineFigure.StartPoint = new Point(0, 0);
                // The loop bounds are truncated toward zero, so a min of -40.7 starts the loop at
                // -40.
                for (int i = (int)_min; i <= (int)_max; i++)
                {
                    Point p = new Point();
                    p.X = i;
                    // The bend is at T + max*(1-L). With T=-20, max=0 and ratio 2, points from
                    // X=-20 upward take the slope 0.5 term.
                    if (Math.Abs(_LFRatio) > 0 && i >= _TargetThrd + _max * (1 - _LFRatio))
                        p.Y = -i + _TargetThrd + _LFRatio * (i - (_TargetThrd + _max * (1 - _LFRatio))) + _max * (1 - _LFRatio);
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
