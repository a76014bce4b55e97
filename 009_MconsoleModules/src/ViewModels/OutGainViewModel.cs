using DevOperate;
using Mconsole.Modules.ViewModels.FunctionModule;
using Prism.Commands;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Mconsole.Modules.ViewModels
{
    class OutGainViewModel : FunctionViewModelBase
    {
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
                    var model = this.GetSelect<OutPutGainViewModel>();
                    if (model != null)
                    {
                        Function_Method(model, ChannelFunction.Sync_History);
                    }
                    break;
                case EnumFunction.Sync_All:
                    Function_Method(null, ChannelFunction.Sync_ALL);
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
            OutPutGainList = new System.Collections.ObjectModel.ObservableCollection<OutPutGainViewModel>();
            //初始化输出增益Group绑定
            for (int i = 0; i < 4; i++)
            {
                string item = "Group" + (i + 1).ToString();
                // Groups are read through a dynamic indexer by name. A missing indexer or key
                // fails at runtime rather than at compile time.
                object value = (MainSwitchModel as dynamic)[item];
                if (value != null)
                {
                    AppCache.Write(item, value);
                    IniChannelGroup(item);
                }
            }
            //设备选择通道变化事件
            this.Events.SelectChannelEvent += Events_SelectChannelEvent;
            this.FuncCommand = new DelegateCommand<object>(Func_Event);
            base.InitTitle();
            //增益衰减等初始化
            FunctiongStatusInit();
            //监听通道功能改变消息
            this.Events.ChannelFunctionEvent += FunctiongStatusChangeMethod;
            this.GainLimitUpdate = new DelegateCommand<object>(ExecuteGainLimitUpdate);
        }
        /// <summary>
        /// 选中通道改变
        /// </summary>
        private void Events_SelectChannelEvent(string channel, Enum_Channel_Type channelType)
        {
            if (channelType == Enum_Channel_Type.Output)
            {
                SelectChannel = channel;
                // As on the input side, the lookup tries the channel key first, then the user
                // default, and GainLimitModel may end up null.
                GainLimitModel = AppCache.Read<GainLimitModel>(($"GainLimit_{_userId}_{SelectChannel}").StringPadLeft(26, '0'));
                if (GainLimitModel == null)
                    _logService.Warn($"输出通道[{SelectChannel}]没有默认器材增限制信息，使用标准器材默认限制信息！");
                GainLimitModel = GainLimitModel ?? AppCache.Read<GainLimitModel>(($"GainLimit_{_userId}_Default").StringPadLeft(26, '0'));
                if (GainLimitModel == null)
                    _logService.Warn($"通道[{SelectChannel}]没有标准器材增限制信息，使用常量默认限制信息！");
                //设置当前通道选中状态
                foreach (var item in OutPutGainList)
                {
                    item.SelectChannel = channel;
                    item.GainLimitModel = GainLimitModel;
                }
                // When some row has a multi-channel selection, all such rows are updated.
                // Otherwise only the row whose channel equals the selected one is updated.
                var modelList = OutPutGainList.FindALL<OutPutGainViewModel>(n => n.CurrentChannels.Count > 1);
                if (modelList.Count == 0)
                {
                    modelList = OutPutGainList.FindALL<OutPutGainViewModel>(n => n.Channel == channel);
                }
                // Rows whose source contains "IN," and whose model channel is the input
                // counterpart of the selected output pass their locked routing params to the
                // target rows.
                var routerModel = OutPutGainList.FindALL<OutPutGainViewModel>(n => n.Model.Source.Contains("IN,") && n.Model.Channel == channel.Replace("OUT", "IN"));
                routerModel.ForEach(m =>
                {
                    modelList.ForEach(n =>
                    {
                        n.InPutRouterParams.UpdateParamsWhoLocked(m.InPutRouterParams);
                    });
                });
                this.UIInvoke(() =>
                {
                    // This throws if no row matched, because modelList[0] is read without a count
                    // check.
                    TextChangeMethod(modelList[0].Channel);
                    //输出增益衰减参数更新
                    foreach (var item in modelList)
                    {
                        //增益
                        GainViewModel.Init(item.Model);
                        //衰减
                        JitterMethodControlsModel.Init(item.Model.JitterOffset, item.Model);
                    }
                    //脉宽限制
                    MainParameterModel.Init(GainLimitModel);
                });
            }
        }
        /// <summary>
        /// 增益复位指令
        /// </summary>
        private void OutGainViewModel_Reset()
        {
            var model = this.GetSelect<OutPutGainViewModel>();
            if (model != null)
            {
                if (model.CurrentChannels.Count > 1)
                {
                    // This is the same 4-byte group mask as the input reset. Channel n sets bit
                    // n%8 of element 3 - n/8, and channels of 32 or more throw.
                    var channelList = new List<byte> { 0x00, 0x00, 0x00, 0x00 }; //4个字节，默认00000000，当通道选中为1时置1,否则为0
                    model.CurrentChannels.ForEach((i) =>
                    {
                        (byte index, _) = byte.TryParse(i.Split('-')[1], out byte result) ? ((byte)(result - byte.MinValue), true) : (byte.MaxValue, false);
                        if (index < 100)
                            channelList[3 - (index / 8)] += (byte)Math.Pow(2, index % 8);
                    });
                    //重置组增益
                    this.GetClient().ObtainApi<IQSC50Provider>(p => p.OutputGainReset(new Priority_Output { GroupBit = channelList })).Submit();
                }
                else
                {
                    //重置通道增益
                    this.GetClient().ObtainApi<IQSC50Provider>(p => p.OutputGainReset(model.Model)).Submit();
                }
            }
        }
        /// <summary>
        /// 通道增益组点击
        /// </summary>
        /// <param name="index">点击的Group</param>
        /// <param name="chan">此Group对应的通道号</param>
        private void GroupClick(int index, string chan)
        {
            _logService.Debug($"{chan}通道绑定成组；Group{index + 1}");
            if (OutPutGainList != null && OutPutGainList.Count >= 1)
            {
                // Only a click on the first selected group in the cached output bitmask switches
                // the channel view.
                if (GetFirstBitIndex(AppCache.Read<byte[]>("Group_OutPut_SelectBit")) == index)
                {
                    ChannelChange("输出");
                }
            }
        }
        /// <summary>
        /// 第一个选中Group对应的index
        /// </summary>
        /// <param name="group"></param>
        /// <returns></returns>
        private int GetFirstBitIndex(byte[] group)
        {
            // BitArray numbers bits from bit 0 of byte 0 upwards. The scan starts from the last
            // byte's low bit and counts down from Length-1, so the first set bit found there
            // returns the descending counter, not its BitArray position. For example, with two
            // bytes and only bit 8 set, the result is 15. When no bit is set, the result is 0, the
            // same as for group 0. A null array throws.
            var bitArray = new System.Collections.BitArray(group);
            var groupNumInt = bitArray.Length - 1;
            for (var i = group.Length - 1; i >= 0; i--)
            {
                for (var k = 0; k < 8; k++)
                {
                    if (bitArray[k + 8 * i])
                    {
                        return groupNumInt;
                    }
                    groupNumInt--;
                }
            }
            groupNumInt = 0;
            return groupNumInt;
        }
        /// <summary>
        /// 更改标题
        /// </summary>
        /// <param name="channel"></param>
        private void TextChangeMethod(string channel)
        {
            foreach (var item in OutPutGainList)
            {
                item.SelectChannel = SelectChannel;
            }
            var model = GetSelections<OutPutGainViewModel>();
            if (model != null)
            {
                //衰减设定输出维持禁用，指向输入
                foreach (var item in from n in OutPutGainList
                                     where n.CurrentChannels.Count > 1
                                     where n.Model.Source.Contains("IN,")
                                     from m in model
                                     where m.Model.Channel == n.Model.Channel.Replace("OUT", "IN")
                                     select n)
                {
                    item.InPutRouterParams.UpdateParamsWhoLocked(model[0].InPutRouterParams);
                }
                bool linkageChecked = AppCache.Read<bool>(AppConstant.OUTPUT_LINKAGE_KEY);//获取联动情况
                // With one selection, the title is built and the attenuation is locked only when
                // output linkage is on. With several selections, each row is initialised with the
                // extra false flag.
                if (model.Count == 1)
                {
                    Title = hardwareAddress + AppConstant.SPLICED_SYMBOL + channel;
                    //增益
                    GainViewModel.Init(model[0].Model);
                    //衰减
                    JitterMethodControlsModel.Init(model[0].Model.JitterOffset, model[0].Model);
                    //选中模式下衰减联动，不锁定
                    if (!linkageChecked)
                    {
                        JitterMethodControlsModel.SetLocked(false);
                    }
                    else
                    {
                        JitterMethodControlsModel.SetLocked(model[0].Model);
                    }
                }
                else
                {
                    foreach (var item in model)
                    {
                        //增益
                        GainViewModel.Init(item.Model, false);
                        //衰减
                        JitterMethodControlsModel.Init(item.Model.JitterOffset, item.Model, false);
                        //选中模式下衰减联动，不锁定
                        if (!linkageChecked)
                        {
                            JitterMethodControlsModel.SetLocked(false);
                        }
                        else
                        {
                            // Locking always follows model[0], not the row currently in the loop.
                            JitterMethodControlsModel.SetLocked(model[0].Model, false);
                        }
                    }
                }
            }
        }
        #endregion
        #region 增益滑块
        /// <summary>
        /// 滑块更改动作处理
        /// </summary>
        /// <param name="channel">滑块所在的通道</param>
        private void SliderChangeMethod(string channel)
        {
            if (string.IsNullOrWhiteSpace(channel) || !channel.Contains("OUT"))
                return;
            var waring_Channel = "";
            var sliderChanel = "";
            var outGainViewModels = OutPutGainList;
            OutPutGainViewModel model = null;
            if (outGainViewModels.Any())
            {
                //找出报警通道对应的viewmodel，高亮报警颜色
                model = outGainViewModels.FirstOrDefault(m => m.Channel == channel);
                if (model != null)
                {
                    var outGainViewModelList = model.CurrentChannels;
                        if (outGainViewModelList.Any())
                        {
                            sliderChanel = outGainViewModelList[0];
                            waring_Channel = outGainViewModelList[0];
                        }

                        // The alarm arms after more than three slider errors and then lists every
                        // channel of the row.
                        if (model.SliderModel.SliderValueErrorTime > 3)
                        {
                            model.SliderModel.EnableTimingControl = true;
                            waring_Channel = string.Join(",", outGainViewModelList);
                        }
                    } 
                
            }

            //静音模式下通道播音滑块联动
            var inputLinkage = AppCache.Read<bool>(AppConstant.INPUT_LINKAGE_KEY);
            var outputLinkage = AppCache.Read<bool>(AppConstant.OUTPUT_LINKAGE_KEY);
            // This keeps at most one output entry in the shared alarm list while leaving input
            // entries in place.
            AppCache.Get<List<string>>(AppConstant.ALARM_CHANEL).RemoveAll(c => c.Contains("OUT"));
            AppCache.Get<List<string>>(AppConstant.ALARM_CHANEL).Add(waring_Channel);
            TimeHandel.GetInstance.ReTimingStart(1000, BtnStatus, AppCache.Get<List<string>>(AppConstant.ALARM_CHANEL));
            if (inputLinkage && outputLinkage)
            {
                // The OUT channel is paired with the matching IN name. Detaching the handler
                // during the write stops the linked slider from calling back into this method.
                var linkage = outGainViewModels.FirstOrDefault(c => c.Channel == sliderChanel.Replace("OUT", "IN"));
                if (linkage != null && model != null)
                {
                    linkage.SliderModel.GainValueChanged -= SliderChangeMethod;
                    linkage.SliderModel.GainValue = model.SliderModel.GainValue;
                    linkage.SliderModel.GainValueChanged += SliderChangeMethod;
                }
            }

        }
        /// <summary>
        ///处理超时时间
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SliderTiemMethod(object sender, System.Timers.ElapsedEventArgs e)
        {
            // The query is lazy and runs again in the loop below. Each armed row gives one roughly
            // one-second alert and is then disarmed.
            var warningModels = OutPutGainList.Where(c => c.SliderModel.EnableTimingControl == true);
            if (warningModels.Any())
            {
                AudioHelper.InitIQWave(Audio.GainLimitWarning, false);
                AudioHelper.Loop = true;
                AudioHelper.PlaySound();
                var thread = new System.Threading.Thread(() =>
                {
                    System.Threading.Thread.Sleep(1000);
                    AudioHelper.Loop = false;
                    AudioHelper.StopSound();
                });
                thread.Start();
            }
            foreach (var i in warningModels)
            {
                i.SliderModel.TimingControl = true;
                i.SliderModel.EnableTimingControl = false;
            }
        }
        #endregion
        #region 输入增益选择
        /// <summary>
        /// 增益包选择后触发请求
        /// </summary>
        /// <param name="model"></param>
        private void InPutGainSelected_Method(GainViewModelBase model)
        {
            Function_Method(model as OutPutGainViewModel, ChannelFunction.Sync_History);
        }
        /// <summary>
        /// 输入增益指令
        /// </summary>
        /// <param name="model"></param>
        /// <param name="channelFunction"></param>
        private void Function_Method(OutPutGainViewModel model, ChannelFunction channelFunction)
        {
            #region 回显赋值
            switch (channelFunction)
            {
                case ChannelFunction.Sync_History:
                    if (model != null)
                    {
                        // The index is derived as on the input side: floor(log2) + 1 for a single
                        // channel, or 1 plus the sum of the parsed values for several. A missing
                        // or zero value keeps it at 1.
                        ulong index = 1;
                        if (model.CurrentChannels.Count == 1)
                        {
                            (ulong num, bool result) = ulong.TryParse(string.Join("-", model.CurrentChannels).Split('-')[1], out ulong res) ? (res, true) : (0, false);//通道
                            if (num != 0)
                                index = (ulong)(Math.Log(num) / Math.Log(2) + 1);
                        }
                        else
                        {
                            foreach (var each in model.CurrentChannels)
                            {
                                (ulong num, bool result) = ulong.TryParse(each.Split('-')[1], out ulong res) ? (res, true) : (0, false);//通道
                                index = index + num;
                            }
                        }
                        _logService.Debug($"通道【{model.CurrentChannels.FirstOrDefault()}】点击查询历史");
                        this.GetClient().ObtainApi<IQSC50Provider>(p => p.OutputGainRead(index)).
                            OnSucceed(res =>
                            {
                                _logService.Debug($"通道已完成读取；{res.ReadData()}");
                                this.UIInvoke(() =>
                                {
                                    // The title is rebuilt only when it no longer matches the
                                    // first row's channel. This throws on an empty list.
                                    var chan = hardwareAddress + AppConstant.SPLICED_SYMBOL + OutPutGainList.FirstOrDefault().Channel;

                                    if (Title != chan)
                                        TextChangeMethod(model.Model.Channel);
                                    //增益
                                    GainViewModel.Init(model.Model);
                                    //衰减
                                    JitterMethodControlsModel.Init(model.Model.JitterOffset, model.Model);
                                });
                            }).Submit();
                    }
                    break;
                case ChannelFunction.Sync_ALL:
                    _logService.Debug($"输出增益全选");
                    this.GetClient().ObtainApi<IQSC50Provider>(p => p.OutputGainGlobalRead(AppCache.Read<byte[]>("Group_OutPut_SelectBit"))).
                    OnSucceed(res =>
                    { }).Submit();
                    break;
            }
            #endregion
        }
        #endregion
        #region 功能
        /// <summary>
        /// 通道旁通开关变化方法
        /// </summary>
        /// <param name="param"></param>
        public void FunctiongStatusChangeMethod(Enum_Bypass_Type param)
        {
            // Only the gate switch applies to output gain rows.
            if (param == Enum_Bypass_Type.Gate)
            {
                this.UIInvoke(() =>
                {
                    foreach (var item in OutPutGainList.FindALL<OutPutGainViewModel>())
                    {
                        MethodChange(param, GetChannelStatus(param, item), item);
                    }
                });
            }
        }
        /// <summary>
        /// 获取通道功能开关传入值
        /// </summary>
        /// <param name="param"></param>
        /// <param name="item"></param>
        private bool GetChannelStatus(Enum_Bypass_Type param, OutPutGainViewModel item)
        {
            string parameterName;
            switch (param)
            {
                case Enum_Bypass_Type.Gate:
                    parameterName = "Gate";
                    break;
                default:
                    parameterName = "";
                    break;
            }
            var model = item.BypassParameterList.FindALL<BypassViewModel>(i => i.Type.ToString() == parameterName);
            // A missing bypass entry counts as on. "关" means off.
            return model.Any() ? model.Select(i => i.CloseOpen == "关" ? false : true).FirstOrDefault() : true;
        }
        /// <summary>
        /// 通道功能初始化
        /// </summary>
        public void FunctiongStatusInit()
        {
            //开关绑定
            this.UIInvoke(() =>
            {
                foreach (var item in OutPutGainList)
                {
                    item.IsChecked = GetChannelStatus(item.FunctionStatus, item);
                }
            });
        }
        /// <summary>
        /// 增益限制
        /// </summary>
        private void ExecuteGainLimitUpdate(object obj)
        {
            // The output bounds are LineOutGainMax and AnalogLineOutGainMin, and they need a
            // non-null GainLimitModel.
            OutPutGainList.ForEach(i => GainLimitCheck(i.SliderModel, GainLimitModel.LineOutGainMax, GainLimitModel.AnalogLineOutGainMin));

        }

        protected override void OnPresetLocChanged_Action()
        {
            //预置
            IsPresetLocation = PresetLocationVM.IsActive;
            if (!IsPresetLocation)
            {
                this.UIInvoke(() =>
                {
                    if (IsPreset)
                    {
                        foreach (var item in from i in OutPutGainList
                                             where !i.IsLocked
                                             where i.IsDisabled
                                             select i)
                        {
                            // Removing a disabled row's channel changes the shared SelectChannels
                            // list, which the rows processed after it then copy.
                            SelectChannels.RemoveAll(x => x.SelectChannel == item.Channel);
                            item.CurrentChannels = SelectChannels.Select(x => x.Index).ToList();
                            item.IsSelectEnabled = IsPreset;
                        }
                    }
                    else
                    {
                        foreach (var item in OutPutGainList)
                        {
                            item.CurrentChannels = SelectChannels.Select(x => x.Index).ToList();
                            item.IsSelectEnabled = false;
                        }
                    }
                });
            }
        }
        #endregion
    }
}
