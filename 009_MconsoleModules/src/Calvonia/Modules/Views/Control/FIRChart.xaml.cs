/*
 * Draws FIR channel responses onto a WPF canvas and computes frequency responses from impulse
 * data. Setting FIRData makes FIRChart draw each model that has points. For each one it caches the
 * X values and the tick spacing, removes that channel's old elements, and adds a gray vertical
 * line per point. Unless IsShowLine is set, it also adds a colored curve. Each of these is wrapped
 * in a DrawingVisualElement tagged by role and named by channel. DrawGridLines sets the margins
 * and TableWidth that OffsetX, OffsetY and the line drawing all read; until it runs, the margins
 * are zero and TableWidth is 1100. GraphDSP is a separate static helper that zero-pads an impulse
 * response, runs a radix-2 FFT and writes per-bin gain, phase and frequency.
 */
using Mconsole.Modules.Models.FIR;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using static System.Math;

namespace Calvonia.Modules.Views.Control
{
    /// <summary>
    /// Plain point record read as the element type of FIRChartModel.PointList: the chart uses X
    /// both as the source of the X-axis tick labels (with a K suffix) and as a position counted in
    /// cells, and Y as a height.
    /// </summary>
    public class EQPoint
    {
        double x;

        double y;

        string key;

        public double X
        {
            get
            {
                return x;
            }

            set
            {
                x = value;
            }
        }

        public double Y
        {
            get
            {
                return y;
            }

            set
            {
                y = value;
            }
        }

        public string Key
        {
            get
            {
                return key;
            }

            set
            {
                key = value;
            }
        }
    }

    /// <summary>
    /// Plain holder of minimum and maximum X and Y bounds; the setters store values as given and do
    /// not check that a minimum lies below its maximum.
    /// </summary>
    public class EQLimitPoint
    {
        double minx;
        double maxx;
        double miny;
        double maxy;

        public double MinX
        {
            get
            {
                return minx;
            }
            set
            {
                minx = value;
            }
        }

        public double MaxX
        {
            get
            {
                return maxx;
            }
            set
            {
                maxx = value;
            }
        }
        public double MinY
        {
            get
            {
                return miny;
            }
            set
            {
                miny = value;
            }
        }

        public double MaxY
        {
            get
            {
                return maxy;
            }
            set
            {
                maxy = value;
            }
        }
    }

    /// <summary>
    /// FIRChart.xaml 的交互逻辑
    /// </summary>
    public partial class FIRChart : UserControl
    {
        /// <summary>
        /// Assigning this property is what starts drawing (see OnPropertyChanged); it has no
        /// default, so it is null until set.
        /// </summary>
        public static readonly DependencyProperty FIRDataProperty = DependencyProperty.Register("FIRData", typeof(ObservableCollection<FIRChartModel>), typeof(FIRChart));
        public static readonly DependencyProperty ChangeKeyProperty = DependencyProperty.Register("ChangeKey", typeof(string), typeof(FIRChart));
        /// <summary>
        /// DrawChart parses this string as a decimal and scales the vertical point lines by it, so
        /// it must parse and must be nonzero, since the table height is divided by it.
        /// </summary>
        public static readonly DependencyProperty DecibelProperty = DependencyProperty.Register("Decibel", typeof(string), typeof(FIRChart));

        /// <summary>
        /// Number of tick groups the X axis is split into (default 12); a value of 0 makes
        /// DrawChart count whole-number X values instead.
        /// </summary>
        public static readonly DependencyProperty DecCountProperty = DependencyProperty.Register("DecCount", typeof(int), typeof(FIRChart), new PropertyMetadata(12));

        /// <summary>
        /// Upper gain of the Y grid: the first label is SteptGain − 3, and the span from here down
        /// to MinTickGain, taken in steps of 3, sets the number of grid rows.
        /// </summary>
        public static readonly DependencyProperty SteptGainProperty = DependencyProperty.Register("SteptGain", typeof(int), typeof(FIRChart), new PropertyMetadata(12));
        public static readonly DependencyProperty MaxTickGainProperty = DependencyProperty.Register("MaxTickGain", typeof(int), typeof(FIRChart), new PropertyMetadata(36));
        public static readonly DependencyProperty MinTickGainProperty = DependencyProperty.Register("MinTickGain", typeof(int), typeof(FIRChart), new PropertyMetadata(-108));
        /// <summary>
        /// When true, DrawChart adds only the vertical point lines; when false (the default), it
        /// also draws the connecting curve.
        /// </summary>
        public static readonly DependencyProperty IsShowLineProperty = DependencyProperty.Register("IsShowLine", typeof(bool), typeof(FIRChart), new PropertyMetadata(false));

        #region Field
        /// <summary>
        /// Replaced by a fresh visual for every vertical line DrawChart draws, so each
        /// DrawingVisualElement keeps a drawing of its own.
        /// </summary>
        private DrawingVisual _drawingVisual;
        /// <summary>
        /// Reused by DrawGridLinesChart for the grid and axes; each RenderOpen replaces its
        /// previous content.
        /// </summary>
        private DrawingVisual _drawingVisualGridLines;
        /// <summary>
        /// Table margins, zero until DrawGridLines sets them to 10, 10, 10 and 30; OffsetX, OffsetY
        /// and every drawn position shift once they are set.
        /// </summary>
        private float _tableLeft = 0;
        private float _tableRight = 0;
        private float _tableTop = 0;
        private float _tableBottom = 0;

        /// <summary>
        /// Starts at 1100 and is reset by DrawGridLines to four units per X step; TableHeight stays
        /// at 500.
        /// </summary>
        private double TableWidth = 1100;
        private double TableHeight = 500;

        #endregion

        #region Property
        public ObservableCollection<FIRChartModel> FIRData
        {
            get { return (ObservableCollection<FIRChartModel>)GetValue(FIRDataProperty); }
            set { SetValue(FIRDataProperty, value); }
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
        /// <summary>
        /// _pStepList and _tickStept are only ever assigned together in DrawChart, so whenever
        /// _pStepList is non-null, _tickStept is at least 1; OffsetX and DrawCurvedLinee read
        /// _pStepList and need it set first.
        /// </summary>
        private float[] _pStepList;                      //ch0-halfPointNumber的频率
        private int _tickStept;    //Y轴按几分倍来分布
        #endregion

        /// <summary>
        /// Of the dependency properties, only a change of FIRData leads to drawing here, and only
        /// when the property itself is assigned; adding to or removing from the existing collection
        /// raises no property change. Models whose PointList is null are passed over.
        /// </summary>
        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);
            if (e.Property.Name == "FIRData")
            {
                if (FIRData == null)
                {
                    return;
                }

                FIRData.Where(sp => sp.PointList != null).ToList().ForEach(t=> DrawChart(t));
            }
        }
        /// <summary>
        /// Creates the two visuals the drawing code starts from; nothing is drawn until FIRData is
        /// set.
        /// </summary>
        public FIRChart()
        {
            InitializeComponent();
            _drawingVisual = new DrawingVisual();
            _drawingVisualGridLines = new DrawingVisual();
           
        }

        private void gd_main_SizeChanged(object sender, SizeChangedEventArgs e)
        {
        }

        /// <summary>
        /// Redraws one channel. It refreshes the cached X steps, removes that channel's old lines
        /// and every Key-tagged element, adds one vertical line per point, then adds the curve.
        /// Elements of other channels stay on the canvas because removal matches on ChannelName.
        /// </summary>
        private void DrawChart(FIRChartModel model)
        {
            // Decimal.Parse uses the current culture and throws on a null or non-numeric Decibel.
            // Example: Decibel "12" gives singleHeight = 500 / (12·2/3) = 62.5, so each unit of Y
            // spans 62.5·2/3 ≈ 41.67 units, or TableHeight / Decibel.
            Decimal Decibel_h = Decimal.Parse(this.Decibel);                                                   //y轴值为-13，12，-9，6，3，0，3，6，9，12，-13
            Decimal singleHeight = Convert.ToDecimal(TableHeight / ((Convert.ToDouble(Decibel_h) * 2) / 3));   //求一个y轴单位的长度（height）

            // The cache is rebuilt only when the X values differ from the last model's, so several
            // channels that share X values also share one tick spacing.
            if (this._pStepList == null ||!this._pStepList.SequenceEqual(model.PointList.Select(p=>(float)p.X).ToArray()))
            {
                this._pStepList = model.PointList.Select(p => (float)p.X).ToArray();
                // Whole-number X values; for X of 0.5, 1, 1.5, 2 and 3 this keeps 1, 2 and 3.
                List<float> tickList = (from t in this._pStepList where t == (int)t select t).ToList();
                // Example: 512 points with DecCount 12 give 512 / 12 = 42; with DecCount 0 and 11
                // whole-number X among 100 points, 100 / 10 = 10. The DecCount 0 path needs at
                // least two whole-number X, and Math.Max keeps the result at least 1 for the
                // modulo tests in DrawGridLines.
                _tickStept =  Math.Max(1, this._pStepList.Length / ( this.DecCount == 0 ? tickList.Count() - 1 : this.DecCount ));
            }

            // Uses TableWidth as it currently stands: 275 points with the initial 1100 give 4, and
            // after DrawGridLines the width is always four units per step, so the result is 4
            // again.
            Decimal cellWidth = Convert.ToDecimal((float)(this.TableWidth / this._pStepList.Count()));               //求一个x轴单位的长度（Width）
            // The first line sits half a cell plus 20 in; with cellWidth 4 that is 22, and OffsetX
            // is added on top when the line is placed.
            Decimal rulingX = cellWidth * Convert.ToDecimal(1) / 2 + Convert.ToDecimal(20.0);                                                   //取得开始x点坐标
            Decimal rulingY;

            // This collects the curves, point lines and "Key" elements; curves and point lines of
            // other channels are kept, and everything else collected is removed before redrawing.
            var curLines = this.chartCanvas.Children.OfType<FrameworkElement>().Where(p => p.Tag != null && (p.Tag.ToString() == "curLine" || p.Tag.ToString() == "limitLine" || p.Tag.ToString() == "Key"));
            // ToList takes a snapshot so Children can be changed inside the loop; removing items
            // from the collection that the lazy query is still reading would invalidate the
            // enumeration.
            foreach (var item in curLines.ToList())
            {
                if (item.Tag != null && (item.Tag.ToString() == "curLine" || item.Tag.ToString() == "limitLine"))
                {
                    // Items tagged curLine or limitLine are expected to be DrawingVisualElement,
                    // since their Name is read through this cast.
                    DrawingVisualElement drawingVisual = item as DrawingVisualElement;
                    if (drawingVisual.Name != model.ChannelName)
                    {
                        continue;
                    }
                }
                this.chartCanvas.Children.Remove(item);
            }

            //各点竖线
            for (int i = 0; i < model.PointList.Count; i++)
            {
                EQPoint epnew = model.PointList[i];

                // Points whose placed x reaches gd_main's Canvas.Left are not drawn.
                if (this.GetPointX(this.OffsetX + Convert.ToDouble(rulingX), this.OffsetX, this._tableLeft) >= Canvas.GetLeft(gd_main))
                {
                    continue;
                }

                LineGeometry geometry = new LineGeometry();

                // Every line starts at the Y = 0 level: with Decibel 12 this is _tableBottom −
                // 62.5·(−24)/3 = _tableBottom + 500, and for any Decibel it works out to
                // _tableBottom + TableHeight.
                rulingY = Convert.ToDecimal(this._tableBottom) -
                    singleHeight * Convert.ToDecimal((0 - Convert.ToDouble(Decibel_h)) * 2) / 3;


                geometry.StartPoint = new Point(this.GetPointX(this.OffsetX + Convert.ToDouble(rulingX), this.OffsetX, this._tableLeft), Convert.ToDouble(rulingY));
                // The line ends at the point's Y. A Y equal to Decibel lands on _tableBottom, and
                // Y = 0 gives a zero-length line. With Decibel 12, a Y of 6 ends at _tableBottom +
                // 250, which is 250 units from the start toward _tableBottom.
                rulingY = Convert.ToDecimal(this._tableBottom) -
                         singleHeight * Convert.ToDecimal((epnew.Y - Convert.ToDouble(Decibel_h)) * 2) / 3;
                geometry.EndPoint = new Point(this.GetPointX(this.OffsetX + Convert.ToDouble(rulingX), this.OffsetX, this._tableLeft), Convert.ToDouble(rulingY));

                // Each line gets its own _drawingVisual, and each element is clipped to the area
                // of its own drawn line.
                this._drawingVisual = new DrawingVisual();
                using (DrawingContext drawingContext = this._drawingVisual.RenderOpen())
                {
                    drawingContext.DrawLine(new Pen(Brushes.DarkGray, 2), geometry.StartPoint, geometry.EndPoint);
                }

                // The widened geometry of the line becomes the element's Clip, so the element
                // paints only within the 2-unit stroke.
                DrawingVisualElement drawingVisualElement = new DrawingVisualElement(this._drawingVisual, geometry.GetWidenedPathGeometry(new Pen(Brushes.DarkGray, 2)));
                // The limitLine tag together with the channel Name is what the removal loop above
                // matches on the next redraw of this channel.
                drawingVisualElement.Tag = "limitLine";
                drawingVisualElement.Name = model.ChannelName;

                this.chartCanvas.Children.Add(drawingVisualElement);
                // Advances one cell for each point that is drawn.
                rulingX += cellWidth;
            }

            if (!IsShowLine)
            {
                //曲线 FIR点的连线
                DrawingVisual curveVisual = new DrawingVisual();
                using (DrawingContext drawingContext = curveVisual.RenderOpen())
                {
                    DrawCurvedLinee(drawingContext, model);
                }

                // No clip geometry is given here, so the whole curve drawing is shown; the curLine
                // tag and channel name let the removal loop find it on the next redraw.
                DrawingVisualElement curveElement = new DrawingVisualElement(curveVisual);
                curveElement.Name = model.ChannelName;
                curveElement.Tag = "curLine";
                this.chartCanvas.Children.Add(curveElement);
            }

        }

        private void DrawChart()
        {
        }

        /// <summary>
        /// DrawGridLines must run before DrawAxes, because it sets the margins and TableWidth that
        /// DrawAxes and OffsetY read. The previous gridLines element is removed before the new one
        /// is added, so only one grid stays on the canvas.
        /// </summary>
        private void DrawGridLinesChart()
        {
            using (DrawingContext drawingContext = this._drawingVisualGridLines.RenderOpen())
            {
                DrawGridLines(drawingContext);
                DrawAxes(drawingContext);
            }

            this.chartCanvas.Children.Remove(this.chartCanvas.Children.OfType<DrawingVisualElement>().Where(u => u.Name == "gridLines").FirstOrDefault());
            DrawingVisualElement test = new DrawingVisualElement(this._drawingVisualGridLines);
            test.Name = "gridLines";
            this.chartCanvas.Children.Add(test);
            // With margins 10 and 30 and height 500, the canvas height becomes 2·(10 + 30 + 500) =
            // 1080.
            this.chartCanvas.Height = 2 * (this._tableTop + this._tableBottom + this.TableHeight);
        }

        /// <summary>
        /// Horizontal origin of the plot: the left margin plus half a cell plus 10. Example:
        /// _tableLeft 10, TableWidth 1100 and 275 steps give 10 + 2 + 10 = 22. It reads
        /// _pStepList.Length, so _pStepList must already be set.
        /// </summary>
        public double OffsetX { get { return Convert.ToDouble(this._tableLeft) + (float)this.TableWidth / this._pStepList.Length / 2 + 10; } }
        /// <summary>
        /// The integer part is evaluated left to right: with SteptGain 12, MinTickGain −108 and
        /// _tickStept 1 the divisor is 120 / 3 · 1 · 2 = 80, so OffsetY = 30 + 500 / 80 / 2 =
        /// 33.125.
        /// </summary>
        public double OffsetY { get { return Convert.ToDouble(this._tableBottom) + (float)this.TableHeight / ((this.SteptGain - this.MinTickGain) / 3*_tickStept * 2) / 2; } }

        /// <summary>
        /// Sets the margins and TableWidth before anything reads them, then draws the borders, the
        /// X ticks with their labels, the vertical lines, and the horizontal lines labelled with
        /// gains.
        /// </summary>
        private void DrawGridLines(DrawingContext drawingContext)
        {
            this._tableLeft = 10;
            this._tableRight = 10;
            this._tableTop = 10;
            this._tableBottom = 30;

            // Four units per X step, or 2000 when no steps are cached yet.
            TableWidth = (this._pStepList == null ? 500 : this._pStepList.Length) * 4;

            Pen pen = new Pen(Brushes.White, 0.7f);
            Pen penDashed = new Pen(Brushes.White, 0.7f);

            //左右边框
            drawingContext.DrawLine(pen, new Point(this._tableLeft, this._tableTop), new Point(this._tableLeft, this.TableHeight + this._tableTop));

            //上下边框
            drawingContext.DrawLine(pen, new Point(this._tableLeft, this._tableBottom), new Point(this._tableLeft + this.TableWidth, this._tableBottom));
            drawingContext.DrawLine(pen, new Point(this._tableLeft, this.TableHeight + this._tableTop), new Point(this._tableLeft + this.TableWidth, this.TableHeight + this._tableTop));

            //计算出每格的大小    
            double cellWidth = this.TableWidth / (this._pStepList == null ? 500 : this._pStepList.Length);                              //求一个x轴单位的长度（Width）
            // Integer division: (12 − (−108)) / 3 = 40 rows, so cellHight = 12.5 with the
            // defaults; a span not divisible by 3 is truncated.
            double cellHight = this.TableHeight / ((this.SteptGain - this.MinTickGain) / 3);                 //求一个y轴单位的长度（height）
            //垂直方向（X轴）的虚线和对应数值（0.2K、0.4K、0.6K、0.8K、1K、2K、4K、6K、8K、10K、）
            FormattedText formattedText;
            // Starts at 1, so no tick is drawn on the left border; when no X steps are cached the
            // loop does not run and _tickStept is not read.
            for (int i = 1; this._pStepList != null && i < this._pStepList.Length; i++)
            {
                drawingContext.DrawLine(pen, new Point(this._tableLeft + (float)(cellWidth * i), this._tableBottom),
                    new Point(this._tableLeft + (float)(cellWidth * i), this._tableBottom + (i % this._tickStept == 0 ? 5 : 3)));
                // Every _tickStept-th step gets a longer tick (5 instead of 3) and its X value
                // with a K suffix; with _tickStept 42 that happens at steps 42, 84 and so on.
                if (i % this._tickStept == 0)
                {
                    formattedText = new FormattedText(_pStepList[i].ToString() + "K", new System.Globalization.CultureInfo("en-us"),
                                          FlowDirection.LeftToRight, new Typeface("Georgia"), 10, Brushes.White);
                    drawingContext.DrawText(formattedText, new Point(this._tableLeft + cellWidth * i - 8,
                        this._tableBottom + 6));
                }

                drawingContext.DrawLine(penDashed, new Point(this._tableLeft + (float)(cellWidth * i), this._tableBottom),
                    new Point(this._tableLeft + (float)(cellWidth * i), this._tableBottom + this.TableHeight));
            }

            //水平方向（X轴）单位名称
            formattedText = new FormattedText("V", new System.Globalization.CultureInfo("en-us"),
                                  FlowDirection.LeftToRight, new Typeface("Georgia"), 2, Brushes.LightGray);
            drawingContext.DrawText(formattedText, new Point(this._tableLeft + this.TableWidth - 22, this._tableBottom + 6));

            //水平方向（Y轴）的虚线和对应数值（-13、7、3、0、3、6、9、12）
            int value = this.SteptGain - 3;
            double currentValue = this.OffsetY;
            // The loop runs over half-rows: 40 rows give 80 iterations, each moving currentValue
            // by cellHight / 2 = 6.25, starting from OffsetY.
            for (int i = 0; i < ((this.SteptGain - this.MinTickGain) / 3 * 2); i++)
            {
                // A line falling within 0.001 of the bottom or top border is not drawn over the
                // border, but the position still advances.
                if (Math.Abs(currentValue - this._tableBottom) <= 0.001 || Math.Abs(currentValue - this._tableBottom - (float)this.TableHeight) <= 0.001)
                {
                    currentValue += cellHight / 2;
                    continue;
                }
                drawingContext.DrawLine(penDashed, new Point(this._tableLeft, currentValue), new Point(this._tableLeft + (float)this.TableWidth, currentValue));

                // Only odd half-rows carry a label, so labels sit one full row apart.
                if (i % 2 == 1)
                {
                    formattedText = new FormattedText(value.ToString(), new System.Globalization.CultureInfo("en-us"),
                                           FlowDirection.LeftToRight, new Typeface("Georgia"), 10, Brushes.White);
                    drawingContext.DrawText(formattedText, new Point(this._tableLeft + this.TableWidth + 4, currentValue - 6));
                    value -= 3;
                }
                currentValue += cellHight / 2;
            }

            //单位名称
            formattedText = new FormattedText("dB", new System.Globalization.CultureInfo("en-us"),
                                    FlowDirection.LeftToRight, new Typeface("Georgia"), 8, Brushes.White);
            drawingContext.DrawText(formattedText, new Point(this._tableLeft + this.TableWidth + 4, this._tableBottom - 5));
        }

        /// <summary>
        /// Draws the two outer verticals and a horizontal axis at OffsetY + 1, all placed from the
        /// fields DrawGridLines sets.
        /// </summary>
        private void DrawAxes(DrawingContext drawingContext)
        {
            Pen penAxes = new Pen(new SolidColorBrush(Color.FromRgb(252, 215, 167)), 2);
            //左右两条最外侧的垂直轴线
            drawingContext.DrawLine(penAxes, new Point(this._tableLeft, this._tableTop), new Point(this._tableLeft, this.TableHeight + this._tableTop));
            drawingContext.DrawLine(penAxes, new Point(this._tableLeft + this.TableWidth, this._tableBottom), new Point(this._tableLeft + this.TableWidth, this.TableHeight + this._tableTop));

            //X轴
            drawingContext.DrawLine(penAxes, new Point(this._tableLeft, this.OffsetY + 1), new Point(this._tableLeft + this.TableWidth, this.OffsetY + 1));

        }
        /// <summary>
        /// Needs at least three points. X is used as a count of cells from OffsetX, and each
        /// segment ends drawScale cells after its start rather than at the next point's X.
        /// </summary>
        private void DrawCurvedLinee(DrawingContext drawingContext, FIRChartModel model)
        {

            if (model.PointList.Count <= 2)
            {
                return;
            }

            // Per point, using the current TableWidth, the same way DrawChart computes its
            // cellWidth.
            double cellWidth = this.TableWidth / model.PointList.Count();    //求一个x轴单位的长度（Width）
            double cellHight = this.TableHeight / ((this.SteptGain - this.MinTickGain) / 3);         //求一个y轴单位的长度（height）
            int drawScale = 0;                       //绘制EQ曲线参数，防止超出区域外；且增加稳定性（因为有可能输入的点不是按照x轴递增单位输入）
            EQPoint combineP;
            FormattedText formattedText = new FormattedText("473/477 Hz", new System.Globalization.CultureInfo("en-us"), FlowDirection.LeftToRight, new Typeface("Georgia"), 12, Brushes.White);
            drawingContext.DrawText(formattedText, new Point(this.OffsetX - 32, this._tableBottom + 30));
            if (this._pStepList.Last() > 24)
            {
                formattedText = new FormattedText("24K", new System.Globalization.CultureInfo("en-us"),
                                                  FlowDirection.LeftToRight, new Typeface("Georgia"), 10, Brushes.White);
            }
            else
            {
                formattedText = new FormattedText("24K", new System.Globalization.CultureInfo("en-us"),
                                                  FlowDirection.LeftToRight, new Typeface("Georgia"), 10, Brushes.White);
            }

            drawingContext.DrawText(formattedText, new Point(this._tableLeft + (float)cellWidth - 20,
                this._tableBottom + 30));

            for (int i = 0; i < model.PointList.Count - 1; i++)
            {
                // When the next X is negative, the segment starts at (0,0) and spans drawScale
                // cells; for X going from −2 to −1 that is round((0 + 2) / 1) = 2. Otherwise it
                // starts at point i and spans one cell.
                if (model.PointList[i + 1].X < 0)
                {
                    combineP = new EQPoint() { X = 0, Y = 0 };
                    drawScale = (int)Round((combineP.X - model.PointList[i].X) / (model.PointList[i + 1].X - model.PointList[i].X));
                }
                else
                {
                    combineP = model.PointList[i];
                    drawScale = 1;
                }

                Pen pen = new Pen(new SolidColorBrush(model.LineColor), 3);
                // Screen y is OffsetY − Y·cellHight/2, so with cellHight 12.5 a Y of 6 sits 37.5
                // units from OffsetY. GetPointX nudges an x that falls exactly on OffsetX +
                // _tableLeft.
                drawingContext.DrawLine(pen,
                    new Point(this.GetPointX(this.OffsetX + combineP.X * cellWidth, this.OffsetX, this._tableLeft), this.OffsetY - (float)combineP.Y * (float)cellHight / 2),
                    new Point(this.GetPointX(this.OffsetX + (combineP.X + drawScale) * cellWidth, this.OffsetX, this._tableLeft), this.OffsetY - (float)model.PointList[i + 1].Y * (float)cellHight / 2));
            }
        }
        #region CurveExtension 特殊功能

        /// <summary>
        /// Shifts a point lying exactly on offsetX + tableLeft by 2 units and returns any other x
        /// unchanged; with offsetX 22 and tableLeft 10, a pointX of 32 becomes 34. The equality
        /// test is exact, so a value off only by rounding is not moved.
        /// </summary>
        private double GetPointX(double pointX, double offsetX, double tableLeft)
        {
            return offsetX + tableLeft == pointX ? pointX + 2 : pointX;
        }

        #endregion


    }

    /// <summary>
    /// Static FFT helpers: GetDSPArray zero-pads an impulse response to LEN, puts it in
    /// bit-reversed order, runs the in-place radix-2 transform, and turns each bin into dB, phase
    /// and Hz.
    /// </summary>
    public static class GraphDSP
    {
        static int Fmax = 20000;               //最大显示频率
        static double delta_f = 0;             // for magnitude display, delta_f is the spacing in the frequency axis
        static private double lin_f = 0;       // for plotting the frequency response - the number of plot points per unit along the frequency axis
        static private short Num_toggle = 0;   // flag to switch between the left and right sides of the graph
        static private short M;               // reording index
        /// <summary>
        /// LEN must be a power of two, h no longer than LEN, and gain, phase and freq at least
        /// LEN/2 long; only bins 0 to LEN/2 − 1 are written. Type 1 offsets gain by ±6 dB and gives
        /// phase in degrees, type 3 gives zero phase, and any other type gives phase in radians.
        /// </summary>
        static public void GetDSPArray(int LEN, double FS, float[] h, double[] gain, double[] phase, double[] freq, int type = 1)
        {
            //LEN=2的x次方
            int len_EQM = LEN / 2;
            //生成频率数组 新加
            double SF = FS / LEN;
            double[] wK = new double[len_EQM];

            for (int i = 0; i < len_EQM; i++)
            {
                // wK[i] is i·π / (LEN/2), so freq[k] = wK[k]·FS / 2π = k·FS / LEN; for FS 48000
                // and LEN 1024, bin 1 comes to 46.9.
                wK[i] = i * PI / len_EQM;
            }

            //分配计算所需的空间
            double[] v = new double[LEN];
            // w starts out all zero, so the transform input is purely real.
            double[] w = new double[LEN];
            double[] W_re = new double[LEN];
            double[] W_im = new double[LEN];

            //clac 输入FIR  **求FFT所需的脉冲函数
            for (int i = 0; i < LEN; i++)
                v[i] = 0.0;

            //h =0.001K~16K 脉冲函数
            for (int i = 0; i < h.Length; i++)
                v[i] = h[i];

            //Compute Twiddles，w  为激励信号的复数FFT
            compute_W(LEN, W_re, W_im);
            // The clone is needed because out_rev reads x while writing y; passing v as both would
            // overwrite values that have not yet been moved.
            out_rev((double[])v.Clone(), v, LEN);
            // After the reorder of v in place, fft works on v as the real part and w as the
            // imaginary part, and leaves the spectrum in them.
            fft(LEN, v, w, W_re, W_im);

            double sf;
            double phaseShift;

            if (type == 1)
            {
                //移相
                for (int k = 0; k < len_EQM; k++)
                {
                    // Magnitude in dB; a bin with zero magnitude gives −Infinity.
                    sf = 20 * (Log10(Pow((Pow(v[k], 2) + Pow(w[k], 2)), 0.5)));
                    // The epsilon keeps 0/0 from becoming NaN when both parts are zero. Atan,
                    // unlike Atan2, folds the angle into −π/2 to π/2.
                    phaseShift = Atan(w[k] / (v[k] + double.Epsilon));
                    if (phaseShift < 0)
                    {
                        gain[k] = sf + 6;
                    }
                    else
                    {
                        gain[k] = sf - 6;
                    }
                    // This simplifies to 270 minus phaseShift in degrees: a phaseShift of 0 gives
                    // 270, and π/4 gives 225.
                    phase[k] = 180 - PI * (phaseShift / PI - 0.5) * (180 / PI);
                    //幅值和频率 三角函数式     
                    freq[k] = wK[k] * FS / (2 * PI);
                }
            }
            else if (type == 3)
            {

                for (int k = 0; k < len_EQM; k++)
                {
                    sf = 20 * (Log10(Pow((Pow(v[k], 2) + Pow(w[k], 2)), 0.5)));
                    gain[k] = sf;
                    freq[k] = wK[k] * FS / (2 * PI);
                    phase[k] = 0;
                }
            }
            else
            {
                for (int k = 0; k < len_EQM; k++)
                {
                    sf = 20 * (Log10(Pow((Pow(v[k], 2) + Pow(w[k], 2)), 0.5)));
                    gain[k] = sf;
                    freq[k] = wK[k] * FS / (2 * PI);
                    // Phase is in radians here, with epsilon added to both parts so an all-zero
                    // bin gives Atan(1) = π/4 instead of NaN.
                    phase[k] = Atan((w[k] + double.Epsilon) / (v[k] + double.Epsilon));
                }
            }
        }

        //没有入射值，只有频率值
        static public void GetDSPArray(float[] freq)
        {


            //分配计算所需的空间
            double[] v = new double[freq.Length];
            double[] w = new double[freq.Length];


            //clac 输入FIR  **求FFT所需的脉冲函数
            for (int i = 0; i < v.Length; i++)
            {
                v[i] = 0;
                w[i] = 0 * Sin(freq[i] * 2 * PI * 0.02);
            }

            double[] gain = new double[freq.Length];
            double[] phase = new double[freq.Length];

            double sf;

            double phaseShift;

            for (int k = 0; k < freq.Length; k++)
            {
                sf = 20 * (Log10(Pow((Pow(v[k], 2) + Pow(w[k], 2)), 0.5)));
                phaseShift = Atan(w[k] / v[k]);
                if (phaseShift < 0)
                {
                    gain[k] = sf + 6;
                }
                else
                {
                    gain[k] = sf - 6;
                }

                phase[k] = 180 - PI * (phaseShift / PI - 0.5) * (180 / PI);
            }
        }

        /// <summary>
        /// Floor of log2, found by repeated halving: 1024 gives 10, 1000 gives 9, and any n ≤ 1
        /// gives 0.
        /// </summary>
        static private int log_2(int n)       // n=2^k
        {
            int lg2 = 0;
            while (n > 1)
            {
                n /= 2;
                lg2 += 1;
            }
            return lg2;
        }

        /// <summary>
        /// Reverses the lowest numbits bits and drops any higher ones: with 3 bits, 1 (001) becomes
        /// 4 (100) and 6 (110) becomes 3 (011).
        /// </summary>
        static private int bitrev(int inp, int numbits)
        {  // reverse the bits
            int i, rev = 0;
            for (i = 0; i < numbits; i++)
            {
                rev = (rev << 1) | (inp & 1);
                inp >>= 1;
            }
            return rev;
        }

        // reorder a vector x, store the result in a vector y

        static private void out_rev(double[] x, double[] y, int n)
        {
            int j, k;
            int ldn = log_2(n);
            // Bit-reversal permutation: for n = 8, x[1] lands in y[4] and x[3] in y[6]. The
            // mapping is its own inverse, so when n is a power of two each y index is written
            // exactly once.
            for (j = 0; j < n; j++)
            {
                k = bitrev(j, ldn);
                y[k] = x[j];
            }
        }

        static private void compute_W(int n, double[] W_re, double[] W_im)
        {   // DFT kernel    
            int j;
            // fft needs only n/2 twiddles, W[j] = e^(−2πij/n); for n = 8 and j = 2 this is about
            // (0, −1).
            for (j = 0; j < n / 2; j++)
            {
                W_re[j] = Cos(2 * PI * j / n);       // real part of W[j], j=0...n/2-1
                W_im[j] = -Sin(2 * PI * j / n);      // imaginary part
            }
        }

        /// <summary>
        /// Works in place on A_re and A_im, which must already be in bit-reversed order; stage L
        /// combines pairs that are bl = 2^L apart.
        /// </summary>
        static private void fft(int n, double[] A_re, double[] A_im, double[] W_re, double[] W_im)  // DIT :out of place
        {
            int j, k, m, kp, bl;
            int lgn = log_2(n);

            for (int L = 0; L < lgn; L++)
            {
                bl = (int)Pow(2, L);
                for (j = 0; j < n / 2; j++)
                {
                    // Maps butterfly j to its pair. For n = 8 and L = 1 (bl 2), j = 3 gives k =
                    // 1·4 + 1 = 5, kp = 7 and m = (3 & 1) << 1 = 2, so W[2] is used; m always
                    // stays below n/2.
                    k = (int)Floor((double)j / bl) * 2 * bl + j % bl;
                    kp = k + bl;
                    m = (j & ((1 << L) - 1)) << (lgn - 1 - L);
                    // W·A[kp] goes into temporaries before A[kp] is overwritten, and A[kp] is then
                    // set from the old A[k] before A[k] itself changes.
                    double tempRe = A_re[kp] * W_re[m] - A_im[kp] * W_im[m];
                    double tempIm = A_re[kp] * W_im[m] + A_im[kp] * W_re[m];

                    A_re[kp] = A_re[k] - tempRe;  // real part of A'_kp=A_k-W_j*A_kp
                    A_im[kp] = A_im[k] - tempIm;  // imaginary part
                    A_re[k] = A_re[k] + tempRe;  // real part of A_k=A_k+W_j*A_kp
                    A_im[k] = A_im[k] + tempIm;  // imaginary part
                    // argument multiply
                    //  |          |    |          |   |                      |
                    //  |W_re, -W_im|   |A_re,A_im |   |A_re*W_re-A_im*W_im   |
                    //  |           | * |          | = |                      | 
                    //  |W_im, W_re |   |          |   |A_re*W_im+A_im*W_re   |

                }
            }
        }
    }

    /// <summary>
    /// 绘图可视化控件
    /// </summary>
    public class DrawingVisualElement : FrameworkElement
    {
        /// <summary>
        /// The visual is never added as a visual child of this element; only its Drawing is
        /// replayed in OnRender.
        /// </summary>
        private DrawingVisual _drawingVisual;

        /// <summary>
        /// Every constructor paints a fixed line into the given visual through Draw only while the
        /// visual is still empty, so content the caller has rendered is kept.
        /// </summary>
        public DrawingVisualElement(DrawingVisual drawingVisual, Geometry clipGeometry, string name)
        {
            _drawingVisual = drawingVisual;
            Draw();
            this.Name = name;
            // Clip limits what this element paints to clipGeometry, in the element's own
            // coordinates.
            Clip = clipGeometry;
        }

        public DrawingVisualElement(DrawingVisual drawingVisual, Geometry clipGeometry)
        {
            _drawingVisual = drawingVisual;
            Draw();
            Clip = clipGeometry;
        }

        public DrawingVisualElement(DrawingVisual drawingVisual)
        {
            _drawingVisual = drawingVisual;
            Draw();
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            // Renders by replaying the visual's recorded Drawing into this element's drawing
            // context.
            drawingContext.DrawDrawing(_drawingVisual.Drawing);
        }

        private void Draw()
        {
            if (_drawingVisual.Drawing != null)
            {
                return;
            }
            DrawingContext dc = _drawingVisual.RenderOpen();
           
            dc.DrawLine(new Pen(new SolidColorBrush(Color.FromRgb(244, 140, 139)), 4), new Point(10,290),new Point(910,290));

            // Close ends the recording, so the line becomes the visual's Drawing and later Draw
            // calls return early.
            dc.Close();
        }
    }
}
