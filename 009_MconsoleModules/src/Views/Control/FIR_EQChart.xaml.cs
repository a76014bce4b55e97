/*
 * Plots FIR channel magnitude responses on a log-frequency, linear-gain grid and hosts draggable
 * dot buttons that carry per-channel filter settings. A size change of gd_main drives the work:
 * the grid is redrawn into one DrawingVisual, each dot in BtnList is repositioned, and the curves
 * are redrawn into a second DrawingVisual. DrawAxes derives the table edges from the control's
 * actual size. OffsetX, OffsetY, GetPointX and GetPointY then turn frequency and gain into canvas
 * pixels for the grid, the curves and the dots alike. AddEqItem creates a dot plus eight filter
 * models for the selected channel, and the mouse handlers use the dot's "#n" channel tag to
 * reselect that channel and track a drag.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows.Threading;
using Mconsole.Modules.Models.FIR;
using Calvonia.Modules.Views.Control;

namespace Mconsole.Modules.Views.Control
{
    /// <summary>
    /// FIR_EQChart.xaml 的交互逻辑
    /// </summary>
    public partial class FIR_EQChart : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Channel responses to plot; DrawChart draws only entries whose ChannelNum equals
        /// SelectLineIndex + 1, and AddEqItem reads PointFrequency from the matching entry.
        /// </summary>
        public static readonly DependencyProperty FIRDataProperty =
            DependencyProperty.Register(nameof(FIRData), typeof(ObservableCollection<FIRChartModel>), typeof(FIR_EQChart));

        public static readonly DependencyProperty ChangeKeyProperty =
            DependencyProperty.Register(nameof(ChangeKey), typeof(string), typeof(FIR_EQChart));

        public static readonly DependencyProperty DecibelProperty =
            DependencyProperty.Register(nameof(Decibel), typeof(string), typeof(FIR_EQChart));

        public static readonly DependencyProperty DecCountProperty =
            DependencyProperty.Register(nameof(DecCount), typeof(int), typeof(FIR_EQChart), new PropertyMetadata(12));

        public static readonly DependencyProperty SteptGainProperty =
            DependencyProperty.Register(nameof(SteptGain), typeof(int), typeof(FIR_EQChart), new PropertyMetadata(12));

        /// <summary>
        /// MaxTickGain and MinTickGain bound the gain axis: GetPointY maps MinTickGain to the
        /// bottom edge and MaxTickGain to the top, and DrawCurvedLinee clamps magnitudes into this
        /// range. With the defaults 36 and -108 the span is 144.
        /// </summary>
        public static readonly DependencyProperty MaxTickGainProperty =
            DependencyProperty.Register(nameof(MaxTickGain), typeof(int), typeof(FIR_EQChart), new PropertyMetadata(36));

        /// <summary>
        /// MinTickGain also picks which horizontal grid line is drawn white and sets the row count
        /// used for itemHeight, both through integer division by 12.
        /// </summary>
        public static readonly DependencyProperty MinTickGainProperty =
            DependencyProperty.Register(nameof(MinTickGain), typeof(int), typeof(FIR_EQChart), new PropertyMetadata(-108));

        public static readonly DependencyProperty IsShowLineProperty =
            DependencyProperty.Register(nameof(IsShowLine), typeof(bool), typeof(FIR_EQChart),new PropertyMetadata(false));

        public static readonly DependencyProperty LinePointNumProperty =
            DependencyProperty.Register(nameof(LinePointNum), typeof(uint), typeof(FIR_EQChart), new PropertyMetadata(0U));

        public ObservableCollection<FIRChartModel> FIRData
        {
            get { return (ObservableCollection<FIRChartModel>)GetValue(FIRDataProperty); }
            set { SetValue(FIRDataProperty, value); }
        }

        public uint LinePointNum
        {
            get { return (uint)GetValue(LinePointNumProperty); }
            set { SetValue(LinePointNumProperty, value); }
        }

        public string ChangeKey
        {
            get { return (string)GetValue(ChangeKeyProperty); }
            set { SetValue(ChangeKeyProperty, value); }
        }

        public string Decibel
        {
            get { return (string)GetValue(DecibelProperty); }
            set { SetValue(DecibelProperty, value); }
        }

        public int DecCount
        {
            get { return (int)GetValue(DecCountProperty); }
            set { SetValue(DecCountProperty, value); }
        }

        public int SteptGain
        {
            get { return (int)GetValue(SteptGainProperty); }
            set { SetValue(SteptGainProperty, value); }
        }

        public int MaxTickGain
        {
            get { return (int)GetValue(MaxTickGainProperty); }
            set { SetValue(MaxTickGainProperty, value); }
        }

        public int MinTickGain
        {
            get { return (int)GetValue(MinTickGainProperty); }
            set { SetValue(MinTickGainProperty, value); }
        }

        public bool IsShowLine
        {
            get { return (bool)GetValue(IsShowLineProperty); }
            set { SetValue(IsShowLineProperty, value); }
        }

        private DispatcherTimer _timer;
        /// <summary>
        /// Holds the response curves; it is created on the first DrawChart and then reused, with
        /// each RenderOpen replacing its previous drawing.
        /// </summary>
        DrawingVisual _drawingVisual;
        /// <summary>
        /// Holds the grid lines; it is kept across resizes and re-hosted on cav_chartGridLine by
        /// DrawGridLinesChart.
        /// </summary>
        DrawingVisual _drawingVisualGridLines;
        /// <summary>
        /// Table edges in canvas pixels, recomputed by DrawAxes from ActualWidth and ActualHeight
        /// each time DrawChart runs.
        /// </summary>
        private float _tableLeft;
        private float _tableRight;
        private float _tableTop;
        private float _tableBottom;
        /// <summary>
        /// Plot area size scaled into every pixel mapping; while it is zero, GetPointX returns
        /// OffsetX for any frequency and GetPointY returns OffsetY for any gain.
        /// </summary>
        private double TableWidth;
        private double TableHeight;
        private float[] _pStepList;
        private int _tickStept;
        public FIR_EQChart()
        {
            InitializeComponent();
        }

        /// <summary>
        /// None of the registrations above has a change callback, and this override only forwards
        /// to base, so setting one of them does not redraw the chart in the code here.
        /// </summary>
        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);
        }

        /// <summary>
        /// 重绘Gain X轴刻度
        /// </summary>
        private void gd_main_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // DrawChart runs last and is the step that calls DrawAxes, so the grid and the dot
            // positions computed here use the table edges left by the previous DrawChart.
            this.DrawGridLinesChart();
            this.RefreshEqItemPoint();
            this.DrawChart();
        }

        private void DrawChart(FIRChartModel model)
        {
            if (_drawingVisual is null)
            {
                DrawChart();
            }

            DrawChart();
        }

        private void DrawChart()
        {
            if (_drawingVisual is null)
            {
                _drawingVisual = new DrawingVisual();
                // Wrapping the visual in a VisualHost lets chartCanvas, whose children are
                // UIElements, display it; this happens only once, when the visual is first
                // created.
                chartCanvas.Children.Add(new VisualHost() { Visual = _drawingVisual });
            }

            // RenderOpen discards the visual's previous content, so each call redraws everything
            // from scratch.
            DrawingContext drawingContext = _drawingVisual.RenderOpen();
            // The transparent rectangle makes the drawing's extent match the whole canvas, even
            // where no curve passes.
            drawingContext.DrawRectangle(Brushes.Transparent, null, new Rect(0, 0, chartCanvas.ActualWidth, chartCanvas.ActualHeight));
            // DrawAxes must run before any curve is drawn, so that the table edges behind OffsetX
            // and OffsetY match the current size.
            this.DrawAxes(drawingContext);

            if (FIRData is not null && FIRData.Count > 0)
            {
                foreach (var data in FIRData)
                {
                    // Channels are 1-based while SelectLineIndex is 0-based, so index 0 shows
                    // channel 1.
                    if (data.ChannelNum == this.SelectLineIndex + 1)
                    {
                        this.DrawCurvedLinee(drawingContext, data);
                    }
                }
            }

            // Closing the context commits the new content to _drawingVisual; until Close is
            // called, nothing new is rendered.
            drawingContext.Close();
        }

        private void DrawGridLinesChart()
        {
            // On later calls the canvas is cleared first, dropping the old host before a new one
            // wraps the same visual; the first call leaves any existing children in place.
            if (_drawingVisualGridLines is not null)
            {
                cav_chartGridLine.Children.Clear();
            }
            else
            {
                _drawingVisualGridLines = new DrawingVisual();
            }
            
            cav_chartGridLine.Children.Add(new VisualHost() { Visual = _drawingVisualGridLines });
            DrawingContext drawingContext = _drawingVisualGridLines.RenderOpen();
            drawingContext.DrawRectangle(Brushes.Transparent, null, new Rect(0, 0, cav_chartGridLine.ActualWidth, cav_chartGridLine.ActualHeight));
            this.DrawGridLines(drawingContext);
            drawingContext.Close();
        }

        /// <summary>
        /// OffsetX and OffsetY are the plot's left and bottom pixel edges, 10 px right of
        /// _tableLeft and 10 px below _tableBottom. With ActualWidth 800 and ActualHeight 400,
        /// DrawAxes gives _tableLeft 40 and _tableBottom 370, so OffsetX is 50 and OffsetY is 380.
        /// </summary>
        public double OffsetX => this._tableLeft + 10;

        public double OffsetY => this._tableBottom + 10;

        private void DrawGridLines(DrawingContext drawingContext)
        {
            // One Line object carries the stroke settings between iterations; it is never added to
            // the visual tree, and each segment is drawn with a Pen built from it.
            var line = new Line();
            line.StrokeThickness = 1;
            line.SnapsToDevicePixels = true;

            for (int x = 0; x <= 11; x++)
            {
                // Vertical lines sit at the decade frequencies 10^x for x from 0 to 11, placed
                // through the same log mapping that the curves use.
                double offsetPoint = this.GetPointX(Math.Pow(10, x));
                // Decades 0 and 10 are drawn 2 px wide in white; the rest are 1 px wide in a dark
                // grey.
                bool isMainLine = x == 0 || x == 10;
                line.StrokeThickness = isMainLine ? 2 : 1;
                line.StrokeThickness = x == 3 || x == 5 || x == 8 || x == 13 || x == 16 ? 1 : line.StrokeThickness;
                line.Stroke = isMainLine ? Brushes.White : new SolidColorBrush((Color)ColorConverter.ConvertFromString("#1E1E22"));

                // Each vertical line spans TableHeight upward from OffsetY.
                drawingContext.DrawLine(new Pen(line.Stroke, line.StrokeThickness), new Point(offsetPoint, OffsetY), new Point(offsetPoint, OffsetY - this.TableHeight));
            }
            for (int y = 0; y <= 16; y++)
            {
                // The white line's index is 8 plus MinTickGain / -12, using integer division; for
                // example, MinTickGain -48 gives index 12.
                var isCenter = y == (8 + MinTickGain / -12);

                double offsetPoint = OffsetY - (double)TableHeight / (double)(16) * (y);
                line.StrokeThickness = isCenter ? 2 : (y == 0 || y == 16) ? 2 : 1;
                line.StrokeThickness = y == 3 || y == 5 || y == 8 || y == 13 || y == 16 ? 1 : line.StrokeThickness;
                line.Stroke = (isCenter ? Brushes.White : new SolidColorBrush((Color)ColorConverter.ConvertFromString("#1E1E22")));

                drawingContext.DrawLine(new Pen(line.Stroke, line.StrokeThickness), new Point(OffsetX, offsetPoint), new Point(OffsetX + TableWidth, offsetPoint));
            }
        }

        #region 绘制边框 Top、Bottom、Left、Right轴

        /// <summary>
        /// Despite taking a DrawingContext, this method draws nothing; it only computes the table
        /// edges and the itemWidth and itemHeight cell sizes from the control's size.
        /// </summary>
        private void DrawAxes(DrawingContext drawingContext)
        {
            // The left and right margins are each a twentieth of ActualWidth, and the bottom edge
            // sits a tenth of ActualHeight above the bottom, then 10 px lower. For an 800 x 400
            // control this gives left 40, right 760, top 10 and bottom 370.
            _tableLeft = (float)this.ActualWidth / 10/2 ;
            _tableRight = (float)this.ActualWidth - (float)this.ActualWidth / 10/ 2;
            _tableTop = 10;
            _tableBottom = (float)this.ActualHeight - (float)this.ActualHeight / 10 + 10;

            itemWidth = TableWidth / 10;
            // MinTickGain / 12 uses integer division; with the default -108 the divisor is 16 - 9
            // = 7 rows.
            itemHeight = TableHeight / (16 + MinTickGain / 12);

        }

        #endregion

        /// <summary>
        /// Builds one polyline through model.Magnitudes from index 0 to HalfwidthPoint inclusive,
        /// which is HalfwidthPoint + 1 samples, so Magnitudes must hold at least that many entries.
        /// </summary>
        private void DrawCurvedLinee(DrawingContext drawingContext, FIRChartModel model)
        {
            int point = 0;
            var linePoints = new List<Point>();
            while (point <= AnalyzeFIRHelper.HalfwidthPoint)
            {
                var currentMagnitude = model.Magnitudes[point];
                // Clamping to the range MinTickGain to MaxTickGain keeps the curve inside the
                // plot; with the defaults, a magnitude of -150 is drawn at -108 and a magnitude of
                // 50 at 36.
                currentMagnitude = Math.Max(currentMagnitude, this.MinTickGain);
                currentMagnitude = Math.Min(currentMagnitude, this.MaxTickGain);
                // Frequency grows linearly with the sample index, by (SampleRate / 2) /
                // HalfwidthPoint per step, so index 0 has frequency 0.
                var freq = ((model.SampleRate / 2) / AnalyzeFIRHelper.HalfwidthPoint) * point;
                // Raising frequencies below MinFrequency up to MinFrequency keeps the log argument
                // in GetPointX at 1 or more, so index 0 is drawn exactly at OffsetX.
                var x = GetPointX(Math.Max(freq, MinFrequency));
                var y = GetPointY((double)currentMagnitude);
                linePoints.Add(new Point(x, y));
                point++;
            }

            var poly = new PolyLineSegment();
            foreach (var p in linePoints)
            {
                poly.Points.Add(p);
            }

            var pathFigure = new PathFigure();
            // First throws if the loop added no sample, which happens only when HalfwidthPoint is
            // negative.
            pathFigure.StartPoint = new Point(linePoints.First().X, linePoints.First().Y);
            pathFigure.Segments.Add(poly);
            var pathGeometry = new PathGeometry();
            pathGeometry.Figures.Add(pathFigure);
            // The curve is stroked 2 px wide with the control's CurvedBrush resource, which is
            // looked up by key on every draw.
            var couredPen = new Pen((Brush)this.Resources["CurvedBrush"], 2);
            drawingContext.DrawGeometry(Brushes.Transparent, couredPen, pathGeometry);
        }

        /// <summary>
        /// Linear mapping from the range MinFrequency to SampleRate / 2 onto the range tableLeft to
        /// _tableRight: MinFrequency lands on tableLeft and half the sample rate lands on
        /// _tableRight.
        /// </summary>
        private double GetPointX(double pointX, double offsetX, double tableLeft)
        {
            return (pointX - MinFrequency) * (_tableRight - tableLeft) / (AnalyzeFIRHelper.SampleRate/2 - MinFrequency) + tableLeft;
        }

        /// <summary>
        /// Every dot with its per-channel filter models; AddEqItem appends to this list, and
        /// RefreshEqItemPoint and the mouse handlers search it, so it must be set before any of
        /// them runs.
        /// </summary>
        public ObservableCollection<FIR_EQBtnModel> BtnList
        {
            get { return (ObservableCollection<FIR_EQBtnModel>)GetValue(BtnListProperty); }
            set { SetValue(BtnListProperty, value); }
        }

        /// <summary>
        /// The dot that was most recently added by AddEqItem or pressed in Button_MouseDown.
        /// </summary>
        public FIR_EQBtnModel SelectBtn
        {
            get { return (FIR_EQBtnModel)GetValue(SelectBtnProperty); }
            set { SetValue(SelectBtnProperty, value); }
        }

        public FIR_EQModel SelectPeq
        {
            get { return (FIR_EQModel)GetValue(SelectPeqProperty); }
            set { SetValue(SelectPeqProperty, value); }
        }

        public static readonly DependencyProperty BtnListProperty =
            DependencyProperty.Register(nameof(BtnList), typeof(ObservableCollection<FIR_EQBtnModel>), typeof(FIR_EQChart), new PropertyMetadata(null));

        public static readonly DependencyProperty SelectBtnProperty =
            DependencyProperty.Register(nameof(SelectBtn), typeof(FIR_EQBtnModel), typeof(FIR_EQChart), new PropertyMetadata(null));

        public static readonly DependencyProperty SelectPeqProperty =
            DependencyProperty.Register(nameof(SelectPeq), typeof(FIR_EQModel), typeof(FIR_EQChart), new PropertyMetadata(null));
        /// <summary>
        /// The 0-based selected channel; dots, ChanTools tags and curve filtering all use this
        /// value plus 1 as the channel number.
        /// </summary>
        public static readonly DependencyProperty SelectLineIndexProperty =
            DependencyProperty.Register(nameof(SelectLineIndex), typeof(int), typeof(FIR_EQChart), new PropertyMetadata(0));

        /// <summary>
        /// MinFrequency and MaxFrequency bound the log X axis used by GetPointX: MinFrequency maps
        /// to OffsetX and MaxFrequency to OffsetX + TableWidth.
        /// </summary>
        public static readonly DependencyProperty MinFrequencyProperty =
    DependencyProperty.Register(nameof(MinFrequency), typeof(double), typeof(FIR_EQChart), new PropertyMetadata((double)20));

        public static readonly DependencyProperty MaxFrequencyProperty =
DependencyProperty.Register(nameof(MaxFrequency), typeof(double), typeof(FIR_EQChart), new PropertyMetadata((double)22000));
        /// <summary>
        /// Plot bounds set by RefreshRangeXY; as the assignments there show, maxX holds the left
        /// edge and minX holds the right edge.
        /// </summary>
        private double minX;
        private double maxX;
        private double minY;
        private double maxY;
        private double itemWidth;
        private double itemHeight;
        /// <summary>
        /// Drag state: the flag is set on a left press and cleared on release, and
        /// _mouseDownPosition is the press point relative to chartCanvas.
        /// </summary>
        private bool _isMouseDown;
        private Point _mouseDownPosition;
        private Point _mouseDownControlPosition;
        private double _tempX;
        private double _tempY;
        /// <summary>
        /// Names the filter kind being dragged; Button_MouseDown always sets it to PEQ.
        /// </summary>
        private string _tempTag;
        private ConcurrentQueue<EQPoint> _tempPointList;

        public double MinFrequency
        {
            get { return (double)GetValue(MinFrequencyProperty); }
            set { SetValue(MinFrequencyProperty, value); }
        }

        public double MaxFrequency
        {
            get { return (double)GetValue(MaxFrequencyProperty); }
            set { SetValue(MaxFrequencyProperty, value); }
        }

        private void RefreshRangeXY()
        {
            // maxX gets the left edge and minX the right edge; minY is 12 px above OffsetY, and
            // maxY is a further TableHeight above that.
            maxX = OffsetX;
            minX = maxX + TableWidth;

            minY = OffsetY - 12;
            maxY = minY - TableHeight;
        }

        /// <summary>
        /// Linear gain axis with Y growing downward: MinTickGain maps to OffsetY and MaxTickGain to
        /// OffsetY - TableHeight. With the default gains and a TableHeight of 288, gain 0 gives
        /// OffsetY - 108 / 144 * 288 = OffsetY - 216.
        /// </summary>
        private double GetPointY(double gain)
        {
            return OffsetY - (gain - this.MinTickGain) / (this.MaxTickGain - this.MinTickGain) * this.TableHeight;
        }

        /// <summary>
        /// With the defaults 20 and 22000, the scale spans log10(21981), about 4.342. A frequency
        /// of 1000 maps to log10(981), about 2.992, which is about 69% of TableWidth right of
        /// OffsetX, and 22000 maps to the right edge.
        /// </summary>
        private double GetPointX(double frequency)
        {
            // Log scale measured rightward from OffsetX; adding 1 and taking away MinFrequency
            // makes MinFrequency map to log10(1) = 0, right at OffsetX.
            return OffsetX + Math.Log10(frequency + 1 - MinFrequency) * TableWidth / Math.Log10(MaxFrequency + 1 - MinFrequency);
        }

        /// <summary>
        /// Creates a dot for the selected channel, tagged "dot" plus the 1-based channel, with
        /// eight default filter models; it places the dot by its PEQ values and appends it to
        /// BtnList.
        /// </summary>
        private void AddEqItem()
        {
            var button = new Button() { Style = (Style)this.Resources["PeqDot"] };

            button.MouseDown += Button_MouseDown;
            button.MouseMove += Button_MouseMove;
            button.MouseUp += Button_MouseUp;
            chartCanvas.Children.Add(button);
            button.Tag = $"dot{SelectLineIndex + 1}";
            // Indices 0 to 4 all get the first chartBrushList brush on a black background; any
            // other index keeps its style colours and only shows its number.
            switch (SelectLineIndex)
            {
                case 0:
                    button.Content = SelectLineIndex + 1;
                    button.Foreground = chartBrushList[0];
                    button.Background = Brushes.Black;
                    break;
                case 1:
                    button.Content = (SelectLineIndex + 1).ToString("#0");
                    button.Foreground = chartBrushList[0];
                    button.Background = Brushes.Black;
                    break;
                case 2:
                    button.Content = (SelectLineIndex + 1).ToString("#0");
                    button.Foreground = chartBrushList[0];
                    button.Background = Brushes.Black;
                    break;
                case 3:
                    button.Content = (SelectLineIndex + 1).ToString("#0");
                    button.Foreground = chartBrushList[0];
                    button.Background = Brushes.Black;
                    break;
                case 4:
                    button.Content = (SelectLineIndex + 1).ToString("#0");
                    button.Foreground = chartBrushList[0];
                    button.Background = Brushes.Black;
                    break;
                default:
                    button.Content = SelectLineIndex + 1;
                    break;
            }

            // ChanTools holds "#" followed by the 1-based channel; Button_MouseDown parses it back
            // into SelectLineIndex and Button_MouseMove matches on it, so all three formats must
            // stay in step.
            SelectBtn = new FIR_EQBtnModel()
            {
                ChanTools = "#" + (SelectLineIndex + 1),
                Btn = button,
                PEQModel = new PEQModel(),
                HOPassModel = new HOPassModel(),
                HP2Model = new PassModel(),
                LP2Model = new PassModel(),
                HP1Model = new PassModel(),
                LP1Model = new PassModel(),
                LoCutModel = new PassModel(),
                HiCutModel = new PassModel(),
            };

            // Looks up the plotted response for this channel; FIRData must be set, because
            // FirstOrDefault throws ArgumentNullException on a null source.
            var firModel = FIRData.FirstOrDefault(p => p.ChannelNum == SelectLineIndex + 1);

            // When a response is present, Fc is the frequency at the middle of PointFrequency,
            // index PointNum / 2. Otherwise Fc falls back to Ticks[(23 % 12 * 11) + 23 / 12],
            // which with integer division is Ticks[11 * 11 + 1] = Ticks[122].
            var model = new FIR_EQModel()
            {
                Type = "PEQ Enable",
                Q = 10.1m,
                Fc = firModel is not null ? firModel.PointFrequency[(int)(AnalyzeFIRHelper.PointNum / 2)] : (decimal)AnalyzeFIRHelper.Ticks[(23 % 12 * 11) + Convert.ToInt32(23 / 12)],
                Gain = 0.1m,
                ChannelNumber = (uint)(SelectLineIndex + 1),
            };
            // The other seven models repeat the PEQ defaults (Q 10.1, Gain 0.1 and the same Fc)
            // and differ only in Type.
            var hoPassModel = new FIR_EQModel()
            {
                Type = "LP1 Butterworth",
                Q = 10.1m,
                Fc = firModel is not null ? firModel.PointFrequency[AnalyzeFIRHelper.PointNum / 2] : (decimal)AnalyzeFIRHelper.Ticks[(23 % 12 * 11) + Convert.ToInt32(23 / 12)],
                Gain = 0.1m,
                ChannelNumber = (uint)(SelectLineIndex + 1),
            };

            var hp2Model = new FIR_EQModel()
            {
                Type = "HP2 Bessel",
                Q = 10.1m,
                Fc = firModel is not null ? firModel.PointFrequency[(int)AnalyzeFIRHelper.PointNum / 2] : (decimal)AnalyzeFIRHelper.Ticks[(23 % 12 * 11) + Convert.ToInt32(23 / 12)],
                Gain = 0.1m,
                ChannelNumber = (uint)(SelectLineIndex + 1),
            };

            var lp2Model = new FIR_EQModel()
            {
                Type = "LP2 Bessel",
                Q = 10.1m,
                Fc = firModel is not null ? firModel.PointFrequency[(int)AnalyzeFIRHelper.PointNum / 2] : (decimal)AnalyzeFIRHelper.Ticks[(23 % 12 * 11) + Convert.ToInt32(23 / 12)],
                Gain = 0.1m,
                ChannelNumber = (uint)(SelectLineIndex + 1),
            };

            var hp1Model = new FIR_EQModel()
            {
                Type = "HP1 Butterworth",
                Q = 10.1m,
                Fc = firModel is not null ? firModel.PointFrequency[(int)AnalyzeFIRHelper.PointNum / 2] : (decimal)AnalyzeFIRHelper.Ticks[(23 % 12 * 11) + Convert.ToInt32(23 / 12)],
                Gain = 0.1m,
                ChannelNumber = (uint)(SelectLineIndex + 1),
            };

            var lp1Model = new FIR_EQModel()
            {
                Type = "LP1 Butterworth",
                Q = 10.1m,
                Fc = firModel is not null ? firModel.PointFrequency[(int)AnalyzeFIRHelper.PointNum / 2] : (decimal)AnalyzeFIRHelper.Ticks[(23 % 12 * 11) + Convert.ToInt32(23 / 12)],
                Gain = 0.1m,
                ChannelNumber = (uint)(SelectLineIndex + 1),
            };

            var loCutModel = new FIR_EQModel()
            {
                Type = "LoCut",
                Q = 10.1m,
                Fc = firModel is not null ? firModel.PointFrequency[(int)AnalyzeFIRHelper.PointNum / 2] : (decimal)AnalyzeFIRHelper.Ticks[(23 % 12 * 11) + Convert.ToInt32(23 / 12)],
                Gain = 0.1m,
                ChannelNumber = (uint)(SelectLineIndex + 1),
            };

            var hiCutModel = new FIR_EQModel()
            {
                Type = "HiCut",
                Q = 10.1m,
                Fc = firModel is not null ? firModel.PointFrequency[(int)AnalyzeFIRHelper.PointNum / 2] : (decimal)AnalyzeFIRHelper.Ticks[(23 % 12 * 11) + Convert.ToInt32(23 / 12)],
                Gain = 0.1m,
                ChannelNumber = (uint)(SelectLineIndex + 1),
            };

            // The models are attached to the SelectBtn assigned just above, which is read back
            // here through the dependency property.
            this.SelectBtn.PEQModel.Model = model;
            this.SelectBtn.HOPassModel.Model = hoPassModel;
            this.SelectBtn.HP2Model.Model = hp2Model;
            this.SelectBtn.LP2Model.Model = lp2Model;
            this.SelectBtn.HP1Model.Model = hp1Model;
            this.SelectBtn.LP1Model.Model = lp1Model;
            this.SelectBtn.LoCutModel.Model = loCutModel;
            this.SelectBtn.HiCutModel.Model = hiCutModel;

            // Only the PEQ values place the new dot; the other models move it later, in
            // RefreshEqItemPoint, once they are enabled.
            AddEqItemToCanvas(button, ItemType.PEQ, (double)model.Fc, (double)model.Gain, SelectLineIndex);

            this.BtnList.Add(this.SelectBtn);
        }

        /// <summary>
        /// Places a dot's top-left corner by filter kind. HiCut, LP1, LP2 and HOPass pin X to
        /// GetPointX(384000); LoCut, HP1 and HP2 pin X to GetPointX(1); only PEQ uses fc. Every
        /// listed kind takes Y from gain, and any kind not listed leaves the button where it is.
        /// </summary>
        private void AddEqItemToCanvas(Button button, ItemType type, double fc, double gain, int eqIndex)
        {
            switch (type)
            {
                case ItemType.HiCut:
                    Canvas.SetLeft(button, GetPointX(384000));
                    Canvas.SetTop(button, GetPointY(gain));
                    break;
                case ItemType.LoCut:
                    Canvas.SetLeft(button, GetPointX(1));
                    Canvas.SetTop(button, GetPointY(gain));
                    break;
                case ItemType.LP1:
                    Canvas.SetLeft(button, GetPointX(384000));
                    Canvas.SetTop(button, GetPointY(gain));
                    break;
                case ItemType.HP1:
                    Canvas.SetLeft(button, GetPointX(1));
                    Canvas.SetTop(button, GetPointY(gain));
                    break;
                case ItemType.LP2:
                    Canvas.SetLeft(button, GetPointX(384000));
                    Canvas.SetTop(button, GetPointY(gain));
                    break;
                case ItemType.HP2:
                    Canvas.SetLeft(button, GetPointX(1));
                    Canvas.SetTop(button, GetPointY(gain));
                    break;
                case ItemType.HOPass:
                    Canvas.SetLeft(button, GetPointX(384000));
                    Canvas.SetTop(button, GetPointY(gain));
                    break;
                case ItemType.PEQ:
                    Canvas.SetLeft(button, GetPointX(fc));
                    Canvas.SetTop(button, GetPointY(gain));
                    break;
            }
        }

        /// <summary>
        /// Re-derives every dot's position after a resize: it refreshes all eight models of each
        /// entry through AnalyzeFIRHelper.RefreshIndex, then moves that entry's single button once
        /// for each enabled model.
        /// </summary>
        private void RefreshEqItemPoint()
        {
            // Recomputes the cell sizes using TableWidth / 11; DrawAxes overwrites both values on
            // its next run.
            itemWidth = TableWidth / 11;
            itemHeight = TableHeight / (16 + MinTickGain / 12);
            int eqIndex = 0;

            this.RefreshRangeXY();
            foreach (var btnModel in this.BtnList)
            {
                // Each refreshed model replaces the stored one, so the later reads of Fc and Gain
                // see RefreshIndex's result.
                btnModel.PEQModel.Model = AnalyzeFIRHelper.RefreshIndex(btnModel.PEQModel.Model);
                btnModel.HOPassModel.Model = AnalyzeFIRHelper.RefreshIndex(btnModel.HOPassModel.Model);
                btnModel.HP2Model.Model = AnalyzeFIRHelper.RefreshIndex(btnModel.HP2Model.Model);
                btnModel.LP2Model.Model = AnalyzeFIRHelper.RefreshIndex(btnModel.LP2Model.Model);
                btnModel.HP1Model.Model = AnalyzeFIRHelper.RefreshIndex(btnModel.HP1Model.Model);
                btnModel.LP1Model.Model = AnalyzeFIRHelper.RefreshIndex(btnModel.LP1Model.Model);
                btnModel.LoCutModel.Model = AnalyzeFIRHelper.RefreshIndex(btnModel.LoCutModel.Model);
                btnModel.HiCutModel.Model = AnalyzeFIRHelper.RefreshIndex(btnModel.HiCutModel.Model);

                // All eight checks move the same Btn, so when several models are enabled, the last
                // one in this order (PEQ, HP1, LP1, HP2, LP2, HOPass, HiCut, LoCut) sets the final
                // position.
                if (btnModel.PEQModel.IsEnable)
                    AddEqItemToCanvas(btnModel.Btn, ItemType.PEQ, (double)btnModel.PEQModel.Model.Fc, (double)btnModel.PEQModel.Model.Gain, eqIndex);
                if (btnModel.HP1Model.IsEnable)
                    AddEqItemToCanvas(btnModel.Btn, ItemType.HP1, (double)btnModel.HP1Model.Model.Fc, (double)btnModel.HP1Model.Model.Gain, eqIndex);
                if (btnModel.LP1Model.IsEnable)
                    AddEqItemToCanvas(btnModel.Btn, ItemType.LP1, (double)btnModel.LP1Model.Model.Fc, (double)btnModel.LP1Model.Model.Gain, eqIndex);
                if (btnModel.HP2Model.IsEnable)
                    AddEqItemToCanvas(btnModel.Btn, ItemType.HP2, (double)btnModel.HP2Model.Model.Fc, (double)btnModel.HP2Model.Model.Gain, eqIndex);
                if (btnModel.LP2Model.IsEnable)
                    AddEqItemToCanvas(btnModel.Btn, ItemType.LP2, (double)btnModel.LP2Model.Model.Fc, (double)btnModel.LP2Model.Model.Gain, eqIndex);
                if (btnModel.HOPassModel.IsEnable)
                    AddEqItemToCanvas(btnModel.Btn, ItemType.HOPass, (double)btnModel.HOPassModel.Model.Fc, (double)btnModel.HOPassModel.Model.Gain, eqIndex);
                if (btnModel.HiCutModel.IsEnable)
                    AddEqItemToCanvas(btnModel.Btn, ItemType.HiCut, (double)btnModel.HiCutModel.Model.Fc, (double)btnModel.HiCutModel.Model.Gain, eqIndex);
                if (btnModel.LoCutModel.IsEnable)
                    AddEqItemToCanvas(btnModel.Btn, ItemType.LoCut, (double)btnModel.LoCutModel.Model.Fc, (double)btnModel.LoCutModel.Model.Gain, eqIndex);

                // eqIndex counts entries in BtnList order and is passed along to
                // AddEqItemToCanvas.
                eqIndex++;
            }
        }

        /// <summary>
        /// Selects the pressed dot's entry and channel, then starts a drag only when the left
        /// button is pressed.
        /// </summary>
        private void Button_MouseDown(object sender, MouseButtonEventArgs e)
        {
            var button = sender as Button;
            // The flag is cleared first, so a press with any other button never leaves a drag
            // running from an earlier press.
            _isMouseDown = false;
            if (button is not null && this.BtnList is not null)
            {
                this.SelectBtn = this.BtnList.FirstOrDefault(p => p.Btn == button);
                // A ChanTools value of "#3" becomes SelectLineIndex 2; a button that is not in
                // BtnList leaves SelectBtn null and the index unchanged.
                if (this.SelectBtn is not null)
                    SelectLineIndex = Convert.ToInt32(this.SelectBtn.ChanTools.Replace("#", "")) - 1;
            }

            if (e.ChangedButton == MouseButton.Left)
            {
                //按下时得到刷新之后的鼠标按下位置点
                var position = e.GetPosition(chartCanvas);
                _mouseDownPosition = position;

                _isMouseDown = true;
                _tempTag = "PEQ";
                // A fresh queue for each press discards any points gathered during the previous
                // drag.
                _tempPointList = new ConcurrentQueue<EQPoint>();
            }
        }

        private void Button_MouseMove(object sender, MouseEventArgs e)
        {
            if (_isMouseDown)
            {
                var position = e.GetPosition(chartCanvas);
                // The offset is measured from the press point, not from the last move: pressing at
                // X 100 and moving to 130 gives x = 30, which is added to the button's current
                // Canvas.Left.
                double x = position.X - _mouseDownPosition.X;
                double y = position.Y - _mouseDownPosition.Y;
                var originButton = sender as Button;
                double left = Canvas.GetLeft(originButton) + x;
                double top = Canvas.GetTop(originButton) + y;

                double frequency = this.GetFrequency(left);
                double gain = this.GetGain(top);

                // 相应模型更改
                var btnItem = this.BtnList.FirstOrDefault(p => p.ChanTools == "#" + (this.SelectLineIndex + 1));

                if (btnItem != null)
                {
                    var model = btnItem.PEQModel.Model;

                    switch (_tempTag)
                    {
                        case "HiCut":
                            break;
                        case "LoCut":
                            break;
                        case "LP1":
                            break;
                        case "HP1":
                            break;
                        case "LP2":
                            break;
                        case "HP2":
                            break;
                        case "HOPass":
                            break;
                        case "PEQ":
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Returns the drag bounds, and every tag yields the same rectangle: X runs from OffsetX to
        /// OffsetX + TableWidth and Y from OffsetY to OffsetY - TableHeight. MinY is numerically
        /// larger than MaxY because screen Y grows downward.
        /// </summary>
        private EQLimitPoint GetPointLimit(string tempTag)
        {
            switch (tempTag)
            {
                case "HiCut":
                    break;
                case "LoCut":
                    break;
                case "LP1":
                    break;
                case "HP1":
                    break;
                case "LP2":
                    break;
                case "HP2":
                    break;
                case "HOPass":
                    break;
                case "PEQ":
                    return new EQLimitPoint() { MinX = OffsetX, MinY = this.OffsetY, MaxX = this.OffsetX + this.TableWidth, MaxY = this.OffsetY - this.TableHeight };
            }
            return new EQLimitPoint() { MinX = OffsetX, MinY = this.OffsetY, MaxX = this.OffsetX + this.TableWidth, MaxY = this.OffsetY - this.TableHeight };
        }

        void _timer_Tick(object sender, EventArgs e)
        {
        }

        private double GetFrequency(double pointX)
        {
            return Math.Pow(10, (Math.Log10(pointX + 1 - MinFrequency) * Math.Log10(this.MaxFrequency + 1 - MinFrequency) / TableWidth));
        }

        private double GetGain(double pointY)
        {
            return pointY * (this.MaxTickGain - this.MinTickGain) / this.TableHeight + this.MinTickGain;
        }

        private void Button_MouseUp(object sender, MouseButtonEventArgs e)
        {
            if (_isMouseDown)
            {
                // Clearing the flag makes later MouseMove events ignore this dot until the next
                // left press.
                _isMouseDown = false;
            }
        }
    }
}
