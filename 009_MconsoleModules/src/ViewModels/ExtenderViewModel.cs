using DevOperate;
using Mconsole.Modules.Models.FunctionModule;
using Mconsole.Services;
using Prism.Commands;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace Mconsole.Modules.ViewModels
{
    /// <summary>
    /// RMS dynamics panel of a channel type: the expander (key "Extender" + channel) or the compressor
    /// (key "Compressor" + channel); the chart's points set the selected channel's block, which goes to the device.
    /// </summary>
    public class ExtenderViewModel : FunctionViewModelBase
    {
        public ExtenderViewModel(string key, Enum_Channel_Type type)
        {
            Key = key;
            ChannelType = type;
            CreateData();
        }

        /// <summary>The compressor's panel (else the expander's).</summary>
        public bool IsCompressor => Key != null && Key.StartsWith("Compressor");

        /// <summary>
        /// 图表数据: the selected channel's curve, drawn from its block when the chart reads it.
        /// </summary>
        public System.Windows.Media.PointCollection Points => Curve(SelectModel?.RmsDrcsValue?.RmsDrc);
        /// <summary>
        /// 扩展器参数
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<FunctionRmsDrcModel> ExtenderList { get; set; }
        /// <summary>
        /// 选中的RMS扩展器DRC实体
        /// </summary>
        public FunctionRmsDrcModel SelectModel { get => selectModel; set => SelectChangeEvent(value); }
        private FunctionRmsDrcModel selectModel;
        /// <summary>
        /// 通道名字
        /// </summary>
        public string ChannelName { get; set; }
        /// <summary>
        /// 压限器旁通
        /// </summary>
        public DelegateCommand<FunctionRmsDrcModel> BypassCommand { get; private set; }
        public override void CreateData()
        {
            Dictionary<string, ProRmsDrc> drcs = (IsCompressor ? CurMess?.Get_Comp_For_Type(ChannelType) : CurMess?.ExtendList) ?? new();
            ExtenderList = new System.Collections.ObjectModel.ObservableCollection<FunctionRmsDrcModel>(drcs.Select(item =>
                new FunctionRmsDrcModel { Channal = item.Key, RmsDrcsValue = item.Value, ProName = IsCompressor ? DevConstants.Compressor_Item : DevConstants.Expander_Item }));
            BypassCommand = new DelegateCommand<FunctionRmsDrcModel>(Bypass_Click);
            SelectChangeEvent(ExtenderList.FirstOrDefault(item => Key == (IsCompressor ? "Compressor" : "Extender") + item.Channal) ?? ExtenderList.FirstOrDefault());
        }

        /// <summary>
        /// 当前通道改变需要获取的变化
        /// </summary>
        /// <param name="channel"></param>
        protected override void DevSelectChannelEvent(string channel)
        {
            SelectChangeEvent(ExtenderList?.FirstOrDefault(item => item.Channal == channel));
        }
        public override void Dispose()
        {
        }
        /// <summary>
        /// 选择通道
        /// </summary>
        /// <param name="data"></param>
        private void SelectChangeEvent(FunctionRmsDrcModel data)
        {
            if (data == null) return;
            selectModel = data;
            ChannelName = data.Channal;
            RefreshView();
        }

        #region 滑块
        /// <summary>
        /// 滑块更改动作处理
        /// </summary>
        /// <param name="channel">滑块所在的通道</param>
        private void SliderChangeMethod(string channel)
        {
            var model = ExtenderList?.FirstOrDefault(m => m.Channal == channel);
            if (model == null)
                return;
            DevOperateRelevantMethod.Instance?.SendBlock(CurDevRel, model.RmsDrcsValue, IsCompressor ? CFunIndex.FUN_COMPRESSOR_SET : CFunIndex.FUN_EXTENDER_SET);
        }
        /// <summary>
        ///处理超时时间
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SliderTiemMethod(object sender, System.Timers.ElapsedEventArgs e)
        {
        }
        #endregion
        #region 功能
        /// <summary>
        /// 指令触发通道旁通
        /// </summary>
        /// <param name="SelectModel"></param>
        private void Bypass_Click(FunctionRmsDrcModel SelectModel)
        {
            if (SelectModel == null) return;
            // The channel's bypass block is looked up when it is first switched.
            SelectModel.BypassValue ??= (IsCompressor ? CurMess?.Get_Comp_Bypass_For_Type(ChannelType) : CurMess?.ExtendBypassList)?.GetValueOrDefault(SelectModel.Channal);
            SelectModel.Bypass = SelectModel.BypassValue?.Bypass?.BpValue != 1;
            BypassChangeMethod(SelectModel.Channal);
            Reset_Chart(SelectModel.RmsDrcsValue);
        }
        /// <summary>
        /// 更新图表
        /// </summary>
        /// <param name="data"></param>
        private void Reset_Chart(DevOperate.ProRmsDrc data)
        {
            if (data != null && data == SelectModel?.RmsDrcsValue)
                RaisePropertyChanged(nameof(Points));
        }

        /// <summary>
        /// The curve over the threshold range the chart maps: unchanged on one side of the threshold,
        /// scaled by the ratio on the other (above it for the compressor, below it for the expander).
        /// </summary>
        private System.Windows.Media.PointCollection Curve(RmsDrc drc)
        {
            if (drc == null) return new System.Windows.Media.PointCollection { new Point(0, 0) };
            float ratio = drc.Ratio > 0 ? drc.Ratio : 1;
            float low = drc.MinThreshold, high = drc.MaxThreshold, thrd = drc.Thrd;
            return IsCompressor
                ? new System.Windows.Media.PointCollection { new Point(low, low), new Point(thrd, thrd), new Point(high, thrd + (high - thrd) / ratio) }
                : new System.Windows.Media.PointCollection { new Point(low, thrd + (low - thrd) * ratio), new Point(thrd, thrd), new Point(high, high) };
        }
        #endregion
        #region
        /// <summary>
        /// 延展器图表中节点移动
        /// </summary>
        /// <param name="idx"></param>
        /// <param name="pos"></param>
        /// <param name="update"></param>
        public void Chart_PointMoved(int idx, System.Windows.Point pos, bool update)
        {
            if (SelectModel?.RmsDrcsValue?.RmsDrc == null)
                return;
            RmsDrc drc = SelectModel.RmsDrcsValue.RmsDrc;
            switch (idx)
            {
                //阈值（X轴坐标点）
                case 0:
                    Threshold = (float)pos.X;
                    return;
                //比率（阈值之外的点）
                case 1:
                    // The ratio is the point's input span from the threshold over its output span.
                    double output = pos.Y - drc.Thrd, input = pos.X - drc.Thrd;
                    if (output == 0) return;
                    drc.Ratio = LimitValueCheck((float)(IsCompressor ? input / output : output / input), drc.MaxRatio, drc.MinRatio);
                    break;
            }
            Reset_Chart(SelectModel.RmsDrcsValue);
            SliderChangeMethod(SelectModel.Channal);
        }
        /// <summary>
        /// The selected channel's threshold (dB), kept within its block's range and sent to the device.
        /// </summary>
        public float Threshold
        {
            get { return SelectModel?.RmsDrcsValue?.RmsDrc?.Thrd ?? 0; }
            set
            {
                RmsDrc drc = SelectModel?.RmsDrcsValue?.RmsDrc;
                if (drc == null) return;
                drc.Thrd = LimitValueCheck(value, drc.MaxThreshold, drc.MinThreshold);
                RaisePropertyChanged();
                Reset_Chart(SelectModel.RmsDrcsValue);
                SliderChangeMethod(SelectModel.Channal);
            }
        }
        /// <summary>
        /// 阀值、增益限制
        /// </summary>
        /// <param name="value"></param>
        /// <param name="max"></param>
        /// <param name="min"></param>
        /// <returns></returns>
        private float LimitValueCheck(float value, float max, float min)
        {
            // A bypassed model always gets 0. Otherwise the value is clamped into [min, max], and
            // the max check is applied first.
            return SelectModel.Bypass ? 0 : value > max ? max : value < min ? min : value;
        }
        #endregion


        /// <summary>
        /// 扩展器参数变化
        /// </summary>
        /// <param name="key"></param>
        /// <param name="data"></param>
        private void RmsDrcChangeMethod(string key, RmsDrcModel data)
        {
            //图表
            if (ExtenderList != null && key == SelectModel?.Channal)
                Reset_Chart(SelectModel.RmsDrcsValue);
        }
        /// <summary>
        /// 压限器BY功能开关变化: the channel's bypass block goes to the device in its block's set frame.
        /// </summary>
        /// <param name="channal"></param>
        private void BypassChangeMethod(string channal)
        {
            foreach (var extenderModel in ExtenderList)
            {
                if (channal == extenderModel.Channal)
                {
                    extenderModel.Bypass = extenderModel.Bypass;
                    if (extenderModel.BypassValue != null)
                        DevOperateRelevantMethod.Instance?.SendBlock(CurDevRel, extenderModel.BypassValue, IsCompressor ? CFunIndex.FUN_COMPRESSOR_SET : CFunIndex.FUN_EXTENDER_SET);
                }
            }
        }
    }
}
