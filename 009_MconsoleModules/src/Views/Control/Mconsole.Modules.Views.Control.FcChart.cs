/*
 * FcChart is a WPF user control that draws equalizer response curves over a frequency-by-gain grid
 * and places draggable markers for the devices of a selected Peq or the filters of a selected Deq.
 * Its dependency properties carry the selected models, the curve list and the gain and frequency
 * ranges. Changes to SelectPeq, SelectDeq or IsPhaseVisable re-place markers and redraw curves
 * into _drawingVisual, while tick-gain changes redraw the grid into _drawingVisualGridLines.
 * Marker moves arrive as EQPoint items in _tempPointList and are drained by a DispatcherTimer,
 * whose tick writes frequency, gain, Q factor or slope back into the selected model. DrawGridLines
 * sets the layout fields (table edges, cell sizes) that DrawAxes and the timer tick later read.
 */
using DevOperate;
using Mconsole.Controls.Crl;
using Mconsole.Modules.Models.EQ;
using Calvonia.Modules.Views.Control;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;

namespace Mconsole.Modules.Views.Control
{
    /// <summary>
    /// FcChart.xaml 的交互逻辑
    /// </summary>
    public partial class FcChart : UserControl
    {
        public static readonly DependencyProperty ChangeKeyProperty =
            DependencyProperty.Register("ChangeKey", typeof(int?), typeof(FcChart));

        /// <summary>
        /// Written by the timer tick as the moved point's DisplayGain formatted with one decimal
        /// and a "dB" suffix, e.g. "4.56" becomes "4.6dB".
        /// </summary>
        public static readonly DependencyProperty DecibelProperty =
            DependencyProperty.Register("Decibel", typeof(string), typeof(FcChart));

        /// <summary>
        /// X轴刻度数
        /// </summary>
        public static readonly DependencyProperty DecCountProperty =
            DependencyProperty.Register("DecCount", typeof(int), typeof(FcChart), new PropertyMetadata(12));
        /// <summary>
        /// Y轴刻度数
        /// </summary>
        public static readonly DependencyProperty SteptGainProperty =
            DependencyProperty.Register("SteptGain", typeof(int), typeof(FcChart), new PropertyMetadata(12));

        /// <summary>
        /// 最大GAIN
        /// </summary>
        public static readonly DependencyProperty MaxTickGainProperty =
            DependencyProperty.Register("MaxTickGain", typeof(int), typeof(FcChart), new PropertyMetadata(36));

        /// <summary>
        /// 最小GAIN
        /// </summary>
        public static readonly DependencyProperty MinTickGainProperty =
            DependencyProperty.Register("MinTickGain", typeof(int), typeof(FcChart), new PropertyMetadata(-108));

        public static readonly DependencyProperty EQPointBrushListProperty =
            DependencyProperty.Register(nameof(EQPointBrushList), typeof(Brush[]), typeof(FcChart), new PropertyMetadata(null));

        public static readonly DependencyProperty HLpfPointBrushListProperty =
            DependencyProperty.Register(nameof(HLpfPointBrushList), typeof(Brush[]), typeof(FcChart), new PropertyMetadata(null));

        /// <summary>
        /// Its change callback re-places the markers and redraws the curves, so assigning a new Peq
        /// updates the chart immediately.
        /// </summary>
        public static readonly DependencyProperty SelectPeqProperty =
            DependencyProperty.Register(nameof(SelectPeq), typeof(Peq), typeof(FcChart), new PropertyMetadata(null, SelectPeqChanged));

        public static readonly DependencyProperty SelectDeqProperty =
            DependencyProperty.Register(nameof(SelectDeq), typeof(Deq), typeof(FcChart), new PropertyMetadata(null, SelectDeqChanged));

        /// <summary>
        /// DrawLines(int) indexes this list directly, so it must be set and the index in range
        /// before a single curve is drawn.
        /// </summary>
        public static readonly DependencyProperty LineListProperty =
            DependencyProperty.Register(nameof(LineList), typeof(ObservableCollection<EQChartModel>), typeof(FcChart), new PropertyMetadata(null));

        public static readonly DependencyProperty SelectLineProperty =
            DependencyProperty.Register(nameof(SelectLine), typeof(EQChartModel), typeof(FcChart), new PropertyMetadata(null));
        public static readonly DependencyProperty SelectLineIndexProperty =
            DependencyProperty.Register(nameof(SelectLineIndex), typeof(int), typeof(FcChart), new PropertyMetadata(0));
        /// <summary>
        /// Its change callback swaps the marker canvas background and redraws the curves.
        /// </summary>
        public static readonly DependencyProperty IsPhaseVisableProperty =
            DependencyProperty.Register(nameof(IsPhaseVisable), typeof(bool), typeof(FcChart), new PropertyMetadata(false, IsPhaseVisableChanged));
        /// <summary>
        /// 通频的大小框是否显示
        /// </summary>
        public static readonly DependencyProperty IsItemsVisableProperty =
            DependencyProperty.Register(nameof(IsItemsVisable), typeof(bool), typeof(FcChart), new PropertyMetadata(false, IsItemsVisableChanged));

        /// <summary>
        /// Hiding the item boxes resets the selected frequency range to the full MinFrequency to
        /// MaxFrequency span and switches the phase view off. WPF calls the IsPhaseVisable callback
        /// only when the value actually changes, so the redraw there happens only if phase was on.
        /// </summary>
        private static void IsItemsVisableChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is FcChart fcChart)
            {
                bool isVis = (bool)e.NewValue;
                if (isVis == false)
                {
                    fcChart.SelectedMinFrequency = fcChart.MinFrequency;
                    fcChart.SelectedMaxFrequency = fcChart.MaxFrequency;
                    fcChart.IsPhaseVisable = false;
                }
            }
        }

        public static readonly DependencyProperty ALLBypassProperty =
            DependencyProperty.Register(nameof(ALLBypass), typeof(bool), typeof(FcChart), new PropertyMetadata(false));
        /// <summary>
        /// With these defaults, hiding the item boxes resets the selected range to 10 Hz through
        /// 22000 Hz.
        /// </summary>
        public static readonly DependencyProperty MinFrequencyProperty =
            DependencyProperty.Register(nameof(MinFrequency), typeof(double), typeof(FcChart), new PropertyMetadata(10.0));
        public static readonly DependencyProperty MaxFrequencyProperty =
            DependencyProperty.Register(nameof(MaxFrequency), typeof(double), typeof(FcChart), new PropertyMetadata(22000.0));

        /// <summary>
        /// 把曲线按刻度分割的点数
        /// </summary>
        public static readonly DependencyProperty LinePointNumProperty =
            DependencyProperty.Register(nameof(LinePointNum), typeof(uint), typeof(FcChart), new PropertyMetadata((uint)0));

        /// <summary>
        /// 点图标按钮边长
        /// </summary>
        public static readonly DependencyProperty ButtoWidthProperty =
                  DependencyProperty.Register(nameof(ButtoWidth), typeof(double), typeof(FcChart), new PropertyMetadata(25.0));
        /// <summary>
        /// A bubbling routed event, so handlers on any ancestor element can listen for it; the CLR
        /// event below wraps AddHandler and RemoveHandler for it.
        /// </summary>
        public static readonly RoutedEvent EQMouseWheelEvent = EventManager.RegisterRoutedEvent(
            "EQMouseWheelChanged",
            RoutingStrategy.Bubble,
            typeof(RoutedEventHandler),
            typeof(FcChart));

        public event RoutedEventHandler EQMouseWheelChanged
        {
            add { AddHandler(EQMouseWheelEvent, value); }
            remove { RemoveHandler(EQMouseWheelEvent, value); }
        }

        #region 建议选择WIDTH的点击导致图片移动的数值 30 40 48 50 60 86 。。。。

        /// <summary>
        /// 通道按钮宽
        /// </summary>
        public double OffsetX => ButtoWidth / 2.0;


        /// <summary>
        /// 通道按钮高
        /// </summary>
        public double OffsetY => ButtoWidth * (60.0 / 86.0);

        #endregion

        /// <summary>
        /// DrawGridLines compares MaxTickGain against this value to pick the horizontal band kept
        /// in minX and maxX.
        /// </summary>
        public static readonly DependencyProperty MaxGainProperty =
            DependencyProperty.Register(nameof(MaxGain), typeof(int), typeof(FcChart), new PropertyMetadata(15));
        public static readonly DependencyProperty MinGainProperty =
            DependencyProperty.Register(nameof(MinGain), typeof(int), typeof(FcChart), new PropertyMetadata(-15));
        public int MaxGain
        {
            get { return (int)GetValue(MaxGainProperty); }
            set { SetValue(MaxGainProperty, value); }
        }
        public int MinGain
        {
            get { return (int)GetValue(MinGainProperty); }
            set { SetValue(MinGainProperty, value); }
        }

        /// <summary>
        /// A bubbling routed event; OnSelectValueChanged raises it from this control, so parent
        /// elements can handle it without a direct reference.
        /// </summary>
        public static readonly RoutedEvent SelectValueChangedEvent = EventManager.RegisterRoutedEvent(
            "SelectValueChanged",
            RoutingStrategy.Bubble,
            typeof(RoutedEventHandler),
            typeof(FcChart));

        public event RoutedEventHandler SelectValueChanged
        {
            add { AddHandler(SelectValueChangedEvent, value); }
            remove { RemoveHandler(SelectValueChangedEvent, value); }
        }
        /// <summary>
        /// Virtual, so a derived control can add work around the raise; the event arguments carry
        /// no data beyond the routed event and its source.
        /// </summary>
        protected virtual void OnSelectValueChanged()
        {
            RoutedEventArgs newEventArgs = new RoutedEventArgs(SelectValueChangedEvent);
            this.RaiseEvent(newEventArgs);
        }


        public int? ChangeKey
        {
            get { return (int?)GetValue(ChangeKeyProperty); }
            set { SetValue(ChangeKeyProperty, value); }
        }

        /// <summary>
        /// 分贝(dB)
        /// </summary>
        public string Decibel
        {
            get { return (string)GetValue(DecibelProperty); }
            set { SetValue(DecibelProperty, value); }
        }

        /// <summary>
        /// X轴刻度数
        /// </summary>
        public int DecCount
        {
            // DrawGridLines divides the drawable width by this count; with the default 12 and a
            // drawable width of 600 pixels each column starts at 50 pixels.
            get { return (int)GetValue(DecCountProperty); }
            set { SetValue(DecCountProperty, value); }
        }

        /// <summary>
        /// Y轴刻度数
        /// </summary>
        public int SteptGain
        {
            // Also the number of grid rows, so the horizontal grid loop draws this many rows plus
            // one line, e.g. 13 lines for the default 12.
            get { return (int)GetValue(SteptGainProperty); }
            set { SetValue(SteptGainProperty, value); }
        }

        /// <summary>
        /// 最大gain
        /// </summary>
        public int MaxTickGain
        {
            // Top label of the vertical axis; a change to this property or to MinTickGain redraws
            // the grid through OnPropertyChanged.
            get { return (int)GetValue(MaxTickGainProperty); }
            set { SetValue(MaxTickGainProperty, value); }
        }

        /// <summary>
        /// 最小gain
        /// </summary>
        public int MinTickGain
        {
            get { return (int)GetValue(MinTickGainProperty); }
            set { SetValue(MinTickGainProperty, value); }
        }
        /// <summary>
        /// EQ点图标边长
        /// </summary>
        [System.ComponentModel.TypeConverterAttribute(typeof(LengthConverter))]
        [System.Windows.Localizability(System.Windows.LocalizationCategory.None, Readability = System.Windows.Readability.Unreadable)]
        public double ButtoWidth
        {
            get { return (double)GetValue(ButtoWidthProperty); }
            set { SetValue(ButtoWidthProperty, value); }
        }

        public Brush[] EQPointBrushList
        {
            get { return (Brush[])GetValue(EQPointBrushListProperty); }
            set { SetValue(EQPointBrushListProperty, value); }
        }
        public Brush[] HLpfPointBrushList
        {
            get { return (Brush[])GetValue(HLpfPointBrushListProperty); }
            set { SetValue(HLpfPointBrushListProperty, value); }
        }
        public Peq SelectPeq
        {
            get { return (Peq)GetValue(SelectPeqProperty); }
            set { SetValue(SelectPeqProperty, value); }
        }

        public Deq SelectDeq
        {
            get { return (Deq)GetValue(SelectDeqProperty); }
            set { SetValue(SelectDeqProperty, value); }
        }
        public ObservableCollection<EQChartModel> LineList
        {
            get { return (ObservableCollection<EQChartModel>)GetValue(LineListProperty); }
            set { SetValue(LineListProperty, value); }
        }

        public EQChartModel SelectLine
        {
            get { return (EQChartModel)GetValue(SelectLineProperty); }
            set
            {
                SetValue(SelectLineProperty, value);
            }
        }
        public bool IsPhaseVisable
        {
            get { return (bool)GetValue(IsPhaseVisableProperty); }
            set { SetValue(IsPhaseVisableProperty, value); }
        }
        /// <summary>
        /// 通频的大小框是否显示
        /// </summary>
        public bool IsItemsVisable
        {
            get { return (bool)GetValue(IsItemsVisableProperty); }
            set { SetValue(IsItemsVisableProperty, value); }
        }

        /// <summary>
        /// LINE列表选中的index
        /// </summary>
        public int SelectLineIndex
        {
            get { return (int)GetValue(SelectLineIndexProperty); }
            set { SetValue(SelectLineIndexProperty, value); }
        }
        /// <summary>
        /// ALLBypass
        /// </summary>
        public bool ALLBypass
        {
            get { return (bool)GetValue(ALLBypassProperty); }
            set { SetValue(ALLBypassProperty, value); }
        }

        /// <summary>
        /// 最小频率值
        /// </summary>
        public double MinFrequency
        {
            get { return (double)GetValue(MinFrequencyProperty); }
            set { SetValue(MinFrequencyProperty, value); }
        }
        /// <summary>
        /// 最大频率值
        /// </summary>
        public double MaxFrequency
        {
            get { return (double)GetValue(MaxFrequencyProperty); }
            set { SetValue(MaxFrequencyProperty, value); }
        }

        /// <summary>
        /// 把曲线按刻度分割的点数
        /// </summary>
        public uint LinePointNum
        {
            get { return (uint)GetValue(LinePointNumProperty); }
            set { SetValue(LinePointNumProperty, value); }
        }

        /// <summary>
        /// Defaults to the string "NONE" rather than null.
        /// </summary>
        public static readonly DependencyProperty SelectButtonTagProperty =
            DependencyProperty.Register(nameof(SelectButtonTag),
                typeof(string), typeof(FcChart), new PropertyMetadata("NONE"));

        public string SelectButtonTag
        {
            get { return (string)GetValue(SelectButtonTagProperty); }
            set { SetValue(SelectButtonTagProperty, value); }
        }


        /// <summary>
        /// The placement loops read entry i + 1 for device or filter i, so this list needs one more
        /// entry than the device or filter count; entry 0 is not read by them.
        /// </summary>
        List<Button> listEQButton = new List<Button>();
        List<Button> listHlpfButton = new List<Button>();
        public FcChart()
        {
            // Both visuals exist before InitializeComponent, so any redraw triggered while the
            // XAML loads has a visual to render into.
            _drawingVisual = new DrawingVisual();
            _drawingVisualGridLines = new DrawingVisual();
            InitializeComponent();
            // The timer is only created and wired here; each tick handles one queued point and the
            // tick itself stops the timer once the queue is empty.
            _timer = new DispatcherTimer();
            _timer.Interval = TimeSpan.FromMilliseconds(3);
            _timer.Tick += _timer_Tick;
        }
        #region PropertyChanged
        /// <summary>
        /// Markers are re-placed before the curves are redrawn; the Deq callback below follows the
        /// same order.
        /// </summary>
        private static void SelectPeqChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is FcChart fcChart)
            {
                fcChart.RefreshEqItemPoint();
                fcChart.DrawLines();
            }
        }
        private static void SelectDeqChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is FcChart fcChart)
            {
                fcChart.RefreshEqItemPoint();
                fcChart.DrawLines();
            }
        }
        private static void IsPhaseVisableChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is FcChart fcChart)
            {
                bool value = (bool)e.NewValue;
                // Phase view on gives the marker canvas the Brush_BG_EQ_HoFilter2 application
                // resource as background; off makes it transparent.
                fcChart.cav_ctlPoint.Background = value == true ? (Brush)Application.Current.Resources["Brush_BG_EQ_HoFilter2"] : Brushes.Transparent;
                fcChart.DrawLines();
            }
        }
        /// <summary>
        /// Only the two tick-gain properties redraw the grid here; changes to DecCount or SteptGain
        /// wait for the next grid redraw from elsewhere.
        /// </summary>
        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);
            if (e.Property == MaxTickGainProperty || e.Property == MinTickGainProperty)
            {
                DrawGridLinesChart();
            }
        }
        /// <summary>
        /// On resize the curves are redrawn first, then UpdateLayout makes the canvas settle so
        /// TranslatePoint below uses the new sizes.
        /// </summary>
        private void gd_main_SizeChanged(object sender, System.Windows.SizeChangedEventArgs e)
        {
            DrawLines();
            cav_ctlPoint.UpdateLayout();
            foreach (FrameworkElement m in cav_ctlPoint.Children.OfType<FrameworkElement>())
            {
                // The repositioning pass runs for every child of the marker canvas whose Tag is a
                // non-blank string.
                if (!string.IsNullOrWhiteSpace(m.Tag as string))
                {
                    string selectID = m.Tag.ToString();

                    if (SelectPeq != null)
                    {
                        for (int i = 0; i < SelectPeq.Devices.Length; i++)
                        {
                            // Limit points are looked up by the key "PEQ_" plus a one-based index,
                            // so device 0 uses "PEQ_1".
                            EQLimitPoint point = GetPointLimit("PEQ_" + (i + 1).ToString());

                            // Let's grab the topleft position of the super-parent canvas
                            var pos = (ucchartGridLine.TranslatePoint(
                                new System.Windows.Point(point.ActivePoint.X, point.ActivePoint.Y), cav_ctlPoint));
                            // The button's top-left corner is placed 10 pixels left of and above
                            // the translated point.
                            Canvas.SetLeft(listEQButton[i + 1], pos.X - 10);
                            Canvas.SetTop(listEQButton[i + 1], pos.Y - 10);
                        }
                    }
                    if (SelectDeq != null)
                    {
                        for (int i = 0; i < SelectDeq.Filters.Length; i++)
                        {
                            // Filters use "GEQ_" keys with the same one-based numbering as the PEQ
                            // keys.
                            EQLimitPoint point = GetPointLimit("GEQ_" + (i + 1).ToString());

                            // Let's grab the topleft position of the super-parent canvas
                            var pos = (ucchartGridLine.TranslatePoint(
                                new System.Windows.Point(point.ActivePoint.X, point.ActivePoint.Y), cav_ctlPoint));
                            Canvas.SetLeft(listEQButton[i + 1], pos.X - 10);
                            Canvas.SetTop(listEQButton[i + 1], pos.Y - 10);
                        }
                    }

                }
            }
        }
        #endregion
        /// <summary>
        /// 执行绘制
        /// </summary>
        private void DrawGridLinesChart()
        {

            // RenderOpen discards the visual's previous content; the grid lines go in first and
            // the axes on top, and disposing the context commits the drawing.
            using (DrawingContext drawingContext = _drawingVisualGridLines.RenderOpen())
            {
                this.DrawGridLines(drawingContext);
                this.DrawAxes(drawingContext);
            }

        }
        /// <summary>
        /// Cell sizes come from the control size minus margins; the chart size is the cells times
        /// their counts, with 1 added when that product is not even. Example: width 700, margins 60
        /// and 40, DecCount 12 gives cells of 50 and TableWidth 600, which stays 600.
        /// </summary>
        private void DrawGridLines(DrawingContext drawingContext)
        {
            //每行每列格子的长度（固定格子，邻边相等）
            itemWidth = (this.ActualWidth - MarginLeft - MarginRight) / (DecCount);
            itemHeight = (this.ActualHeight - MarginTop - MarginBottom) / (SteptGain);
            //图表区域的长宽理论值（格子用整数，取2的倍数）
            TableWidth = (itemWidth * DecCount) % 2 == 0 ?
                (itemWidth * DecCount) :
                (itemWidth * DecCount + 1);
            TableHeight = (itemHeight * SteptGain) % 2 == 0 ?
                (itemHeight * SteptGain) :
                (itemHeight * SteptGain + 1);
            //取2的倍数后，图表区域的边界处于画板区域中的四个顶点
            this._tableTop = (float)((ActualHeight - 0) / (TableHeight - 0) * MarginTop + 0);
            this._tableLeft = (float)((ActualWidth - 0) / (TableWidth - 0) * MarginLeft + 0);
            this._tableBottom = (float)(ActualHeight - TableHeight) + _tableTop;
            this._tableRight = (float)(ActualWidth - TableWidth) + _tableLeft;
            //图像左右偏移问题
            itemWidth = (_tableRight - _tableLeft) / DecCount * 1.0;
            itemHeight = (_tableBottom - _tableTop) / SteptGain * 1.0;
            //如果是边界的格子需要重新计算格子长度
            if (MinTickGain == LowestGain)
            {
                maxY = _tableBottom;
                minY = _tableBottom - itemHeight;
            }
            else if (MinTickGain == LowestGain - SteptGain)
            {
                maxY = _tableBottom - itemHeight;
                minY = _tableBottom - itemHeight * 2;
            }
            else
            {
                maxY = _tableBottom - itemHeight * (MinTickGain - LowestGain - 1 / 2.0);
                minY = _tableBottom - itemHeight * (MinTickGain - LowestGain + 1 / 2.0);
            }
            // Same choice for the horizontal band: the last column when MaxTickGain equals
            // MaxGain, the second-last when it equals MaxGain plus SteptGain, otherwise a
            // half-cell band around MaxTickGain minus LowestGain cells.
            if (MaxTickGain == MaxGain)
            {
                maxX = _tableLeft + itemWidth * (DecCount);
                minX = _tableLeft + itemWidth * (DecCount - 1);
            }
            else if (MaxTickGain == MaxGain + SteptGain)
            {
                maxX = _tableLeft + itemWidth * (DecCount - 1);
                minX = _tableLeft + itemWidth * (DecCount - 2);
            }
            else
            {
                maxX = _tableLeft + itemWidth * (MaxTickGain - LowestGain + 1 / 2.0);
                minX = _tableLeft + itemWidth * (MaxTickGain - LowestGain - 1 / 2.0);
            }
            //删除名为Parent的画布
            foreach (FrameworkElement m in cav_chartGridLine.Children.OfType<FrameworkElement>())
            {
                if (m is Canvas)
                {
                    if ((m as Canvas).Name != null && (m as Canvas).Name == "Parent")
                    {
                        cav_chartGridLine.Children.Remove(m);
                        break;
                    }
                }
            }
            //绘制水平方向的网格线并添加y轴坐标
            for (int i = 0; i <= new int[] { SteptGain }.Max(); i++)
            {
                //元素和数额坐标
                Point start = new Point(_tableLeft, _tableTop + i * itemHeight);
                Point end = new Point(_tableLeft + TableWidth, _tableTop + i * itemHeight);
                //设置画刷和笔
                DrawingBrush brush = configPowerPoint[0] as DrawingBrush;
                GeometryDrawing brushDraw = brush.Drawing as GeometryDrawing;
                Brush brushLine = (brushDraw.Pen != null) ? brushDraw.Pen.Brush : null;
                double lineWidth = brushDraw.Pen.Thickness;
                Pen pen = new Pen(brushLine, lineWidth);
                //绘制水平直线
                drawingContext.DrawLine(pen, start, end);
                //绘制每行y轴数额线
                string str = configPowerPoint[4] as string;
                Color color = (Color)ColorConverter.ConvertFromString(str);
                SolidColorBrush backColor = new SolidColorBrush(color);
                // Labels count down from MaxTickGain by _tickStept per line; with 36 and 12 they
                // read 36, 24, 12, 0 and so on, drawn 50 pixels left of the table and 5 pixels up.
                drawingContext.DrawText(new FormattedText(
                    (MaxTickGain - i * _tickStept).ToString(),
                    System.Globalization.CultureInfo.CurrentCulture,
                    FlowDirection.LeftToRight,
                new Typeface(new FontFamily("Segoe UI"), FontStyles.Normal, FontWeights.Normal,
                        new FontStretch()), 10, backColor),
                    new Point(_tableLeft - 50, _tableTop + i * itemHeight - 5));
            }
        }
        /// <summary>
        /// Draws a 3-pixel white vertical line at the horizontal middle of the table and a
        /// horizontal line at (SteptGain minus LowestGain) thirds of a cell below the top edge.
        /// </summary>
        private void DrawAxes(DrawingContext drawingContext)
        {
            //设置画笔
            Pen pen1 = new Pen();
            pen1.Brush = Brushes.White;
            pen1.Thickness = 3;
            //绘制横纵两条坐标轴
            drawingContext.DrawLine(pen1, new Point((float)(_tableLeft + itemWidth * (DecCount - 0) / 2), _tableTop), new Point((float)(_tableLeft + itemWidth * (DecCount - 0) / 2), _tableTop + TableHeight));
            drawingContext.DrawLine(pen1, new Point(_tableLeft, (float)(_tableTop + itemHeight * (SteptGain - LowestGain) / 3)), new Point(_tableLeft + TableWidth, (float)(_tableTop + itemHeight * (SteptGain - LowestGain) / 3)));
        }
        /// <summary>
        /// GDI+ variant: the point positions come from GetPointScreen(i) for each index, so only
        /// the length of mags matters. DrawBeziers needs 1 + 3n points, such as 4, 7 or 10.
        /// </summary>
        private void DrawLine(System.Drawing.Graphics graphics, double[] mags, Brush lineBrush)
        {
            if (mags == null || mags.Length <= 0)
            {
                return;
            }
            System.Drawing.PointF[] points = new System.Drawing.PointF[mags.Length];
            for (int i = 0; i < mags.Length; i++)
            {
                points[i].X = (float)GetPointScreen(i).X;
                points[i].Y = (float)GetPointScreen(i).Y;
            }
            graphics.DrawBeziers(new System.Drawing.Pen(new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(100, 0, 100, 255)), 2), points);
        }
        /// <summary>
        /// 执行绘制
        /// </summary>
        private void DrawLines()
        {
            using (DrawingContext drawingContext = _drawingVisual.RenderOpen())
            {
                this.OnRenders(drawingContext);
            }
            InvalidateVisual();
        }
        /// <summary>
        /// 执行绘制
        /// </summary>
        private void DrawLines(int lineIndex)
        {
            List<double[]> mags = new List<double[]>();
            // With an empty list the index is still remembered but nothing is redrawn, so the
            // previous drawing stays.
            if (LineList.Count == 0)
            {
                _historyPhaseIndex = lineIndex;
                return;
            }
            if (lineIndex == -1)
            {
                lineIndex = _historyPhaseIndex;
            }
            else
            {
                _historyPhaseIndex = lineIndex;
            }

            var line = LineList[lineIndex];
            // Fixed order: 0 is the PEQ gains, 1 the HgHpf magnitudes, 2 the low-pass magnitudes;
            // the drawing calls below rely on these positions.
            mags.Add(line.PeqGains);
            mags.Add(line.HgHpfMag);
            mags.Add(line.LowpassMag);
            Brush brush;
            // Color may be null (blue is used), a Brush (used as is) or a boxed Color; any other
            // type fails the cast to Color.
            if (line.Color == null)
                brush = Brushes.Blue;
            else
            {
                if (line.Color is Brush)
                    brush = (Brush)line.Color;
                else
                    brush = new SolidColorBrush((Color)line.Color);
            }

            using (DrawingContext drawingContext = _drawingVisual.RenderOpen())
            {
                // With bypass on, a zero array of the same length is drawn, so the model's own
                // PeqGains are kept for when bypass is turned off.
                if (line.IsBypass)
                {
                    double[] flatGains = new double[line.PeqGains.Length];

                    // The line's own brush is used only in bypass; otherwise the three curves get
                    // the fixed colours below.
                    this.DrawLine(drawingContext, flatGains, brush);
                }
                else
                {
                    Brush br;
                    br = new SolidColorBrush(Color.FromRgb(0, 255, 255));
                    this.DrawLine(drawingContext, mags[0], br);
                    br = new SolidColorBrush(Color.FromRgb(238, 131, 92));//橙色 EE835C
                    this.DrawLine(drawingContext, mags[1], br);
                    br = new SolidColorBrush(Color.FromRgb(238, 92, 215));
                    this.DrawLine(drawingContext, mags[2], br);
                }


                // The phase curves are requested while the curve context is still open, before it
                // is committed.
                if (IsPhaseVisable)
                {
                    DrawPhaseLines(lineIndex);
                }
            }
            this.InvalidateVisual();
        }

        /// <summary>
        /// Draws one curve into an open context: straight segments, then a cached point list, then
        /// two translucent fills unless fillVisiable is false. A null lineBrush gives a blue
        /// 2-pixel pen.
        /// </summary>
        private void DrawLine(DrawingContext drawingContext, double[] mags, Brush lineBrush, bool fillVisiable = true)
        {

            if (mags == null || mags.Length <= 0)
            {
                return;
            }
            Pen pen;

            if (lineBrush == null)
            {
                pen = new System.Windows.Media.Pen(Brushes.Blue, 2.0);
            }
            else
            {
                pen = new System.Windows.Media.Pen(lineBrush, 2.0);
            }
            // The transparent rectangle spans the whole control, so the drawing's bounds cover the
            // control even where the curve does not reach.
            drawingContext.DrawRectangle(new SolidColorBrush(Colors.Transparent), null, new Rect(0, 0, ActualWidth, ActualHeight));
            // Consecutive screen points are joined, so n values give n - 1 segments.
            for (int j = 0; j < mags.Length - 1; j++)
            {
                drawingContext.DrawLine(pen, GetPointScreen(j), this.GetPointScreen(j + 1));
            }

            // Points is replaced on every call and holds each screen point shifted by OffsetX and
            // OffsetY; with ButtoWidth 25 that is 12.5 pixels left and about 17.44 up. After
            // DrawLines(int) it reflects the last curve drawn.
            Points = new PointCollection();
            for (int j = 0; j < mags.Length; j++)
            {
                System.Windows.Point point = GetPointScreen(j);
                Points.Add(new System.Windows.Point(point.X - OffsetX, point.Y - OffsetY));
            }

            if (!fillVisiable)
            {
                return;
            }
            PointCollection points = new PointCollection();//点集合
            //生成形成四边形的图形颜色-百分比的二维数组
            for (int index = 0; index < 2; index++)
            {
                if (index == 0)
                {
                    points.Add(new System.Windows.Point(GetPointScreen(0).X, GetPointScreen(0).Y + 8));
                }
                for (int j = 0; j < mags.Length; j++)
                {
                    points.Add(GetPointScreen(j));
                }
                if (index == 0)
                {
                    points.Add(new System.Windows.Point(GetPointScreen(mags.Length - 1).X, GetPointScreen(mags.Length - 1).Y + 8));
                }
                //判断是否为第一个图像，然后区分颜色
                if (index == 0)
                {
                    points.Add(new System.Windows.Point(GetPointScreen(mags.Length - 1).X, ActualHeight));
                    points.Add(new System.Windows.Point(GetPointScreen(0).X, ActualHeight));
                    drawingContext.DrawGeometry(SetBrushOpacity(lineBrush, 40), null,
                        new PathGeometry(new[] { new PathFigure(points[0], points.Skip(1).Select(p => (PathSegment)new LineSegment(p, true)), true) }));
                }
                else
                {
                    drawingContext.DrawGeometry(SetBrushOpacity(lineBrush, 30), null,
                        new PathGeometry(new[] { new PathFigure(points[0], points.Skip(1).Select(p => (PathSegment)new LineSegment(p, true)), true) }));
                }
                // Clearing is needed because pass 1 reuses the collection and must start with only
                // its own points.
                points.Clear();//记得清空
            }
        }

        public PointCollection Points { get; set; }
        private Point _mouseDownPosition;
        private Point _mouseDownControlPosition;
        private double _tempX;
        private double _tempY;
        private DrawingVisual _drawingVisual;
        private DrawingVisual _drawingVisualGridLines;
        private DispatcherTimer _timer;
        private string _tempTag;
        /// <summary>
        /// Pending marker moves; the timer tick dequeues them one per tick, and the concurrent
        /// queue lets moves be enqueued while the tick runs.
        /// </summary>
        private ConcurrentQueue<EQPoint> _tempPointList = new ConcurrentQueue<EQPoint>();
        private bool _isMouseDown;
        private WriteableBitmap wBitmap;
        /// <summary>
        /// 当前选择的频段
        /// </summary>
        private int _historyPhaseIndex = 0;

        /// <summary>
        /// Applies one queued marker move per tick: reads the marker's canvas position, moves its
        /// label, updates the limit point and writes frequency, gain and Q or slope into the
        /// selected model.
        /// </summary>
        private void _timer_Tick(object sender, EventArgs e)
        {
            double x, y;
            // An empty queue stops the timer, so enqueuing a move must also restart it for the
            // move to be applied.
            if (_tempPointList.TryDequeue(out EQPoint eQPoint) == false)
            {
                _timer.Stop();
            }
            else
            {
                // Takes the first child whose Tag equals the point's tag, TextBlocks included, so
                // Children order decides which element is read; First throws when none matches.
                x = Canvas.GetLeft(cav_ctlPoint.Children.OfType<FrameworkElement>().Where(o => o.Tag is string v && v.Equals(eQPoint.Tag)).First());
                y = Canvas.GetTop(cav_ctlPoint.Children.OfType<FrameworkElement>().Where(o => o.Tag is string v && v.Equals(eQPoint.Tag)).First());
                // With ALLBypass set, y is replaced by the position mapped from its gain, through
                // GetGain and then GetPointY.
                if (ALLBypass)
                {
                    // Only the vertical position goes through the gain round trip; x stays as read
                    // from the canvas.
                    y = GetPointY(GetGain(y));
                }


                // The label is the TextBlock sharing the marker's tag; First throws when there is
                // none.
                TextBlock text = cav_ctlPoint.Children.OfType<TextBlock>().Where(o => o.Tag is string v && v.Equals(eQPoint.Tag)).First();
                // The pattern match skips the whole update when no limit point exists for the tag.
                if (GetPointLimit(eQPoint.Tag) is EQLimitPoint point)
                {
                    // The label sits 15 pixels right of the marker, except when x + 25 exceeds the
                    // grid control's width by exactly 5.5 after formatting, where it moves 40
                    // pixels left. Example: grid width 500 and x 480.5 give 5.5.
                    var xx = (x + 25) - ucchartGridLine.ActualWidth;
                    Decibel = Convert.ToDouble(point.ActivePoint.DisplayGain.ToString()).ToString("0.0dB");
                    if (xx.ToString("0.0") != "5.5")
                    {
                        Canvas.SetLeft(text, x + 15);
                        Canvas.SetTop(text, y + 60);
                    }
                    else
                    {
                        Canvas.SetLeft(text, x - 40);
                        Canvas.SetTop(text, y + 60);
                    }


                    // The previous point's gain becomes the first argument of GetPowerPercent when
                    // the PEQ Q factor is computed below.
                    double preGain = point.PreviousPoint.Gain;

                    // Absolute points carry their own X/Y. Gain and frequency are derived from the
                    // current marker position.
                    // The device index is the first number in the tag minus one, so "PEQ_3" writes
                    // Devices[2].
                    if (eQPoint.IsAbsoluteValue)
                    {
                        point.ActivePoint.X = eQPoint.X;
                        point.ActivePoint.Y = eQPoint.Y;
                        // y is divided by -15 before the conversion, so y = 30 passes -2; the
                        // stored Gain string is the result times MaxTickGain times 10.
                        point.ActivePoint.Gain = ((FcChart__.GetFrom10Square(y / (-15), 0.05) * MaxTickGain) * 10.00).ToString();

                        point.ActivePoint.DisplayGain = GetPointY((FcChart__.GetFrom10Square(y / (-15), 0.05) * MaxTickGain)).ToString();
                        point.ActivePoint.Frequency = GetFrequency(x).ToString("0.0");

                        if (eQPoint.Tag.Contains("PEQ"))
                        {
                            // The device index comes from the first digit run in the tag, so
                            // "PEQ_12" writes Devices[11]; SelectPeq must be set when PEQ tags are
                            // queued.
                            SelectPeq.Devices[ConvertHelper.ToInt32(Regex.Match(eQPoint.Tag, "\\d+").Value) - 1]
                                .Main_Frequency = ConvertHelper.ToUInt16(GetFrequency(x));

                            SelectPeq.Devices[ConvertHelper.ToInt32(Regex.Match(eQPoint.Tag, "\\d+").Value) - 1]
                                 .Main_Gain = FcChart__.GetFrom10Square(y / (-15), 0.05) * MaxTickGain;
                        }
                    }
                    else
                    {
                        // Relative moves take the marker's canvas position as the point itself,
                        // with gain from GetGain(y) and frequency from GetFrequency(x).
                        point.ActivePoint.X = x;
                        point.ActivePoint.Y = y;
                        point.ActivePoint.Gain = GetGain(y).ToString();
                        point.ActivePoint.Frequency = GetFrequency(x).ToString("0.0");
                        if (eQPoint.Tag.Contains("PEQ"))
                        {
                            SelectPeq.Devices[ConvertHelper.ToInt32(Regex.Match(eQPoint.Tag, "\\d+").Value) - 1]
                                .Main_Frequency = ConvertHelper.ToUInt16(GetFrequency(x));
                            SelectPeq.Devices[ConvertHelper.ToInt32(Regex.Match(eQPoint.Tag, "\\d+").Value) - 1]
                                 .Main_Gain = GetGain(y);
                        }
                    }
                    // nowP offsets the marker's top-left corner by OffsetX and OffsetY, the same
                    // offsets DrawLine subtracts when it fills Points.
                    Point nowP = new Point(x + OffsetX, y + OffsetY);
                    if (eQPoint.Tag.Contains("PEQ"))
                    {
                        // For PEQ the control point stores frequency and gain values, not pixels.
                        // The Q factor is formatted to six decimals and parsed back, which rounds
                        // it to six places.
                        point.ControlPoint.X = GetFrequency(x);
                        point.ControlPoint.Y = GetGain(y);
                        SelectPeq.Devices[ConvertHelper.ToInt32(Regex.Match(eQPoint.Tag, "\\d+").Value) - 1]
                           .Q_Factor = ConvertHelper.ToDouble(GetPowerPercent(
                            preGain,
                             Convert.ToDouble(point.ActivePoint.Gain),
                             nowP.X, nowP.Y)
                                .ToString("0.000000"));
                    }
                    else
                    {
                        // Any tag without "PEQ" goes to this branch and writes into SelectDeq, so
                        // a Deq must be selected; its frequency is read one button width left of
                        // the marker.
                        point.ControlPoint.X = GetFrequency(x - ButtoWidth);
                        point.ControlPoint.Y = GetGain(y);
                        // Slope is the horizontal distance from the previous point, with two cells
                        // counted as 24, then negated. Example: a distance equal
                        // to one itemWidth gives Round(12) and therefore -12.
                        SelectDeq.Filters[ConvertHelper.ToInt32(Regex.Match(eQPoint.Tag, "\\d+").Value) - 1].Slope
                            = ConvertHelper.ToInt32((-(Math.Round(
                                    (nowP.X - new Point(point.PreviousPoint.X, point.PreviousPoint.Y).X) /
                                    (itemWidth * 2) * 24))).ToString());
                    }
                }
            }
        }

        /// <summary>
        /// Set by DrawGridLines; the timer tick uses itemWidth to turn marker distance into filter
        /// slope.
        /// </summary>
        private double itemWidth;
        private double itemHeight;
        private double TableWidth;
        private double TableHeight;


        #region 最大，最小频率值 GetFrequency(double pointX)
        private float[] _pStepList;
        /// <summary>
        /// minX, maxX, minY and maxY hold the band edges that DrawGridLines picks from the
        /// tick-gain settings.
        /// </summary>
        private double minX;

        private double maxX;

        private double minY;
        private double maxY;
        /// <summary>
        /// Spacing between gain labels on the vertical axis.
        /// </summary>
        private int _tickStept;

        /// <summary>
        /// Table edges in control pixels, stored as float and widened back to double wherever they
        /// are combined with cell sizes.
        /// </summary>
        private float _tableLeft;

        private float _tableRight;

        private float _tableTop;

        private float _tableBottom;

        private double maxFc;
        /// <summary>
        /// Delegates entirely to TickGainConvert.
        /// </summary>
        private void RefreshRangeXY()
        {
            this.TickGainConvert();
        }
        /// <summary>
        /// Places one marker per PEQ device and then per DEQ filter, each at an x computed from the
        /// model's frequency and a y from its limit point. Device or filter i uses button i + 1,
        /// and the first one gets the First item type.
        /// </summary>
        private void AddEqItem()
        {
            if (SelectPeq != null)
            {
                for (int i = 0; i < SelectPeq.Devices.Length; i++)
                {
#pragma warning disable Df0010 // Flag empty generic catch block
                    // Any exception for one device is swallowed and the loop goes on, so a failing
                    // device leaves its marker unplaced while the rest are placed.
                    try
                    {
                        EQLimitPoint point = GetPointLimit("PEQ_" + (i + 1).ToString());

                        double x = GetPointX(SelectPeq.Devices[i].Main_Frequency);
                        double y = GetPointY(point);

                        // PEQ markers take the active point's Gain as their value, while the DEQ
                        // loop below passes DisplayGain.
                        AddEqItemToCanvas(listEQButton[i + 1],
                            i == 0 ? ItemType.FirstPEQ : ItemType.PEQ, ConvertHelper.ToDouble(point.ActivePoint.Frequency), ConvertHelper.ToDouble(point.ActivePoint.Gain), i + 1);
                        RefreshEqItemPoint(listEQButton[i + 1], 5, ConvertHelper.ToUInt32(point.ActivePoint.Frequency), ConvertHelper.ToDouble(point.ActivePoint.DisplayGain), x, y);
                    }
                    catch (Exception ex)
                    {
                    }
#pragma warning restore Df0010 // Flag empty generic catch block
                }
            }

            if (SelectDeq != null)
            {
                for (int i = 0; i < SelectDeq.Filters.Length; i++)
                {
#pragma warning disable Df0010 // Flag empty generic catch block
                    // As in the PEQ loop, a failure for one filter is swallowed and the remaining
                    // filters are still placed.
                    try
                    {
                        EQLimitPoint point = GetPointLimit("GEQ_" + (i + 1).ToString());

                        double x = GetPointX(SelectDeq.Filters[i].Frequency);
                        double y = GetPointY(point);

                        AddEqItemToCanvas(listEQButton[i + 1],
                            i == 0 ? ItemType.FirstGEQ : ItemType.GEQ, ConvertHelper.ToDouble(point.ActivePoint.Frequency), ConvertHelper.ToDouble(point.ActivePoint.DisplayGain), i + 1);
                        RefreshEqItemPoint(listEQButton[i + 1], 5, ConvertHelper.ToUInt32(point.ActivePoint.Frequency), ConvertHelper.ToDouble(point.ActivePoint.DisplayGain), x, y);
                    }
                    catch (Exception ex)
                    {

                    }
#pragma warning restore Df0010 // Flag empty generic catch block
                }
            }
        }
        #endregion

        public static readonly DependencyProperty EQCommandProperty =
            DependencyProperty.Register(nameof(EQCommand), typeof(ICommand), typeof(FcChart));

        public System.Windows.Input.ICommand EQCommand
        {
            get { return (ICommand)GetValue(EQCommandProperty); }
            set { SetValue(EQCommandProperty, value); }
        }
        /// <summary>
        /// Only runs when the sender is a FrameworkElement; it removes EQCopy2 from gd_main if
        /// present and collapses PredictTreble.
        /// </summary>
        private void Button_LostFocus(object sender, System.Windows.RoutedEventArgs e)
        {
            FrameworkElement c = (null != sender) ? sender as FrameworkElement : null;
            if (c != null)
            {
                // The Contains check limits the removal to an EQCopy2 that is still a child of
                // gd_main.
                if (null != gd_main && gd_main.Children.Contains(EQCopy2))
                {
                    gd_main.Children.Remove(EQCopy2);
                }
                PredictTreble.Visibility = Visibility.Collapsed;
            }
        }
    }
}
