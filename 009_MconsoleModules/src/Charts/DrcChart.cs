using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Charts
{
    /// <summary>
    /// idx: the chart's point index; update: true when the move is finished.
    /// </summary>
    public delegate void PointMovedHandler(int idx, Point pos, bool update);

    /// <summary>
    /// Dynamics curve area of a panel: dragging on it moves the chart's point (Index) and reports
    /// the position in PointMoved.
    /// </summary>
    public class DrcChart : Canvas
    {
        public int Index { get; set; }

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
                PointMoved?.Invoke(Index, e.GetPosition(this), false);
        }

        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonUp(e);
            if (!IsMouseCaptured) return;
            ReleaseMouseCapture();
            PointMoved?.Invoke(Index, e.GetPosition(this), true);
        }
    }
}
