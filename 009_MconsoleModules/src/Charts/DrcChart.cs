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

        public static readonly DependencyProperty XMinimumProperty = DependencyProperty.Register(nameof(XMinimum), typeof(double), typeof(DrcChart), new FrameworkPropertyMetadata(0.0, FrameworkPropertyMetadataOptions.AffectsRender));
        public static readonly DependencyProperty XMaximumProperty = DependencyProperty.Register(nameof(XMaximum), typeof(double), typeof(DrcChart), new FrameworkPropertyMetadata(0.0, FrameworkPropertyMetadataOptions.AffectsRender));
        public static readonly DependencyProperty YMinimumProperty = DependencyProperty.Register(nameof(YMinimum), typeof(double), typeof(DrcChart), new FrameworkPropertyMetadata(0.0, FrameworkPropertyMetadataOptions.AffectsRender));
        public static readonly DependencyProperty YMaximumProperty = DependencyProperty.Register(nameof(YMaximum), typeof(double), typeof(DrcChart), new FrameworkPropertyMetadata(0.0, FrameworkPropertyMetadataOptions.AffectsRender));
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

        public void SetPin(int idx, double value)
        {
            Pins[idx] = value;
            InvalidateVisual();
        }

        /// <summary>The point last moved to, as values of the ranges; null until a drag.</summary>
        private Point? _moved;

        public static readonly DependencyProperty CurveProperty = DependencyProperty.Register(nameof(Curve), typeof(System.Windows.Media.PointCollection), typeof(DrcChart), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender));
        /// <summary>The panel's curve, as values of the ranges.</summary>
        public System.Windows.Media.PointCollection Curve { get => (System.Windows.Media.PointCollection)GetValue(CurveProperty); set => SetValue(CurveProperty, value); }

        /// <summary>Where a point of values stands on the chart: X right of XMinimum, Y up from YMinimum.</summary>
        private Point At(Point value) =>
            new Point(DrcRange.Position(value.X, ActualWidth, XMinimum, XMaximum), ActualHeight - DrcRange.Position(value.Y, ActualHeight, YMinimum, YMaximum));

        /// <summary>
        /// Draws, in the curve's stroke, the curve placed by the ranges and, on a chart with pins, its
        /// point: the one moved to, else the one the pins make (the lowest pin X, the highest pin Y).
        /// </summary>
        protected override void OnRender(System.Windows.Media.DrawingContext dc)
        {
            base.OnRender(dc);
            if (gradientStroke == null) return;
            var pen = new System.Windows.Media.Pen(gradientStroke, 1);
            for (int i = 1; i < (Curve?.Count ?? 0); i++)
                dc.DrawLine(pen, At(Curve[i - 1]), At(Curve[i]));
            if (Pins.Count > 0)
                dc.DrawEllipse(gradientStroke, null, At(_moved ?? new Point(Pins[System.Linq.Enumerable.Min(Pins.Keys)], Pins[System.Linq.Enumerable.Max(Pins.Keys)])), 5, 5);
        }

        /// <summary>Keeps and draws the point moved to, then reports it.</summary>
        private void Move(Point pos, bool update)
        {
            _moved = Value(pos);
            InvalidateVisual();
            PointMoved?.Invoke(Index, _moved.Value, update);
        }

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
                Move(e.GetPosition(this), false);
        }

        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonUp(e);
            if (!IsMouseCaptured) return;
            ReleaseMouseCapture();
            Move(e.GetPosition(this), true);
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

        /// <summary>The inverse of <see cref="Value"/>: where a value of the range from min to max stands along the axis.</summary>
        public static double Position(double value, double size, double min, double max) =>
            max != min ? Math.Clamp((value - min) / (max - min), 0, 1) * size : 0;
    }
}
