using DevOperate;
using DevOperate.MessageDefine;
using Mconsole.Commom.Author;
using Mconsole.Modules.Framework;
using Mconsole.Modules.Models;
using Mconsole.Modules.Models.Device;
using Prism.Commands;
using Prism.Mvvm;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace Mconsole.Modules.ViewModels
{
    /// <summary>
    /// View model for one noise-gate channel: keeps the gate parameters and the bypass state, and
    /// rebuilds the transfer curve whenever either one changes.
    /// </summary>
    public class NoiseGateProcessViewModel : ProcessViewModelBase
    {
        public ProRmsDrc Models { get; set; }
        public ProBypass Bypass { get; set; }


        /// <summary>
        /// 创建设备实例以及数据对象
        /// </summary>
        public override void CreateData()
        {
            //不同芯片
            string[] keys = new string[1] { ProRmsDrc.Keyword };
            // Key is the lower-cased keyword. The switch in the base class's CircuitCleaning
            // handler also lower-cases its key before comparing.
            Key = keys[0].ToLower();
            // Both models push changes back through callbacks. The callbacks only queue work
            // through RunTaskFactory, so no redraw runs inside the model's own notification.
            Models = new ProRmsDrc(CurMess as DlDevMess, StoreConfig.CurrentFile, guid, keys, (key, data) =>
            {
                RmsDrcChangeMethod(key, data);
            });
            Bypass = new ProBypass(CurDevRel as DlDevRelatedInfo, StoreConfig.CurrentFile, guid, (channel) =>
            {
                BypassChangeMethod(channel);
            });

            // The base class registers its listeners here. It is also called from the base
            // constructor, so those listeners are added again on each CreateData call.
            base.CreateData();
        }
        private void RmsDrcChangeMethod(string key, RmsDrcModel data)
        {
            Action act = () =>
            {
                var param = Models;
                if (WorkModeJob != null)
                {
                    switch (key)
                    {
                        case ProRmsDrc.Keyword:
                            // Only the first channel's ratio and threshold are drawn. The
                            // threshold's own range (_min.._max) sets the span of the plot.
                            ValueLine = ResetLine(WorkModeJob.GR_Cell, param.ratio.Value[0], param.thresh.Value[0], param.thresh._min, param.thresh._max, true);
                            break;
                    }
                }
            };
            RunTaskFactory(true, act, null);
        }

        private void BypassChangeMethod(string channal)
        {
            Action act = () =>
            {
                if (WorkModeJob != null)
                {
                    // A stored state of 1 means not bypassed, so State is false. Any other value
                    // makes State true.
                    State = Bypass.content.state.Value[0]==1?false:true;
                    // This redraw uses fixed values (ratio 2, knee 0, min 20), and max comes from
                    // the current curve's height. ValueLine must already hold a geometry, or this
                    // line throws.
                    ValueLine = ResetLine(WorkModeJob.GR_Cell,  2, 0, 20, ValueLine.Bounds.Height, State);
                }
            };
            RunTaskFactory(true, act, null);
        }

        private void Reset_Chart(bool state)
        {
            Action a1 = () =>
            {
                if (WorkModeJob != null)
                {
                    var paramm = Models;
                    var ratio = Models.ratio;
                    var thresh = paramm.thresh;
                    ValueLine = ResetLine(WorkModeJob.GR_Cell, ratio.Value[0], thresh.Value[0], thresh._min, thresh._max, state);
                }
            };
            // Uses the breathe task runner, unlike the change handlers, which use RunTaskFactory.
            RunBreatheTaskFactory(true, a1, null);
        }
        /// <summary>
        /// 记录阈值柱形图高度占比值
        /// </summary>
        private const double ThresholdRatio = 71.7 / 100;
        /// <summary>
        /// 最大阈值 单位dB
        /// </summary>
        private const double maxThres = 0;
        /// <summary>
        /// Builds the gate curve as separate open line figures in dB space, with Y negated so the
        /// identity line runs diagonally. value is the gain-reduction cell and becomes dbValue =
        /// -value.
        /// </summary>
        public PathGeometry ResetLine(double value, double ratio, double knee, double min, double max, bool enabled)
        {
            var dbValue = -(value);
            // This is log2(ratio)/3. For example, ratio 8 gives 1, and ratio 2 gives about 0.333.
            // A ratio of 1 gives 0, and dividing by rt then yields infinities.
            double rt = (Math.Log(ratio) / Math.Log(2.0)) / 3.0;  //比例计算     
            //中间过度值
            double kneeDb = (knee - min) * ThresholdRatio;

            var top = maxThres - kneeDb;
            var max2 = 0;
            // The 0.01 floor keeps kneeEnd beyond knee even when ThresholdRatio*min - knee is not
            // positive. Example: min -80, knee -40, rt 1 gives -40 + max(-57.36+40, 0.01) =
            // -39.99.
            var kneeEnd = knee + Math.Max((ThresholdRatio * min - knee), 0.01) / rt;

            var lines = new PathGeometry();
            if (enabled)
            {
                lines.Figures.Add(new PathFigure(new Point(min - 1, -(min - 1)), new PathSegment[] { new LineSegment(new Point(min, -min), true) }, false));
                lines.Figures.Add(new PathFigure(new Point(min, -min), new PathSegment[] { new LineSegment(new Point(knee, -knee), true) }, false));
                lines.Figures.Add(new PathFigure(new Point(knee, -knee), new PathSegment[] { new LineSegment(new Point(kneeEnd, -kneeEnd), true) }, false));
                // The slope segment runs from the knee to x = 1, offset by top and by dbValue. It
                // is the only figure that differs from the bypassed branch.
                lines.Figures.Add(new PathFigure(new Point(knee, top - (((knee - dbValue) / rt) + dbValue)), new PathSegment[] { new LineSegment(new Point(max2 + 1, top - (((max2 + 1 - dbValue) / rt) + dbValue)), true) }, false));
                // This short stub at y = max is the same in both branches and pins the vertical
                // extent of the drawn bounds.
                lines.Figures.Add(new PathFigure(new Point(0 - 1, max), new PathSegment[] { new LineSegment(new Point(0, max), true) }, false));
                return lines;
            }
            else
            {
                lines.Figures.Add(new PathFigure(new Point(min - 1, -(min - 1)), new PathSegment[] { new LineSegment(new Point(min, -min), true) }, false));
                lines.Figures.Add(new PathFigure(new Point(min, -min), new PathSegment[] { new LineSegment(new Point(knee, -knee), true) }, false));
                lines.Figures.Add(new PathFigure(new Point(knee, -knee), new PathSegment[] { new LineSegment(new Point(kneeEnd, -kneeEnd), true) }, false));
                // In the bypassed branch a flat line at y = max replaces the slope segment.
                lines.Figures.Add(new PathFigure(new Point(knee, max), new PathSegment[] { new LineSegment(new Point(2 - 1, max), true) }, false));
                lines.Figures.Add(new PathFigure(new Point(0 - 1, max), new PathSegment[] { new LineSegment(new Point(0, max), true) }, false));
                return lines;
            }
        }
    }
}
