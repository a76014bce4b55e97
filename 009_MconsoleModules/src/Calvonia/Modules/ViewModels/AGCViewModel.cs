using DevOperate;
using Mconsole.Modules.ViewModels;
using Mconsole.Services;
using Prism.Commands;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Timers;
using System.Windows;
using AGCModel = Calvonia.Modules.Models.FunctionModule.AGCModel;

namespace Calvonia.Modules.ViewModels
{
    /// <summary>
    /// AGC panel (key "AGC" + channel): the device's AGC blocks; the chart's point sets the selected
    /// channel's thresholds, which go to the device.
    /// </summary>
    public class AGCViewModel : FunctionViewModelBase
    {
        public AGCViewModel(string key, Enum_Channel_Type type)
        {
            Key = key;
            ChannelType = type;
            CreateData();
        }

        #region Property
        public ObservableCollection<AGCModel> AGCList { get; set; } = new ObservableCollection<AGCModel>();
        /// <summary>The channel picked in the list: picking one selects it as the device's channel selection does.</summary>
        public AGCModel SelectModel { get => selectModel; set => SelectChangeEvent(value); }
        private AGCModel selectModel = new AGCModel();

        public string ChannelName { get; set; } = "输入";

        #endregion

        #region DelegateCommand
        public DelegateCommand<AGCModel> BypassCommand { get; private set; }


        #endregion

        #region Method

        public override void CreateData()
        {
            AGCList = new ObservableCollection<AGCModel>((CurMess?.AGCList ?? new()).Select(item => new AGCModel { Channal = item.Key, AGC = item.Value }));
            SelectChangeEvent(AGCList.FirstOrDefault(item => Key == "AGC" + item.Channal) ?? AGCList.FirstOrDefault());
            BypassCommand = new DelegateCommand<AGCModel>(Bypass_Click);

        }
        /// <summary>
        /// A channel picked on the device selects its AGC.
        /// </summary>
        protected override void DevSelectChannelEvent(string channel)
        {
            SelectChangeEvent(AGCList.FirstOrDefault(item => item.Channal == channel));
        }
        //界面数据赋值
        private void SelectChangeEvent(AGCModel data)
        {
            if (data == null) return;
            selectModel = data;
            ChannelName = data.Channal;
            RefreshView();
        }

        /// <summary>
        /// The selected channel's target threshold, kept within its block's range and sent to the device.
        /// </summary>
        public float TargetThrd
        {
            get { return SelectModel?.AGC?.AGC?.TargetThrd ?? 0; }
            set
            {
                AGC agc = SelectModel?.AGC?.AGC;
                if (agc == null) return;
                agc.TargetThrd = LimitValueCheck(value, agc.MaxTargetThrd, agc.MinTargetThrd);
                SliderChangeMethod(SelectModel.Channal);
            }
        }

        //控件值变化事件
        private void SliderChangeMethod(string channel)
        {
            AGCModel model = AGCList.FirstOrDefault(item => item.Channal == channel);
            if (model == null) return;
            DevOperateRelevantMethod.Instance?.SendBlock(CurDevRel, model.AGC, CFunIndex.FUN_AGC_SET);
            this.RefreshView();

        }
        //控件变化计时器事件
        private void SliderTiemMethod(object sender, ElapsedEventArgs e)
        {
        }

        #region 对应3个参数的Bypass
        private void Bypass_Click(AGCModel SelectModel)
        {
            if (SelectModel == null) return;
            // The channel's bypass block is looked up when it is first switched.
            SelectModel.BypassValue ??= CurMess?.AGCBypassList?.GetValueOrDefault(SelectModel.Channal);
            if (SelectModel.BypassValue != null)
                SelectModel.BypassValue.Bypass.BpValue = SelectModel.BypassValue.Bypass.BpValue == 0 ? 1u : 0u;
            BypassChangeMethod(SelectModel.Channal);
        }
        #endregion

        #region 折点图表操作
        private void Reset_Chart(ProAGC data)
        {
        }
        /// <summary>
        /// The point's X is the level where the AGC starts (attack threshold), its Y the level it
        /// holds (target threshold).
        /// </summary>
        public void Chart_PointMoved(int idx, Point pos, bool update)
        {
            AGC agc = SelectModel?.AGC?.AGC;
            if (agc == null) return;
            agc.AttackThrd = LimitValueCheck((float)pos.X, agc.MaxAttackThrd, agc.MinAttackThrd);
            TargetThrd = (float)pos.Y;
        }
        #region 各控件变化后的参数合法性验证
        /// <summary>
        /// Clamps into [min, max]; for example 12 with max 10 and min 0 gives 10. When min &gt; max
        /// the second check wins and min is returned.
        /// </summary>
        private float LimitValueCheck(float value, float max, float min)
        {


            //处理可能超出控件数值范围的值
            if (value > max)
            {
                value = max;//设定为滑块上限值
            }

            if (value < min)
            {
                value = min;//设定为滑块下限值
            }

            return value;
        }
        #endregion

        #endregion

        #region 设备上参数变化后的更新操作

        private void RmsDrcChangeMethod(string key, DevOperate.AGCModel data)
        {
        }

        /// <summary>The channel's bypass block goes to the device in the AGC's set frame.</summary>
        private void BypassChangeMethod(string channal)
        {
            ProBypass bypass = AGCList.FirstOrDefault(item => item.Channal == channal)?.BypassValue;
            if (bypass != null)
                DevOperateRelevantMethod.Instance?.SendBlock(CurDevRel, bypass, CFunIndex.FUN_AGC_SET);
            RefreshView();
        }
        #endregion



        #endregion
    }
}
