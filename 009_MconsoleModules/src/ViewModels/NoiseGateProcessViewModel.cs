/*
 * Shows one channel's noise gate as a transfer curve. CreateData, which also runs from the base
 * constructor, picks the gate and bypass entries for Channel, reads the bypass state and rebuilds
 * ValueLine through Reset_Chart. ResetLine draws the curve as a WPF PathGeometry in dB
 * coordinates. It uses the gate's ratio and threshold to draw a sloped segment past the threshold
 * when enabled and a flat one when bypassed.
 */
using DevOperate;
using System;
using System.Windows;
using System.Windows.Media;

namespace Mconsole.Modules.ViewModels
{
    public class NoiseGateProcessViewModel : ProcessViewModelBase
    {
        public ProRmsDrc Models { get; set; }
        public ProBypass Bypass { get; set; }


        /// <summary>
        /// 创建设备实例以及数据对象
        /// </summary>
        public override void CreateData()
        {
            base.CreateData();
            // The device's gate block and bypass switch of this channel.
            Models = ChannelBlock(CurMess?.NoiseGateList);
            Bypass = ChannelBlock(CurMess?.NgBypassList);
            BypassChangeMethod(Channel);
        }

        /// <summary>
        /// Follows the bypass switch of this channel (bit 0 set: bypassed); a missing entry reads
        /// false. The curve is drawn again with the new state.
        /// </summary>
        private void BypassChangeMethod(string channal)
        {
            // Only changes for this channel are applied.
            if (channal != Channel) return;
            State = Bypass?.Bypass?.GetBypassToBool() ?? false;
            // The curve is drawn enabled when the channel is not bypassed.
            Reset_Chart(!State);
        }

        private void Reset_Chart(bool state)
        {
            if (Models?.RmsDrc != null)
            {
                // The threshold spans -100..0 dB, the range the gate panel allows; this version's
                // work mode block carries no gain-reduction reading, so none is drawn.
                ValueLine = ResetLine(0, Models.RmsDrc.Ratio, Models.RmsDrc.Thrd, -100, 0, state);
            }
        }
        /// <summary>
        /// 记录阈值柱形图高度占比值
        /// </summary>
        private const double ThresholdRatio = 71.7 / 100;
        /// <summary>
        /// 最大阈值 单位dB
        /// </summary>
        private const double maxThres = 0;
        public PathGeometry ResetLine(double value, double ratio, double knee, double min, double max, bool enabled)
        {
            var dbValue = -(value);
            double rt = (Math.Log(ratio) / Math.Log(2.0)) / 3.0;  //比例计算     
            //中间过度值
            double kneeDb = (knee - min) * ThresholdRatio;

            var top = maxThres - kneeDb;
            var max2 = 0;
            var kneeEnd = knee + Math.Max((ThresholdRatio * min - knee), 0.01) / rt;

            var lines = new PathGeometry();
            if (enabled)
            {
                // The first points use y = -x, a 1:1 line in WPF's downward y axis.
                lines.Figures.Add(new PathFigure(new Point(min - 1, -(min - 1)), new PathSegment[] { new LineSegment(new Point(min, -min), true) }, false));
                lines.Figures.Add(new PathFigure(new Point(min, -min), new PathSegment[] { new LineSegment(new Point(knee, -knee), true) }, false));
                lines.Figures.Add(new PathFigure(new Point(knee, -knee), new PathSegment[] { new LineSegment(new Point(kneeEnd, -kneeEnd), true) }, false));
                // Starts at the threshold and runs to x = 1 with the slope set by 1/rt, measured
                // from top.
                lines.Figures.Add(new PathFigure(new Point(knee, top - (((knee - dbValue) / rt) + dbValue)), new PathSegment[] { new LineSegment(new Point(max2 + 1, top - (((max2 + 1 - dbValue) / rt) + dbValue)), true) }, false));
                lines.Figures.Add(new PathFigure(new Point(0 - 1, max), new PathSegment[] { new LineSegment(new Point(0, max), true) }, false));
                return lines;
            }
            else
            {
                lines.Figures.Add(new PathFigure(new Point(min - 1, -(min - 1)), new PathSegment[] { new LineSegment(new Point(min, -min), true) }, false));
                lines.Figures.Add(new PathFigure(new Point(min, -min), new PathSegment[] { new LineSegment(new Point(knee, -knee), true) }, false));
                lines.Figures.Add(new PathFigure(new Point(knee, -knee), new PathSegment[] { new LineSegment(new Point(kneeEnd, -kneeEnd), true) }, false));
                // When bypassed, a flat line at y = max runs from the threshold to x = 1.
                lines.Figures.Add(new PathFigure(new Point(knee, max), new PathSegment[] { new LineSegment(new Point(2 - 1, max), true) }, false));
                lines.Figures.Add(new PathFigure(new Point(0 - 1, max), new PathSegment[] { new LineSegment(new Point(0, max), true) }, false));
                return lines;
            }
        }
    }
}
