using DevOperate;
using Mconsole.Commom;
using Mconsole.Commom.Enums;
using Mconsole.Modules.ViewModels.FunctionModule;
using Mconsole.Services;
using Prism.Commands;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Mconsole.Modules.ViewModels
{
    /// <summary>
    /// The output gains of the current device as gain strips (OutPutGainList): a strip's gain typed
    /// in goes to the device within its limit (TypedGainCommand), a strip clicked is picked, a picked
    /// strip or all of them are read back from the device, a reset sends 0 dB to the picked one, and
    /// a strip's group button puts its channel in that group.
    /// </summary>
    public class OutGainViewModel : FunctionViewModelBase
    {
        /// <summary>The panel on the current device's outputs.</summary>
        public OutGainViewModel()
        {
            ChannelType = Enum_Channel_Type.Out;
            CreateData();
        }

        /// <summary>The channel selected on the device (its output channels).</summary>
        public string SelectChannel { get; set; }

        #region 增益
        /// <summary>
        /// 输出增益集合
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<OutPutGainViewModel> OutPutGainList { get; set; }
        /// <summary>
        /// 增益限制更新命令
        /// </summary>
        public DelegateCommand<object> GainLimitUpdate { get; private set; }

        public bool IsContextMenuEnabled { get; set; } = true;
        /// <summary>
        /// 功能命令
        /// </summary>
        public DelegateCommand<object> FuncCommand { get; private set; }

        private void Func_Event(object sender)
        {
            switch ((EnumFunction)sender)
            {
                case EnumFunction.Sync_History:
                    var model = OutPutGainList.FirstOrDefault(p => p.IsSelected);
                    if (model != null)
                    {
                        Function_Method(model, EnumFunction.Sync_History);
                    }
                    break;
                case EnumFunction.Sync_All:
                    Function_Method(null, EnumFunction.Sync_All);
                    break;
                case EnumFunction.Reset:
                    OutGainViewModel_Reset();
                    break;
            }
        }
        #endregion
        #region 通用功能
        public override void CreateData()
        {
            // One strip per output gain of the device, named by its channel name block, with its limit.
            OutPutGainList = new System.Collections.ObjectModel.ObservableCollection<OutPutGainViewModel>((CurMess?.Gain_Out_List ?? new Dictionary<string, ProGain>()).Select(item => new OutPutGainViewModel
            {
                channel = item.Key,
                GainValue = item.Value,
                Chanel_Name = CurMess.Out_ChannelNames?.GetValueOrDefault(item.Key),
                GainLimit = CurMess.Gain_Limit_Out_List?.GetValueOrDefault(item.Key),
                GroupClickAction = GroupClick,
            }));
            foreach (OutPutGainViewModel model in OutPutGainList)
                model.SelectedEvent += InPutGainSelected_Method;
            //设备选择通道变化事件
            if (CurMess?.Events != null)
                CurMess.Events.SelectChannelEvent += Events_SelectChannelEvent;
            this.FuncCommand = new DelegateCommand<object>(Func_Event);
            this.GainLimitUpdate = new DelegateCommand<object>(ExecuteGainLimitUpdate);
        }

        /// <summary>The closed panel no longer follows the device's channel selection.</summary>
        public override void Dispose()
        {
            base.Dispose();
            if (CurMess?.Events != null)
                CurMess.Events.SelectChannelEvent -= Events_SelectChannelEvent;
        }
        /// <summary>
        /// 选中通道改变
        /// </summary>
        private void Events_SelectChannelEvent(string channel, Enum_Channel_Type channelType)
        {
            if (channelType == Enum_Channel_Type.Out)
            {
                SelectChannel = channel;
                TextChangeMethod(channel);
            }
        }
        /// <summary>A strip clicked is the selected one (Read and Reset act on it).</summary>
        protected override void ViewToChannelSelect(string channel)
        {
            Events_SelectChannelEvent(channel, Enum_Channel_Type.Out);
        }
        /// <summary>
        /// 增益复位指令
        /// </summary>
        private void OutGainViewModel_Reset()
        {
            var model = OutPutGainList.FirstOrDefault(p => p.IsSelected);
            if (model?.GainValue?.Gain != null)
            {
                //重置通道增益
                model.GainValue.Gain.Value = 0;
                DevOperateRelevantMethod.Instance?.SendGain(CurDevRel, model.GainValue);
            }
        }
        /// <summary>
        /// 通道增益组点击
        /// </summary>
        /// <param name="index">点击的Group</param>
        /// <param name="chan">此Group对应的通道号</param>
        private void GroupClick(int index, string chan)
        {
            AppHelper.LogHelper.Info.AddLogStr($"{chan}通道绑定成组；Group{index + 1}");
            // The channel joins the group the strips read their group name from.
            if (!Dictionaries.curGroupAPChannel.TryGetValue($"Group{index + 1}", out List<string> channels))
                Dictionaries.curGroupAPChannel[$"Group{index + 1}"] = channels = new List<string>();
            if (!channels.Contains(chan))
                channels.Add(chan);
        }
        /// <summary>
        /// 更改标题: the strip of the selected channel is marked selected.
        /// </summary>
        /// <param name="channel"></param>
        private void TextChangeMethod(string channel)
        {
            foreach (var item in OutPutGainList)
            {
                item.IsSelected = item.channel == SelectChannel;
            }
        }
        #endregion
        #region 增益滑块
        /// <summary>
        /// 滑块更改动作处理: the strip's gain, held within its limit, goes to the device.
        /// </summary>
        /// <param name="channel">滑块所在的通道</param>
        private void SliderChangeMethod(string channel)
        {
            TypedGain(OutPutGainList?.FirstOrDefault(m => m.channel == channel)?.GainValue);
        }
        #endregion
        #region 输入增益选择
        /// <summary>
        /// 增益包选择后触发请求
        /// </summary>
        /// <param name="model"></param>
        private void InPutGainSelected_Method(GainViewModelBase model)
        {
            Function_Method(model as OutPutGainViewModel, EnumFunction.Sync_History);
        }
        /// <summary>
        /// 输入增益指令: the strip's gain (or every strip's) is read back from the device; the
        /// answer replaces what the strip shows.
        /// </summary>
        /// <param name="model"></param>
        /// <param name="channelFunction"></param>
        private void Function_Method(OutPutGainViewModel model, EnumFunction channelFunction)
        {
            #region 回显赋值
            switch (channelFunction)
            {
                case EnumFunction.Sync_History:
                    if (model != null)
                    {
                        AppHelper.LogHelper.Info.AddLogStr($"通道【{model.channel}】点击查询历史");
                        DevOperateRelevantMethod.Instance?.ReadGain(CurDevRel, model.GainValue);
                    }
                    break;
                case EnumFunction.Sync_All:
                    AppHelper.LogHelper.Info.AddLogStr($"输出增益全选");
                    foreach (OutPutGainViewModel item in OutPutGainList)
                        DevOperateRelevantMethod.Instance?.ReadGain(CurDevRel, item.GainValue);
                    break;
            }
            #endregion
        }
        #endregion
        #region 功能
        /// <summary>
        /// 增益限制: each strip shows its channel's limit and its gain is held within it (a gain
        /// moved goes to the device).
        /// </summary>
        private void ExecuteGainLimitUpdate(object obj)
        {
            OutPutGainList.ToList().ForEach(i => GainLimitCheck(i, i.GainLimit));
        }

        private void GainLimitCheck(OutPutGainViewModel model, ProGainLimit limit)
        {
            if (limit?.Limit == null || model.GainValue?.Gain == null) return;
            model.MaxGainLimit = limit.Limit.MaxGainLimit;
            model.MinGainLimit = limit.Limit.MinGainLimit;
            float value = model.GainValue.Gain.Value;
            if (value > model.MaxGainLimit || value < model.MinGainLimit)
                SliderChangeMethod(model.channel);
        }
        #endregion
    }
}
