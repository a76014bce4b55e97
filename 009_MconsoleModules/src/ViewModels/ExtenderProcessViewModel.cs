/*
 * Draws the expander curve of one channel as a WPF PathGeometry in ValueLine, following the same
 * flow as the compressor view. CreateData reads the channel's entries of ExtendList and
 * ExtendBypassList from CurMess through ChannelBlock, draws a disabled placeholder, sets State
 * from the bypass and redraws from the block's threshold, ratio and knee when present. ResetLine
 * builds a start point and a polyline over a fixed frame at x -65 and 65, heights 18 and 28, and
 * every figure ends at (65, 65).
 */
using System;
using System.Collections.Generic;
using DevOperate;
using System.Windows;
using System.Windows.Media;

namespace Mconsole.Modules.ViewModels
{
    public class ExtenderProcessViewModel : ProcessViewModelBase
    {
        #region 初始化
        public ExtenderProcessViewModel()
        {
        }
        
        public ProRmsDrc Models { get; set; }


        public ProBypass Bypass { get; set; }

        /// <summary>
        /// The only call, in CreateData, passes Channel itself, so State is rewritten there every
        /// time.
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
            Models = ChannelBlock(CurMess?.ExtendList);
            Bypass = ChannelBlock(CurMess?.ExtendBypassList);
            // Placeholder drawn disabled: threshold 0 with min 18 starts at (-65, 0), and the
            // frame closes through (5, 28) and (65, 18) to (65, 65).
            ValueLine = this.ResetLine(0, 4.0, 2, 18, 28, false);
            BypassChangeMethod(Channel);
            // The curve of the channel's block, drawn enabled unless the block is bypassed.
            if (Models?.RmsDrc != null)
                Reset_Chart(!State);
        }
        private void Reset_Chart(bool state)
        {
            ValueLine = this.ResetLine(Models.RmsDrc.Thrd, Models.RmsDrc.Ratio, Models.RmsDrc.Knee, 18, 28, state);
        }
        #endregion
        #region 添加绘图相关
        public PathGeometry ResetLine(double value, double ratio, double knee, double min, double max, bool enabled)
        {
            double PreGain = 0, TempKnee = knee;
            double MaxValue = 18, MinValue = 28;
            // The zero start values matter: the disabled path never sets these, and only the
            // enabled path reads them when adding points.
            double temp1 = 0, temp2 = 0, temp3 = 0, kneeTemp1 = 0, kneeTemp2 = 0, kneeTemp3 = 0, kneeTemp4 = 0, kneeTemp5 = 0;
            var Point1 = new Point();
            // Disabled: the start stays on the left edge; with min 18, a threshold up to 18 or at
            // least 28 starts at its own height, and one in between starts at 18.
            if (!enabled)
            {
                if (value >= MinValue)
                {
                    Point1.X = -65; Point1.Y = value;
                }
                else if (value <= MinValue && min > MaxValue)
                {
                    Point1.X = -65; Point1.Y = min;
                }
                else if (value <= MaxValue && min < MinValue)
                {
                    Point1.X = -65; Point1.Y = value;
                }
                else
                {
                    Point1.X = -65; Point1.Y = MaxValue;
                }
            }
            else
            {
                // At or above 28 the knee is zeroed before the same sums as below, so temp2 equals
                // the threshold and the added points run from (18, threshold) along the threshold
                // level.
                if (value >= MinValue)
                {
                    TempKnee = 0;//控制阈值太大或异常时的拐点值归零
                    PreGain = value * 1.0 / ratio;
                    temp1 = PreGain + TempKnee * 1.0;
                    temp2 = value - TempKnee * 1.0;
                    temp3 = ((65 - value) + ratio * PreGain) / (ratio + 1);
                    kneeTemp1 = Math.Min(temp1, temp2);
                    kneeTemp2 = Math.Max(temp1, temp2);
                    kneeTemp3 = ((kneeTemp2 > value) && (temp2 > PreGain)) ? temp3 : kneeTemp2;
                    kneeTemp4 = temp2 < -65 ? -65 : temp2;
                    kneeTemp5 = kneeTemp4 > 65 ? 65 : kneeTemp4;
                    var vp = value > 65 ? 65 : value;
                    // With callers passing min 18 neither branch changes it, so the start height
                    // is 18; a smaller min is raised to 18, and a larger one drops to the
                    // threshold (capped at 65) when the threshold is at most 18.
                    if (min < MaxValue)
                        min = MaxValue;
                    else if (value <= MaxValue && min > MaxValue)
                        min = vp;
                    Point1.X = kneeTemp5; Point1.Y = min;
                }
                else
                {
                    //计算前置增益 = 阈值/比率(注意-65~65有效范围)
                    PreGain = value * 1.0 / ratio;
                    #region 将文字移动值封装为函数方法
                    //计算拐点处位置
                    //根据高品质非线性音频控制方法，增加拐点控制范围
                    temp1 = PreGain + TempKnee * 1.0;
                    //根据高品质非线性音频控制方法，增加底盘线最小值，软扩展
                    temp2 = value - TempKnee * 1.0;
                    // Since ratio times PreGain is the threshold, this comes to about 65 / (ratio
                    // + 1), e.g. 13 for ratio 4.
                    temp3 = ((65 - value) + ratio * PreGain) / (ratio + 1);
                    kneeTemp1 = Math.Min(temp1, temp2);
                    kneeTemp2 = Math.Max(temp1, temp2);
                    // temp3 is taken only when the larger of temp1 and temp2 lies above the
                    // threshold and temp2 lies above PreGain; otherwise kneeTemp3 is that larger
                    // value.
                    kneeTemp3 = ((kneeTemp2 > value) && (temp2 > PreGain)) ? temp3 : kneeTemp2;

                    //根据高品质非线性音频控制方法，增加水平线最大值，软扩展
                    kneeTemp4 = temp2 < -65 ? -65 : temp2;
                    // kneeTemp4 and kneeTemp5 together clamp temp2 into -65..65.
                    kneeTemp5 = kneeTemp4 > 65 ? 65 : kneeTemp4;

                    //根据高品质非线性音频控制方法，算出最大值必须在-65~65范围之内，否则去坐标计算依据将会不准确
                    var vp = value > 65 ? 65 : value;
                    if (min < MaxValue)
                        min = MaxValue;
                    else if (value <= MaxValue && min > MaxValue)
                        min = vp;
                    //注意：wpf原点是左上角，横纵坐标向右向下都是正方向，所以要参考数学坐标系计算加入的横纵坐标均需要倒置
                    Point1.X = kneeTemp5; Point1.Y = min;
                    #endregion
                }
            }
            PathFigure fg = new PathFigure();
            //将文字、图标坐标以及包围的图标和原点一起绘制，添加线条颜色并绘制
            fg.StartPoint = Point1;
            PolyLineSegment ps = new PolyLineSegment();
            var p = new List<Point>();
            p.Add(new Point(-65, MaxValue));
            p.Add(new Point(-65, MinValue));
            p.Add(new Point(65, MinValue));
            // The disabled frame slants back from (65, 28) through (5, 28) to (65, 18).
            if (!enabled)
            {
                p.Add(new Point(5, MinValue));
                p.Add(new Point(65, MaxValue));
            }
            else
            {
                p.Add(new Point(65, MaxValue));
                if (value >= MinValue)
                {
                    p.Add(new Point(min, value));
                    p.Add(new Point(value, value));
                    p.Add(new Point(temp2, value));
                    p.Add(new Point(kneeTemp3, 65));
                }
                else
                {
                    // With threshold -20, ratio 4, knee 10: PreGain -5, temp1 5, temp2 -30,
                    // kneeTemp1 -30, and kneeTemp3 5 because temp2 is below PreGain, so the curve
                    // runs (-30, 18), (-30, 18), (5, -20), (-40, -20), (5, -20), (-30, 65).
                    p.Add(new Point(kneeTemp5, min));
                    p.Add(new Point(kneeTemp4, min));
                    p.Add(new Point(kneeTemp3, value));
                    p.Add(new Point(temp2 - TempKnee * 1.0, value));
                    p.Add(new Point(PreGain + TempKnee * 1.0, value));
                    p.Add(new Point(kneeTemp1, 65));
                }
            }
            // Added in both modes, so every figure ends at the bottom-right corner.
            p.Add(new Point(65, 65));
            ps.Points = new PointCollection(p);
            fg.Segments.Add(ps);
            //绘制
            return new PathGeometry(new PathFigure[] { fg });
        }

        #endregion
    }
}
