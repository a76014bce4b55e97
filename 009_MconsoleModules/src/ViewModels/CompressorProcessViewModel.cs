/*
 * Draws the compressor transfer curve of one channel as a WPF PathGeometry in ValueLine.
 * CreateData uses ChannelBlock to pick the channel's RmsDrc block and bypass entry out of CurMess,
 * keyed by ChannelType. It then draws a placeholder curve, reads the bypass into State and, when
 * the block holds data, redraws with the block's threshold, ratio and knee. ResetLine turns those
 * three numbers into a start point plus a polyline whose first points trace a fixed frame at x -65
 * and 65 and at heights 18 and 28.
 */
using System;
using System.Collections.Generic;
using DevOperate;
using System.Windows;
using System.Windows.Media;

namespace Mconsole.Modules.ViewModels
{
    public class CompressorProcessViewModel : ProcessViewModelBase
    {
        #region 初始化
        public CompressorProcessViewModel()
        {
        }
        
        public ProRmsDrc Models { get; set; }


        public ProBypass Bypass { get; set; }

        /// <summary>
        /// Private and called here only from CreateData with the view model's own Channel, so in
        /// that call the comparison holds and State is rewritten every time.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void BypassChangeMethod(string channal)
        {
            // Follows the bypass switch of this channel; a missing entry reads false.
            if (channal == Channel)
            {
                State = Bypass?.Bypass?.GetBypassToBool() ?? false;
            }
        }
        #endregion
        #region 重写基类方法
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void CreateData()
        {
            base.CreateData();
            Models = ChannelBlock(CurMess?.Get_Comp_For_Type(ChannelType));
            Bypass = ChannelBlock(CurMess?.Get_Comp_Bypass_For_Type(ChannelType));
            // Placeholder so ValueLine is set even when the channel has no block: threshold 0,
            // ratio 4 and knee -2 give PreGain 0, start point (2, 0) and a slope point at x = (65
            // - 0 + -2) / 4 + 0 + 2 = 17.75.
            ValueLine = this.ResetLine(0, 4.0, -2, 18, 28, true);
            // Must run before the redraw below, which reads State.
            BypassChangeMethod(Channel);
            // The curve of the channel's block, drawn enabled unless the block is bypassed.
            if (Models?.RmsDrc != null)
                Reset_Chart(!State);
        }
        private void Reset_Chart(bool state)
        {
            // Redraws from the channel's RmsDrc block; Thrd is passed as the threshold argument
            // and the max parameter is unused by ResetLine.
            ValueLine = this.ResetLine(Models.RmsDrc.Thrd, Models.RmsDrc.Ratio, Models.RmsDrc.Knee, 18, 28, state);
        }
        #endregion
        #region 添加绘图相关
        public PathGeometry ResetLine(double value, double ratio, double knee, double min, double max, bool enabled)
        {
            #region 原触控屏绘制方法
            /*此处例driver中compLow默认参数 CompThreshLow:-20, CompRatioLow:1, CompKneeLow:15, CompAttackLow:37.22, CompReleaseLow:70，Makeup:0*/
            //初始化前置增益和拐点值
            double PreGain = 0, TempKnee = knee;
            // Fixed frame heights of the chart, independent of the min and max arguments; MaxValue
            // is the smaller of the two.
            double MaxValue = 18, MinValue = 28;
            var Point1 = new Point();
            // Disabled curve: the start point sits on the left edge at x -65 and only its height
            // varies.
            if (!enabled)
            {
                // With callers passing min 18, a threshold at or above 28 starts at height 18, and
                // any lower threshold starts at its own value.
                if (value >= MinValue)
                {
                    if (min <= MinValue)
                    {
                        Point1.X = -65; Point1.Y = MaxValue;
                    }
                    else
                    {
                        Point1.X = -65; Point1.Y = min;
                    }
                }
                else if (value >= MaxValue && min > MinValue)
                {
                    Point1.X = -65; Point1.Y = min;
                }
                else
                {
                    Point1.X = -65; Point1.Y = value;
                }
            }
            else
            {
                // A threshold at or above 28 drops the knee and starts the line at x = threshold,
                // leaving the start height at Point's default 0; the slope point then lands at x =
                // (65 - threshold) / ratio + threshold, e.g. threshold 30 and ratio 4 give 38.75.
                if (value >= MinValue)
                {
                    TempKnee = 0;//控制阈值太大或异常时的拐点值归零
                    Point1.X = value;
                }
                else
                {
                    //计算前置增益 = 阈值/比率(注意-65~65有效范围)
                    PreGain = value * 1.0 / ratio;
                    // From here, with min 18, the start height becomes the smaller of the
                    // threshold and 18, and the start x is that height minus the knee, floored at
                    // -65; threshold -20, ratio 4, knee 15 give PreGain -5 and start point (-35,
                    // -20).
                    TempKnee = knee;
                    #region 获取起始坐标值 文字
                    //计算拐点处位置
                    var kneeTemp1 = PreGain - TempKnee * 1.0;
                    //根据高品质非线性音频控制方法，增加拐点控制范围
                    var kneeTemp2 = kneeTemp1 - TempKnee * 1.0;
                    //根据阈值进行恒等于输入减的情况
                    if (min >= value)
                        min = value;
                    else if (value >= MaxValue && min < MaxValue)
                        min = MaxValue *1.0;
                    else if (min >= MaxValue && value < MaxValue)
                        min = MaxValue;
                    //根据高品质非线性音频控制方法，增加水平线最小值
                    var kneeTemp3 = min - TempKnee * 1.0;
                    //根据高品质非线性音频控制方法，算出最小值必须在-65~65范围之内，否则去坐标计算依据将会不准确
                    kneeTemp3 = kneeTemp3 < -65 ? -65 : kneeTemp3;
                    //注意：wpf原点是左上角，横纵坐标向右向下都是正方向，所以要参考数学坐标系计算加入的横纵坐标均需要倒置
                    Point1.X = kneeTemp3; Point1.Y = min;
                    #endregion
                }
            }

            // The first four points draw the frame and the rest the curve; the disabled frame
            // slants from (-5, 28) down to (65, 18) instead of closing square.
            PathFigure fg = new PathFigure();
            fg.StartPoint = Point1;
            PolyLineSegment ps = new PolyLineSegment();
            var p = new List<Point>();
            //将文字、图标坐标以及包围的图标和原点一起绘制，添加线条颜色并绘制
            p.Add(new Point(-65, MaxValue));
            p.Add(new Point(-65, MinValue));
            if (!enabled)
            {
                p.Add(new Point(-5, MinValue));
                p.Add(new Point(65, MaxValue));
            }
            else
            {
                p.Add(new Point(65, MinValue));
                p.Add(new Point(65, MaxValue));
                if (value >= MinValue)
                {
                    p.Add(new Point(min, value));
                    p.Add(new Point(value, value));
                    p.Add(new Point(TempKnee * 1.0 + value, value));
                    p.Add(new Point((65 - TempKnee * 1.0 - value) / ratio + value, 65));
                }
                else
                {
                    // The slope point reduces to x = (65 - PreGain + knee) / ratio + PreGain -
                    // knee; with threshold -20, ratio 4, knee 15 the curve runs (-5, -20), (-20,
                    // -20), (-5, -20), (1.25, 65), then (65, 65).
                    p.Add(new Point(PreGain, value));
                    p.Add(new Point(PreGain - TempKnee * 1.0, value));
                    p.Add(new Point(TempKnee * 1.0 + PreGain - TempKnee * 1.0, value));
                    p.Add(new Point((65 - TempKnee * 1.0 + TempKnee * 1.0 - PreGain + TempKnee * 1.0) / ratio + PreGain - TempKnee * 1.0, 65));
                    p.Add(new Point(65, 65));
                }
            }
            // PolyLineSegment draws from StartPoint through each listed point in order.
            ps.Points = new PointCollection(p);
            fg.Segments.Add(ps);
            //绘制
            PathGeometry pathGroup = new PathGeometry(new PathFigure[] { fg });

            return pathGroup;

            #endregion
        }
        #endregion
    }
}
