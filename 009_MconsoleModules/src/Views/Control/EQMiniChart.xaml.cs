/*
 * Draws an EQ response curve into the img_line image. A change to LineData, ChangeKey or
 * LinePointNum, or a resize of the grid, rebuilds a fresh DrawingVisual. GetEQPointList gets
 * frequency and gain pairs from PeqLineHelper and maps them onto the plot rectangle. The size
 * handler sets that rectangle to the full new size. Until the first SizeChanged, width and height
 * are zero, so the point list is null and only an empty frame is drawn.
 */
using Mconsole.Commom.Helper;
using Mconsole.Modules.Models.EQ;
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Mconsole.Modules.Views.Control
{
    /// <summary>
    /// EQMiniChart.xaml 的交互逻辑
    /// </summary>
    public partial class EQMiniChart : UserControl
    {
        /// <summary>
        /// A new visual is made on each redraw, and only its Drawing is kept, through img_line's
        /// source.
        /// </summary>
        private DrawingVisual _drawingVisual;
        private int width;
        private int height;

        public static readonly DependencyProperty LineDataProperty = DependencyProperty.Register("LineData", typeof(EQChartModel), typeof(EQMiniChart), new PropertyMetadata(null));
       
        public static readonly DependencyProperty LinePointNumProperty = DependencyProperty.Register("LinePointNum", typeof(uint), typeof(EQMiniChart), new PropertyMetadata((uint)0));
        /// <summary>
        /// The string's value is never read while drawing. Assigning a different key only forces a
        /// redraw, which can catch edits inside the same LineData object.
        /// </summary>
        public static readonly DependencyProperty ChangeKeyProperty = DependencyProperty.Register("ChangeKey", typeof(string), typeof(EQMiniChart));

        public EQChartModel LineData
        {
            get { return (EQChartModel)GetValue(LineDataProperty); }
            set { SetValue(LineDataProperty, value); }
        }
        public string ChangeKey
        {
            get { return (string)GetValue(ChangeKeyProperty); }
            set { SetValue(ChangeKeyProperty, value); }
        }
        public uint LinePointNum
        {
            get { return (uint)GetValue(LinePointNumProperty); }
            set { SetValue(LinePointNumProperty, value); }
        }   

        public EQMiniChart()
        {
            InitializeComponent();
        }

        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);
            // OnPropertyChanged runs for every dependency property of the control, so only these
            // three start a redraw.
            if (e.Property == LineDataProperty || e.Property == ChangeKeyProperty || e.Property == LinePointNumProperty)
                DrawLines();
        }
        private void DrawLines()
        {
            _drawingVisual = new DrawingVisual();
            Point[] points = GetEQPointList();
            using (DrawingContext drawingContext = _drawingVisual.RenderOpen())
            {
                // A transparent frame keeps the drawing at the size of the plot area.
                drawingContext.DrawRectangle(Brushes.Transparent, null, new Rect(0, 0, width, height));
                // LineData is known to be non-null here, because GetEQPointList returns null
                // whenever LineData or its Peqs is null.
                if (points != null && LineData.LineVisable)
                    DrawLine(drawingContext, points, LineData.LineBrush ?? Brushes.White);
            }
            img_line.Source = new DrawingImage(_drawingVisual.Drawing);
        }
        private void DrawLine(DrawingContext drawingContext, Point[] points, System.Windows.Media.Brush lineBrush)
        {
            Pen pen = new Pen(lineBrush, 1);
            // One segment joins each pair of neighbouring points, so fewer than two points draw
            // nothing.
            for (int i = 1; i < points.Length; i++)
                drawingContext.DrawLine(pen, points[i - 1], points[i]);
        }
        /// <summary>
        /// The curve of LineData's PEQ bands and high/low pass (001 EQAlgorithm through
        /// PeqLineHelper), on a log frequency axis of 20 Hz to 20 kHz and a gain axis of
        /// +/-MaxGain dB; null while there is nothing to draw.
        /// </summary>
        private Point[] GetEQPointList()
        {
            if (LineData?.Peqs == null || LinePointNum == 0 || width <= 0 || height <= 0)
                return null;
            // Item1 is used below as the frequency of each point and Item2 as its gain in dB.
            var line = PeqLineHelper.MakePeqLine(LineData.Peqs.ToArray(), LineData.Hpf, LineData.Lpf, SampleRate, LinePointNum);
            Point[] points = new Point[line.Item1.Length];
            double logMin = Math.Log10(MinFreq), logSpan = Math.Log10(MaxFreq) - logMin;
            for (int i = 0; i < points.Length; i++)
            {
                // Log scale example: at 1000 Hz with a width of 400, (3 - 1.301) / 3 * 400 gives
                // about 226. Frequencies under 20 Hz are raised to the left edge. Frequencies over
                // 20 kHz are not limited and fall past the right edge.
                double x = (Math.Log10(Math.Max(line.Item1[i], MinFreq)) - logMin) / logSpan * (_tableRight - _tableLeft) + _tableLeft;
                double gain = Math.Max(-MaxGain, Math.Min(MaxGain, line.Item2[i]));
                // Gain runs from +24 dB at the top to -24 dB at the bottom. With a height of 200,
                // +12 dB maps to (24 - 12) / 48 * 200 = 50, and 0 dB maps to the middle at 100.
                points[i] = new Point(x, _tableTop + (MaxGain - gain) / (2 * MaxGain) * (_tableBottom - _tableTop));
            }
            return points;
        }

        private const uint SampleRate = 48000;
        private const double MinFreq = 20, MaxFreq = 20000, MaxGain = 24;

        private float _tableLeft;
        private float _tableRight;
        private float _tableTop;
        private float _tableBottom;
        private void gd_main_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // The size is truncated to whole pixels, so the frame and plot bounds use integer
            // sizes.
            width = (int)e.NewSize.Width;
            height = (int)e.NewSize.Height;
            _tableLeft = 0;
            _tableTop = 0;
            _tableRight = width;
            _tableBottom = height;
            // The redraw comes after the bounds are set, so the new points are mapped to the new
            // size.
            DrawLines();
        }
    }
}
