/*
 * Runs the input gain panel: CreateData builds InPutGainList, caches up to four channel groups and
 * subscribes to the device's input channel selection. On a selection it reads a gain limit from
 * AppCache, falling back to a default key, and hands it to every strip and to MainParameterModel
 * on the UI thread. FuncCommand sends read-back or reset requests through
 * GetClient().ObtainApi<IQSC50Provider>, each built from the strips' CurrentChannels.
 * SliderChangeMethod records alarm channels in AppCache and restarts a one-second timer, while
 * Timer_Event counts down each strip's slider error count that SliderChangeMethod compares against
 * 3 and SliderTiemMethod sounds the warning.
 */
using DevOperate;
using Mconsole.Commom;
using Mconsole.Modules.ViewModels.FunctionModule;
using Prism.Commands;
using Prism.Events;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Mconsole.Modules.ViewModels
{
    /// <summary>
    /// Input-side gain panel whose strips share one GainLimitModel and whose group and alarm state
    /// lives in AppCache rather than in fields.
    /// </summary>
    public class InGainViewModel : FunctionViewModelBase
    {
        #region 增益
        /// <summary>
        /// 输入增益集合
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<InPutGainViewModel> InPutGainList { get; set; }
        /// <summary>
        /// 功能命令
        /// </summary>
        public DelegateCommand<object> FuncCommand { get; private set; }
        /// <summary>
        /// 增益限制更新命令
        /// </summary>
        public DelegateCommand<object> GainLimitUpdate { get; private set; }

        /// <summary>
        /// The command parameter must unbox to EnumFunction; any value other than the three cases
        /// below does nothing.
        /// </summary>
        private void Func_Event(object sender)
        {
            switch ((EnumFunction)sender)
            {
                case EnumFunction.Sync_History:
                    // Read-back needs a selected strip; with none, no request is sent.
                    var model = this.GetSelect<InPutGainViewModel>();
                    if (model != null)
                    {
                        Function_Method(model, ChannelFunction.Sync_History);
                    }
                    break;
                case EnumFunction.Sync_All:
                    // No strip is passed because Sync_ALL reads every channel through the cached
                    // group bitmask.
                    Function_Method(null, ChannelFunction.Sync_ALL);
                    break;
                case EnumFunction.Reset:
                    InGainViewModel_Reset();
                    break;
            }
        }
        #endregion
        #region 通用功能
        /// <summary>
        /// Steps run in order: groups cached, selection handler attached, FuncCommand created,
        /// title set, strip switches initialised from their bypass lists, channel function handler
        /// attached, then GainLimitUpdate created.
        /// </summary>
        public override void CreateData()
        {
            InPutGainList = new System.Collections.ObjectModel.ObservableCollection<InPutGainViewModel>();
            //初始化通道Group
            for (int i = 0; i < 4; i++)
            {
                // Groups are named Group1 to Group4; only those MainSwitchModel returns are
                // written to AppCache under that same name before IniChannelGroup is called with
                // it.
                string item = "Group" + (i + 1).ToString();
                var group = MainSwitchModel.GetChannelGroup(item);
                if (group != null)
                {
                    AppCache.Write(item, group);
                    IniChannelGroup(item);
                }
            }
            //设备选择通道变化事件
            base.Events.SelectChannelEvent += ((channel, type) =>
            {
                // Selections on other channel types are ignored.
                if (type == Enum_Channel_Type.Input)
                {
                    SelectChannel = channel; //选中通道
                    // The channel key is tried first, then the user's default key; if both reads
                    // give null, GainLimitModel stays null and is still handed on below.
                    GainLimitModel = AppCache.Read<GainLimitModel>(($"GainLimit_{_userId}_{SelectChannel}").StringPadLeft(26, '0'));
                    if (GainLimitModel == null)
                        _logService.Warn($"输入通道[{SelectChannel}]没有默认器材增限制信息，使用标准器材默认限制信息！");
                    GainLimitModel = GainLimitModel ?? AppCache.Read<GainLimitModel>(($"GainLimit_{_userId}_Default").StringPadLeft(26, '0'));
                    if (GainLimitModel == null)
                        _logService.Warn($"通道[{SelectChannel}]没有标准器材增限制信息，使用常量默认限制信息！");
                    //设置当前通道选中状态
                    foreach (var item in InPutGainList)
                    {
                        // Every strip gets the same selected channel and the same limit object, so
                        // a later change to that object is seen by all strips.
                        item.SelectChannel = channel;
                        item.GainLimitModel = GainLimitModel;
                    }
                    // The title is rebuilt from the first strip's Model, not from the selected
                    // channel.
                    this.UIInvoke(() =>
                    {
                        Title = InputChanged(InPutGainList.FirstOrDefault().Model);
                        //脉宽限制
                        MainParameterModel.Init(GainLimitModel);
                    });
                }
            });
            this.FuncCommand = new DelegateCommand<object>(Func_Event);
            base.InitTitle();
            //初始化通道功能
            FunctiongStatusInit();
            //监听通道功能改变消息
            this.Events.ChannelFunctionEvent += FunctiongStatusChangeMethod;
            // GainLimitUpdate re-checks every slider against the limit loaded by the last input
            // selection.
            this.GainLimitUpdate = new DelegateCommand<object>(ExecuteGainLimitUpdate);
        }
        /// <summary>
        /// 通道通用输入变化
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        private string InputChanged(Priority_Input model)
        {
            // Every sub-panel is initialised from the same Priority_Input; the attenuation panel
            // also gets its JitterOffset.
            this.UIInvoke(() =>
            {
                //输入增益属性
                InputGainViewModel.Init(model);
                //衰减
                JitterMethodControlsModel.Init(model.JitterOffset, model);
                //延时
                InputDelayViewModel.Init(model);
                //相位
                InputPhaseViewModel.Init(model);
                //比较限制
                CompLimitVModel.Init(model);
                //UMT比较限制
                UmtCompLimitVModel.Init(model);
            });
            // The returned title puts the channel, GetMetal and GetEndMode into fixed text.
            return $"{model.Channel}(总装)模拟{model.GetMetal}输入{model.GetEndMode}";//通道标题
        }
        /// <summary>
        /// 选中通道改变
        /// </summary>
        private void Events_SelectChannelEvent(string channel, Enum_Channel_Type channelType)
        {
        }
        public override void Dispose()
        {
        }
        /// <summary>
        /// 界面重置
        /// </summary>
        private void InGainViewModel_Reset()
        {
            // Reset acts on the selected strip: several channels reset as a group mask, a single
            // one resets that strip's Model.
            var model = this.GetSelect<InPutGainViewModel>();
            if (model != null)
            {
                if (model.CurrentChannels.Count > 1)
                {
                    var channelList = new List<byte> { 0x00, 0x00, 0x00, 0x00 }; //4个字节，默认00000000，当通道选中为1时置1,否则为0
                    // Each channel name is split at '-' and its second part parsed as the bit
                    // number; for example "IN-10" gives index 10, so byte 3 - 10/8 = 2 gains
                    // 2^(10%8) = 4, and byte 3 holds bits 0 to 7 while byte 0 holds bits 24 to 31.
                    // An unparseable number becomes 255 and is skipped by the check below.
                    model.CurrentChannels.ForEach((i) =>
                    {
                        (byte index, _) = byte.TryParse(i.Split('-')[1], out byte result) ? ((byte)(result - byte.MinValue), true) : (byte.MaxValue, false);
                        // Only numbers under 32 pass this check, so 3 - index/8 stays within the
                        // four bytes. The bits are added with += rather
                        // than OR-ed, so a channel listed twice adds its bit twice and carries
                        // into the next bit.
                        if (index < 32)
                            channelList[3 - (index / 8)] += (byte)Math.Pow(2, index % 8);
                    });
                    //重置组增益
                    this.GetClient().ObtainApi<IQSC50Provider>(p => p.InputGainReset(new Priority_Input { GroupBit = channelList })).Submit();
                }
                else
                {
                    //重置通道增益
                    this.GetClient().ObtainApi<IQSC50Provider>(p => p.InputGainReset(model.Model)).Submit();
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
            // The log shows the group as index + 1, so index 0 is Group1; the channel change runs
            // only when at least one strip exists.
            _logService.Debug($"{chan}通道绑定成组；Group{index + 1}");
            if (InPutGainList != null && InPutGainList.Count >= 1)
            {
                ChannelChange(chan);
            }
        }
        #endregion
        #region 通道功能
        /// <summary>
        /// 增益包选择后触发请求
        /// </summary>
        /// <param name="model"></param>
        private void InPutGainSelected_Method(GainViewModelBase model)
        {
            // The as cast turns any other GainViewModelBase into null, which Sync_History ignores.
            Function_Method(model as InPutGainViewModel, ChannelFunction.Sync_History);
        }
        /// <summary>
        /// 输入增益指令
        /// </summary>
        /// <param name="model"></param>
        /// <param name="channelFunction"></param>
        private void Function_Method(InPutGainViewModel model, ChannelFunction channelFunction)
        {
            #region 回显赋值
            switch (channelFunction)
            {
                case ChannelFunction.Sync_History:
                    if (model != null)
                    {
                        // The index starts at 1. A single nonzero channel value becomes
                        // floor(log2(num)) + 1, so 1 gives 1, 8 gives 4 and 12 gives 4. With
                        // several channels, the parsed values are summed from zero, so
                        // channels 2 and 4 give 6.
                        ulong index = 1;
                        if (model.CurrentChannels.Count == 1)
                        {
                            (ulong num, bool result) = ulong.TryParse(string.Join("-", model.CurrentChannels).Split('-')[1], out ulong res) ? (res, true) : (0, false);//通道
                            // A zero or unparseable channel number leaves index at 1; Join then
                            // Split on a single entry is the same as splitting that entry.
                            if (num != 0)
                                index = (ulong)(Math.Log(num) / Math.Log(2) + 1);
                        }
                        else
                        {
                            // Unparseable parts count as 0 in the sum, so "IN-2" and "IN-x" give
                            // 2.
                            index = 0;
                            foreach (var each in model.CurrentChannels)
                            {
                                (ulong num, bool result) = ulong.TryParse(each.Split('-')[1], out ulong res) ? (res, true) : (0, false);//通道
                                index = index + num;
                            }
                        }
                        _logService.Debug($"通道【{model.CurrentChannels.FirstOrDefault()}】点击查询历史");
                        // The response is not read here; on success the title and sub-panels are
                        // refreshed from the first strip's Model.
                        this.GetClient().ObtainApi<IQSC50Provider>(p => p.InputGainRead(index)).
                            OnSucceed(res =>
                            {
                                this.UIInvoke(() =>
                                {
                                    Title = InputChanged(InPutGainList.FirstOrDefault().Model);
                                });
                            }).Submit();
                    }
                    break;
                case ChannelFunction.Sync_ALL:
                    _logService.Debug($"输入增益全选");
                    // The global read passes whatever byte array AppCache holds under
                    // Group_InPut_SelectBit.
                    this.GetClient().ObtainApi<IQSC50Provider>(p => p.InputGainGlobalRead(AppCache.Read<byte[]>("Group_InPut_SelectBit"))).
                    OnSucceed(res =>
                    {
                        this.UIInvoke(() =>
                        {
                            Title = InputChanged(InPutGainList.FirstOrDefault().Model);
                        });
                    }).Submit();
                    break;
            }
            #endregion
        }
        #endregion
        #region 通道功能设置

        public bool IsContextMenuEnabled { get; set; } = true;

        /// <summary>
        /// 通道旁通开关变化方法
        /// </summary>
        /// <param name="param"></param>
        public void FunctiongStatusChangeMethod(Enum_Bypass_Type param)
        {
            // Only polarity, gate, pad and delay changes are applied; every strip is updated with
            // its own status for that type.
            if (param == Enum_Bypass_Type.Polarity || param == Enum_Bypass_Type.Gate ||
                param == Enum_Bypass_Type.Pad || param == Enum_Bypass_Type.Delay)
            {
                this.UIInvoke(() =>
                {
                    foreach (var item in InPutGainList)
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
        /// <param name="channelItem"></param>
        private bool GetChannelStatus(Enum_Bypass_Type param, InPutGainViewModel channelItem)
        {
            // The bypass type is mapped to the Type text of a BypassParameterList entry; the first
            // matching entry gives false when its CloseOpen is "关" and true otherwise, and no
            // match gives true. For example, a Pad entry reading "关" gives false.
            string parameterName;
            switch (param)
            {
                case Enum_Bypass_Type.Polarity:
                    parameterName = "PhaseSwitch";  //相位开关
                    break;
                case Enum_Bypass_Type.Gate:
                    parameterName = "Gate";         //门控
                    break;
                case Enum_Bypass_Type.Pad:
                    parameterName = "Pad";          //衰减
                    break;
                case Enum_Bypass_Type.Delay:
                    parameterName = "Delay";        //延迟
                    break;
                default:
                    parameterName = "";
                    break;
            }
            //筛选出带有指定Type的BypassViewModel
            var filteredBypassModels = channelItem.BypassParameterList
                                                 .Where(i => i.Type.ToString() == parameterName);
            return filteredBypassModels.Any()
                ? filteredBypassModels.Select(i => i.CloseOpen == "关" ? false : true).FirstOrDefault()
                : true;
        }

        /// <summary>
        /// 通道功能初始化
        /// </summary>
        public void FunctiongStatusInit()
        {
            // Each strip's IsChecked follows its own FunctionStatus, looked up in its own bypass
            // list.
            this.UIInvoke(() =>
            {
                foreach (var item in InPutGainList)
                {
                    item.IsChecked = GetChannelStatus(item.FunctionStatus, item);
                }
            });
        }

        /// <summary>
        /// Nothing changes while the preset location is active; otherwise strip channel lists are
        /// rebuilt from SelectChannels.
        /// </summary>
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
                        foreach (var item in from i in InPutGainList
                                             where !i.IsLocked
                                             where i.IsDisabled
                                             select i)
                        {
                            // RemoveAll changes the shared SelectChannels, so each later strip
                            // also loses the channels removed for earlier strips; with channels A,
                            // B and C and strips A then B, strip A gets B and C, and strip B gets
                            // only C.
                            SelectChannels.RemoveAll(x => x.SelectChannel == item.Channel);
                            item.CurrentChannels = SelectChannels.Select(x => x.Index).ToList();
                            item.IsSelectEnabled = IsPreset;
                        }
                    }
                    else
                    {
                        // Without a preset, every strip gets the full channel list and selection
                        // is turned off.
                        foreach (var item in InPutGainList)
                        {
                            item.CurrentChannels = SelectChannels.Select(x => x.Index).ToList();
                            item.IsSelectEnabled = false;
                        }
                    }
                });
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
            // Only channel names containing "IN" are handled.
            if (string.IsNullOrWhiteSpace(channel) || !channel.Contains("IN"))
                return;
            var waring_Channel = "";
            var sliderChanel = "";
            var inGainViewModels = InPutGainList;
            InPutGainViewModel model = null;
            if (inGainViewModels.Any())
            {
                //找出报警通道对应的viewmodel，高亮报警颜色
                model = inGainViewModels.FirstOrDefault(m => m.Channel == channel);
                if (model != null)
                {
                    var inGainViewModelList = model.CurrentChannels;
                    if (inGainViewModelList.Any())
                    {
                        // The first of the strip's current channels is both the slider channel and
                        // the default alarm channel.
                        sliderChanel = inGainViewModelList[0];
                        waring_Channel = inGainViewModelList[0];
                    }

                    // After more than three slider errors, timing control is switched on and the
                    // alarm names all current channels, so "IN-1" and "IN-2" give "IN-1,IN-2".
                    if (model.SliderModel.SliderValueErrorTime > 3)
                    {
                        model.SliderModel.EnableTimingControl = true;
                        waring_Channel = string.Join(",", inGainViewModelList);
                    }
                }
            }

            //更静音模式下通道播音滑块联动
            var inputLinkage = AppCache.Read<bool>(AppConstant.INPUT_LINKAGE_KEY);
            var outputLinkage = AppCache.Read<bool>(AppConstant.OUTPUT_LINKAGE_KEY);
            // All cached input alarms are replaced by this one entry, which is an empty string
            // when no strip matched; the one-second timer then restarts with the updated list.
            AppCache.Get<List<string>>(AppConstant.ALARM_CHANEL).RemoveAll(c => c.Contains("IN"));
            AppCache.Get<List<string>>(AppConstant.ALARM_CHANEL).Add(waring_Channel);
            TimeHandel.GetInstance.ReTimingStart(1000, BtnStatus, AppCache.Get<List<string>>(AppConstant.ALARM_CHANEL));
            // Linking needs both the input and the output linkage flags; the partner strip's
            // Channel is the slider channel with IN replaced by OUT, e.g. "IN-3" to "OUT-3".
            if (inputLinkage && outputLinkage)
            {
                if (sliderChanel.Contains("IN"))
                {
                    var linkage = inGainViewModels.FirstOrDefault(c => c.Channel == sliderChanel.Replace("IN", "OUT"));
                    if (linkage != null && model != null)
                    {
                        // The handler is detached while the gain is copied, so that a
                        // GainValueChanged raised by the copy does not re-enter this method for
                        // the partner, and then re-attached.
                        linkage.SliderModel.GainValueChanged -= SliderChangeMethod;
                        linkage.SliderModel.GainValue = model.SliderModel.GainValue;
                        linkage.SliderModel.GainValueChanged += SliderChangeMethod;
                    }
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
            // The query is deferred, so Any and the loop below each run it over the list again.
            var warningModels = InPutGainList.Where(c => c.SliderModel.EnableTimingControl == true);
            if (warningModels.Any())
            {
                AudioHelper.InitIQWave(Audio.GainLimitWarning, false);
                AudioHelper.Loop = true;
                AudioHelper.PlaySound();
                // The warning plays in a loop and a separate thread stops it after about one
                // second.
                var thread = new System.Threading.Thread(() =>
                {
                    System.Threading.Thread.Sleep(1000);
                    AudioHelper.Loop = false;
                    AudioHelper.StopSound();
                });
                thread.Start();
            }
            // Each warned strip moves from enabled to active timing control, so it is not warned
            // again until SliderChangeMethod re-enables it.
            foreach (var i in warningModels)
            {
                i.SliderModel.TimingControl = true;
                i.SliderModel.EnableTimingControl = false;
            }
        }

        /// <summary>
        /// 定时处理滑块报警
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Timer_Event(object sender, System.Timers.ElapsedEventArgs e)
        {
            //筛选出errortime大于0的InputGainViewModel，并将errortime - 1
            var filteredGains = InPutGainList.Where(gain => gain.SliderModel.SliderValueErrorTime > 0);

            // Each tick lowers a positive error count by one, for example 5 to 4, and counts
            // already at 0 stay there; the limit of 3 in SliderChangeMethod is checked against
            // this count.
            foreach (var gain in filteredGains)
            {
                gain.SliderModel.SliderValueErrorTime -= 1;
            }
        }

        /// <summary>
        /// 增益限制
        /// </summary>
        private void ExecuteGainLimitUpdate(object obj)
        {
            // Every slider is checked against the same AnalogInGainNegMax and AnalogInGainNegMin
            // of the shared GainLimitModel.
            InPutGainList.ForEach(i => GainLimitCheck(i.SliderModel, GainLimitModel.AnalogInGainNegMax, GainLimitModel.AnalogInGainNegMin));
        
        }
        #endregion
    }
}
