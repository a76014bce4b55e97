using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Charts
{
    /// <summary>
    /// idx: the chart's point index; pos: the pointer as values of the panel's ranges; update: true
    /// when the move is finished.
    /// </summary>
    public delegate void PointMovedHandler(int idx, Point pos, bool update);

    /// <summary>
    /// Dynamics curve area of a panel: dragging on it moves the chart's point (Index) and reports
    /// the position in PointMoved, as values of the ranges the panel sets: X from XMinimum at the
    /// left to XMaximum at the right, Y from YMinimum at the bottom to YMaximum at the top.
    /// </summary>
    public class DrcChart : Canvas
    {
        public int Index { get; set; }

        public static readonly DependencyProperty XMinimumProperty = DependencyProperty.Register(nameof(XMinimum), typeof(double), typeof(DrcChart));
        public static readonly DependencyProperty XMaximumProperty = DependencyProperty.Register(nameof(XMaximum), typeof(double), typeof(DrcChart));
        public static readonly DependencyProperty YMinimumProperty = DependencyProperty.Register(nameof(YMinimum), typeof(double), typeof(DrcChart));
        public static readonly DependencyProperty YMaximumProperty = DependencyProperty.Register(nameof(YMaximum), typeof(double), typeof(DrcChart));
        public double XMinimum { get => (double)GetValue(XMinimumProperty); set => SetValue(XMinimumProperty, value); }
        public double XMaximum { get => (double)GetValue(XMaximumProperty); set => SetValue(XMaximumProperty, value); }
        public double YMinimum { get => (double)GetValue(YMinimumProperty); set => SetValue(YMinimumProperty, value); }
        public double YMaximum { get => (double)GetValue(YMaximumProperty); set => SetValue(YMaximumProperty, value); }

        /// <summary>
        /// Y as a threshold with its sign flipped (the amplifier panels send -Y): the block's lowest
        /// threshold at the bottom, its highest at the top.
        /// </summary>
        public void SetFlippedThresholds(DevOperate.RmsDrcModel range)
        {
            if (range == null) return;
            YMinimum = -range.MinThreshold;
            YMaximum = -range.MaxThreshold;
        }

        /// <summary>The pointer's position as values of the panel's ranges.</summary>
        private Point Value(Point pos) =>
            new Point(DrcRange.Value(pos.X, ActualWidth, XMinimum, XMaximum), DrcRange.Value(ActualHeight - pos.Y, ActualHeight, YMinimum, YMaximum));

        public event PointMovedHandler PointMoved;

        /// <summary>Stroke of the curve, the panel's title colour.</summary>
        public System.Windows.Media.Brush gradientStroke { get; set; }

        /// <summary>Pin positions by pin index, as the panel sets them from the stored values.</summary>
        public System.Collections.Generic.Dictionary<int, double> Pins { get; } = new System.Collections.Generic.Dictionary<int, double>();

        public void SetPin(int idx, double value) => Pins[idx] = value;

        public DrcChart()
        {
            Background = System.Windows.Media.Brushes.Transparent;
        }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);
            CaptureMouse();
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (IsMouseCaptured)
                PointMoved?.Invoke(Index, Value(e.GetPosition(this)), false);
        }

        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonUp(e);
            if (!IsMouseCaptured) return;
            ReleaseMouseCapture();
            PointMoved?.Invoke(Index, Value(e.GetPosition(this)), true);
        }
    }

    /// <summary>The step of a chart's mapping that holds no WPF type.</summary>
    public static class DrcRange
    {
        /// <summary>
        /// A position along one axis of a chart (0 at its start, size at its end) as the value of
        /// the range from min to max, kept within it: 150 of 200 in -100 to 0 is -25.
        /// </summary>
        public static double Value(double pos, double size, double min, double max) =>
            min + Math.Clamp(size > 0 ? pos / size : 0, 0, 1) * (max - min);
    }
}
