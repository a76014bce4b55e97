using AppHelper;
using AppHelper.Algorithm;
using AppHelper.Algorithm.Curves;
using DevOperate;
using DevOperate.MessageModel.ProtocolModel.DSP;
using Mconsole.Modules.Helpers;
using Mconsole.Modules.Helpers.Common;
using Mconsole.Modules.Models.EQ;
using Mconsole.Modules.Models.FunctionModule;
using Mconsole.Modules.Models.RoomModel;
using Prism.Commands;
using Prism.Common;
using Prism.Events;
using Prism.Ioc;
using Prism.Regions;
using Prism.Services.Dialogs;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Timers;
using Mconsole.Core.Events;
using Mconsole.Modules.ViewModels.Wins.Dialog;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using Line = System.Windows.Shapes.Line;

namespace Mconsole.Modules.ViewModels.Wins.Group.Crl
{
    class EQChartCrlViewModel : CrlViewModelBase
    {
        public EQChartCrlViewModel()
        {
            EqBtnClick = new DelegateCommand<Peq>(ExecuteEqBtnClick);
            SelectShowLineCommand = new DelegateCommand<PEQModel>(SelectShowLine_Click);
            SelectCommand = new DelegateCommand<PEQModel>(Select_Click);
            SelectValueChangedCommand = new DelegateCommand(SelectValueChanged_Evennt);
            ResetCommand = new DelegateCommand(ExecuteResetCommand);
            AllByPassClickCommand = new DelegateCommand(AllByPassClick);
            ItemPeqBypassCommand = new DelegateCommand<string>(ItemByPassClick);
            EqPresetCommand = new DelegateCommand(ExecuteEqPresetCommand);
            EqCopyCommand = new DelegateCommand(ExecuteEqCopyCommand);
            EqPasteCommand = new DelegateCommand(ExecuteEqPasteCommand);
            EqLostFousCommand = new DelegateCommand<object>(ExecuteEqLostFousCommand);
        }
        public IRegionManager LocalRegionManager { get; } = ContainerLocator.Container.Resolve<IRegionManager>();
        public override void CreateData(IParameters parameter)
        {
            base.CreateData(parameter);
        }
        /// <summary>
        /// Rounds up to the next multiple of 6, with 6 as the floor for anything smaller. For
        /// example, 7 gives 12, 12 stays 12, and 0 or a negative value gives 6.
        /// </summary>
        public static int ToMultipleOf6(int x)
        {
            if (x < 6)
                return 6;
            return (int)(Math.Ceiling(x / 6.0)) * 6;
        }
        /// <summary>
        /// 发布Group页EQ状态
        /// </summary>
        private void GroupSetValue()
        {
            // Each dictionary is copied, so subscribers get a snapshot that later edits to
            // value1dct, value2dct and value3dct cannot change.
            EventAggregator.GetEvent<EQGroupGain>().Publish(new Models.EQ.EQGroupModel()
            {
                PEQGroupList = new Dictionary<string, int>(value1dct),
                PEQGroupListQ = new Dictionary<string, int>(value2dct),
                BypassList = new Dictionary<string, int>(value3dct)
            });
        }
        public override DevRelatedInfo CurDevRel { get => base.CurDevRel; }
        public override DevMess CurMess { get => base.CurMess; }
        /// <summary>
        /// 点击增益按钮
        /// </summary>
        public DelegateCommand<Peq> EqBtnClick { get; }
        /// <summary>
        /// 点击选择复选框
        /// </summary>
        public DelegateCommand<PEQModel> SelectShowLineCommand { get; }
        /// <summary>
        /// 点击选择--选择通道事件
        /// </summary>
        public DelegateCommand<PEQModel> SelectCommand { get; }
        /// <summary>
        /// 选择通道事件---不同通道 不同的值
        /// </summary>
        public DelegateCommand SelectValueChangedCommand { get; }
        /// <summary>
        /// 重置
        /// </summary>
        public DelegateCommand ResetCommand { get; }
        /// <summary>
        /// 全部旁路-按钮事件
        /// </summary>
        public DelegateCommand AllByPassClickCommand { get; }
        /// <summary>
        /// 打到----点击按钮旁路事件
        /// </summary>
        public DelegateCommand<string> ItemPeqBypassCommand { get; }
        /// <summary>
        /// EQ预设
        /// </summary>
        public DelegateCommand EqPresetCommand { get; }
        /// <summary>
        /// EQ复制
        /// </summary>
        public DelegateCommand EqCopyCommand { get; }
        /// <summary>
        /// EQ粘贴
        /// </summary>
        public DelegateCommand EqPasteCommand { get; }
        /// <summary>
        /// EQ通道失去焦点
        /// </summary>
        public DelegateCommand<object> EqLostFousCommand { get; }

        #region Attribute
        /// <summary>
        /// 最大增益，该值由外部指定
        /// </summary>
        public double MaxGain { get; set; } = 10;
        /// <summary>
        /// 最大值Q，该值由外部指定
        /// </summary>
        public double MaxQ { get; set; } = 64;
        /// <summary>
        /// 最小增益，该值由外部指定
        /// </summary>
        public double MinGain { get; set; } = -2;
        /// <summary>
        /// 最小Q值，该值由外部指定
        /// </summary>
        public double MinQ { get; set; } = 0.0;
        public string DecibelModel { get; set; } = "Decibel";
        /// <summary>
        /// 小数点位数
        /// </summary>
        public int DecCount { get; set; } = 2;
        /// <summary>
        /// Tick的最大值
        /// </summary>
        public double MaxTickGain { get; set; } = 50;
        /// <summary>
        /// Tick的最小值
        /// </summary>
        public double MinTickGain { get; set; } = -50;
        /// <summary>
        /// 增益的步进值
        /// </summary>
        public int SteptGain { get; set; } = 1;
        /// <summary>
        /// 图表中，根据最大频率圆的像素点数量计算得到的，每像素大概计算的点数，一般是设置在120到180之间
        /// </summary>
        public uint ChartPointNum { get; set; } = 170;
        /// <summary>
        /// 选中索引--切换EQChartPage页
        /// </summary>
        public int SelectPeqIndex { get; set; }
        public string SelectButton { get; set; }
        /// <summary>
        /// PEQList集合
        /// </summary>
        public ObservableCollection<PEQModel> PEQList { get; set; } = new ObservableCollection<PEQModel>()
        {
            new PEQModel{ EqButtonNumber="1",EqCtrList=PeqViewModel.CreateValue() },
            new PEQModel{ EqButtonNumber="2",EqCtrList=PeqViewModel.CreateValue() },
            new PEQModel{ EqButtonNumber="3",EqCtrList=PeqViewModel.CreateValue() },
            new PEQModel{ EqButtonNumber="4",EqCtrList=PeqViewModel.CreateValue() },
            new PEQModel{ EqButtonNumber="5",EqCtrList=PeqViewModel.CreateValue() },
            new PEQModel{ EqButtonNumber="6",EqCtrList=PeqViewModel.CreateValue() },
            new PEQModel{ EqButtonNumber="7",EqCtrList=PeqViewModel.CreateValue() },
            new PEQModel{ EqButtonNumber="8",EqCtrList=PeqViewModel.CreateValue() },
            new PEQModel{ EqButtonNumber="9",EqCtrList=PeqViewModel.CreateValue() },
            new PEQModel{ EqButtonNumber="10",EqCtrList=PeqViewModel.CreateValue() },
            new PEQModel{ EqButtonNumber="11",EqCtrList=PeqViewModel.CreateValue() },
            new PEQModel{ EqButtonNumber="12",EqCtrList=PeqViewModel.CreateValue() },
            new PEQModel{ EqButtonNumber="13",EqCtrList=PeqViewModel.CreateValue() },
            new PEQModel{ EqButtonNumber="14",EqCtrList=PeqViewModel.CreateValue(), HLPModel = HlpfViewModel.CreateValue("HPF") },
            new PEQModel{ EqButtonNumber="15",EqCtrList=PeqViewModel.CreateValue(), HLPModel = HlpfViewModel.CreateValue("LPF") }
        };
        /// <summary>
        /// 选中的数据类型名称
        /// </summary>
        public KeyValuePair<string, byte> SelectedItem { get; set; } = SwitchStatus.PEQIndex.FirstOrDefault();
        /// <summary>
        /// 选中的PEQModel数据
        /// </summary>
        public PEQModel SelectModel { get; set; } = new PEQModel { EqButtonNumber = "Input1" };
        public Peq SelectPeq { get; set; }
        public Dictionary<string, ProPeq[]> PeqList { get; set; } = new Dictionary<string, ProPeq[]>();
        public Dictionary<string, ProHlpf> HpfList { get; set; } = new Dictionary<string, ProHlpf>();
        public Dictionary<string, ProHlpf> LpfList { get; set; } = new Dictionary<string, ProHlpf>();
        public Dictionary<string, ProBypass> EqAllBypasslist { get; set; } = new Dictionary<string, ProBypass>();
        /// <summary>
        /// 音箱HPF是否出现--由协议来决定-默认不显示 -- 推移-255
        /// </summary>
        public System.Windows.Visibility HpfVisibility { get; set; } = System.Windows.Visibility.Collapsed;
        /// <summary>
        /// 音箱LPF是否出现--由协议来决定-默认不显示 -- 推移-255
        /// </summary>
        public System.Windows.Visibility LpfVisibility { get; set; } = System.Windows.Visibility.Collapsed;
        public int SelectedIndex { get; set; } = 0;
        public string EQBtnGroupName { get; set; } = "";
        public double[] PhaseLine { get; set; }
        public ObservableCollection<EQChartModel> LineList { get; set; } = new ObservableCollection<EQChartModel>();
        public EQChartModel SelectLine { get; set; } = new EQChartModel();

        /// <summary>
        /// LockFlag改变的key--estChanged使用
        /// </summary>
        public int? ChangeKey { get; set; } = null;
        public Enum_Channel_Type ChannelType { get; set; }
        #endregion

        #region Event
        /// <summary>
        /// EQChannel--LostFocusCommand Event
        /// </summary>
        /// <param name="obj"></param>
        private void ExecuteEqLostFousCommand(object obj)
        {
            // The result is expected in the form "band:…", where the part before the colon is a
            // 1-based band number. An empty result means nothing changed, and the method stops
            // after publishing it.
            var value = obj.GetValue3(EQBtnGroupName, ChangeKey);
            EventAggregator.GetEvent<ShowMsgEvent>().Publish(value);
            if (string.IsNullOrEmpty(value)) return;
            ProPeq peq = null;
            ProHlpf hpf = null;
            ProHlpf lpf = null;
            // For a speaker selection, the band is taken from the first PeqList entry whose key
            // does not start with SPEAKER, not from EQBtnGroupName.
            if (SelectedItem.Key.ToUpper().StartsWith("SPEAKER"))
            {
                foreach (var item in PeqList)
                {
                    if (item.Key.ToUpper().StartsWith("SPEAKER")) continue;
                    // The band number is 1-based, so "3:…" selects array slot 2. UInt32.Parse
                    // throws if the text before the colon is not a number.
                    peq = item.Value[UInt32.Parse(value.Split(':')[0]) - 1];
                    break;
                }
            }
            else
            {
                // Only one of HPF and LPF is picked up here. A pemix input takes the HPF, a pemix
                // output takes the LPF, and speaker or sub channels take both from the HpLp
                // buffer.
                peq = PeqList[EQBtnGroupName][UInt32.Parse(value.Split(':')[0]) - 1];
                if (SelectedItem.Key.Replace(" ", "").ToLower().StartsWith("pemixinput") && HpfList.ContainsKey(EQBtnGroupName))
                    hpf = HpfList[EQBtnGroupName];
                else if (SelectedItem.Key.Replace(" ", "").StartsWith("PEMixOutput") && (LpfList.ContainsKey(EQBtnGroupName)))
                    lpf = LpfList[EQBtnGroupName];
                else if (SelectedItem.Key.ToLower().StartsWith("speaker") || SelectedItem.Key.ToLower().StartsWith("sub"))
                    (hpf, lpf) = DevClient.HpLpBuffer.Get(SourcePara, EQBtnGroupName);
            }
            // Device-reported ranges override the current gain, Q and frequency limits. When no
            // range is cached for this channel, the previous limits stay in force.
            var range = ReSetCoefficientRanges.Instance.GetData(SourcePara, EQBtnGroupName);
            if (range != null)
            {
                MaxGain = range.maxEQGain;
                MinGain = range.minEQGain;
                MaxQ = range.maxQ;
                MinQ = range.minQ;

                SelectModel.EqCtrList[0].EqMaxValue = (double)range.maxEQFrequency;
                SelectModel.EqCtrList[0].EqMinValue = (double)range.minEQFrequency;

                // Unlike DevSelectChannelEvent, no "Bypass" entry is put in front here, so index 0
                // of these lists is the first type reported by the range.
                SelectModel.HLPModel.FqBypassList.Clear();
                foreach (var item in range.HLPrange.Keys)
                {
                    SelectModel.HLPModel.FqBypassList.Add(new EnumMember { Display = item, Value = FunctionHelper.GetHlpfValue(item) });
                }

                SelectModel.BypassList.Clear();
                foreach (var item in range.PEQType)
                {
                    SelectModel.BypassList.Add(new EnumMember { Display = item, Value = FunctionHelper.GetEqValue(item) });
                }
                // A reported upper frequency of 0 is treated as "not given", and the axis falls
                // back to 20000 Hz.
                if (range.maxEQFrequency == 0)
                    MaxTickGain = 20000.0;
                else
                    MaxTickGain = (double)range.maxEQFrequency;
                MinTickGain = (double)range.minEQFrequency;
            }
            // Q limits are pulled inward to one decimal, so the slider never exceeds the device
            // range. For example, MaxQ 2.637 becomes 2.6 and MinQ 0.153 becomes 0.2.
            MaxQ = Math.Floor(MaxQ * 10) / 10;
            MinQ = Math.Ceiling(MinQ * 10) / 10;
            // IsEqSet is false while SelectPeq and the chart are refreshed. This makes
            // ModelChangeEvent return early, so the refresh is not sent back to the device. It
            // must be set back to true afterwards, or later user edits are ignored.
            IsEqSet = false;
            SelectPeq = peq;
            ChartPointChange(ChartPointNum);
            TimeSetQGain();
            IsEqSet = true;
        }
        /// <summary>
        /// 设备端通知修改LockFlag时的EvenHandler
        /// </summary>
        /// <param name="channel"></param>
        public void Speaker_Preset_Lock_Flag_LockFlagChanged(string channel)
        {
            // Reacts only while the lock-flag page is selected, and only for channels whose name
            // starts with "Speaker".
            if (SelectedItem.Key == "Speaker Preset Lock Flag" && channel.StartsWith("Speaker"))
            {
                // ChangeKey is kept across calls. It is filled from the selected model only the
                // first time, so repeated notifications reuse the same band.
                if (ChangeKey == null) ChangeKey = SelectModel.Index;
                ExecuteEqLostFousCommand((EQBtnGroupName, ChangeKey));
                EventAggregator.GetEvent<ShowMsgEvent>().Publish($"{EQBtnGroupName}:{ChangeKey}");
            }
        }
        /// <summary>
        /// 当设置选择通道时，该方法被调用
        /// </summary>
        /// <param name="channel"></param>
        protected void DevSelectChannelEvent(string channel)
        {
            // Cleared so that a band key remembered for the previous channel is not applied to the
            // new one.
            ChangeKey = null;
            ConfigaChannel(channel);
            //设置默认值
            SelectedItem = SwitchStatus.PEQIndex.FirstOrDefault();
            // Selecting a channel always resets the view to the first PEQIndex entry and to the
            // band at SelectPeqIndex.
            SelectModel = PEQList[SelectPeqIndex];
            SelectPeq = SelectModel.EqCtrList[0];
            //设置别的数据
            HlpfViewModel.HpMax = HlpfViewModel.LpMax = 127;
            if (SelectedItem.Key.Replace(" ", "").ToLower().StartsWith("pemixinput") && HpfList.ContainsKey(EQBtnGroupName))
                HlpfViewModel.HpMax = HlpfViewModel.LpMax = 299;//为人声通道
            if (SelectedItem.Key.Replace(" ", "").ToLower().StartsWith("pemixoutput") && LpfList.ContainsKey(EQBtnGroupName))
                HlpfViewModel.HpMax = HlpfViewModel.LpMax = 299;//为混合通道
            (HpfVisibility, LpfVisibility) = (System.Windows.Visibility.Collapsed, System.Windows.Visibility.Collapsed);
            // Without cached ranges, HPF/LPF visibility is derived from the HpLp buffer instead.
            // Both filters stay hidden unless the buffer reports an interval.
            var range = ReSetCoefficientRanges.Instance.GetData(SourcePara, EQBtnGroupName);
            if (range == null)
            {
                var (hpf, lpf) = DevClient.HpLpBuffer.Get(SourcePara, EQBtnGroupName);
                logger.LogWarning($"*************当前 {SourcePara.ToCha()} 通道 {EQBtnGroupName}  未得到最新的频率数据*************");
                // A value of -1 stands for "no interval", so a filter is shown only when its
                // IntervalFrequency has a value.
                double df1 = hpf.IntervalFrequency ?? -1, df2 = lpf.IntervalFrequency ?? -1;
                if (df1 != -1 || df2 != -1)//代表HpLp有数据
                    (HpfVisibility, LpfVisibility) = ((df1 != -1 ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed), (df2 != -1 ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed));
            }
            else
            {
                //设置默认值
                MaxGain = range.maxEQGain;
                MinGain = range.minEQGain;
                MaxQ = range.maxQ;
                MinQ = range.minQ;

                //设置默认频率上下限
                SelectModel.EqCtrList[0].EqMaxValue = (double)range.maxEQFrequency;
                SelectModel.EqCtrList[0].EqMinValue = (double)range.minEQFrequency;
                (SelectModel.HasHpLpMin, SelectModel.HasHpLpMax) = (true, true);
                SelectModel.HLPModel.FqBypassList.Clear();
                // "Bypass" with value 0 is always placed first. GetPeqList relies on BypassList[0]
                // being the bypass entry.
                SelectModel.HLPModel.FqBypassList.Add(new EnumMember() { Display = "Bypass", Value = 0 });
                foreach (var item in range.HLPrange.Keys)
                {
                    SelectModel.HLPModel.FqBypassList.Add(new EnumMember { Display = item, Value = FunctionHelper.GetHlpfValue(item) });
                }

                SelectModel.BypassList.Clear();
                SelectModel.BypassList.Add(new EnumMember() { Display = "Bypass", Value = 0 });
                foreach (var item in range.PEQType)
                {
                    SelectModel.BypassList.Add(new EnumMember { Display = item, Value = FunctionHelper.GetEqValue(item) });
                }
                // A range whose maximum frequency is 0 falls back to 20000 Hz, the same as in the
                // lost-focus handler.
                MaxTickGain = (double)range.maxEQFrequency;
                if (MaxTickGain == 0) MaxTickGain = 20000;
                MinTickGain = (double)range.minEQFrequency;
            }
            // Same one-decimal tightening of the Q limits as after a lost focus. It also applies
            // when no range was cached.
            MaxQ = Math.Floor(MaxQ * 10) / 10;
            MinQ = Math.Ceiling(MinQ * 10) / 10;
            // Loads the band values only after the Bypass entry and the limits are set, because
            // GetPeqList reads BypassList[0].
            GetPeqList(EQBtnGroupName);
            // Catches the case where no range was cached and MaxTickGain was still 0 from an
            // earlier channel.
            if (MaxTickGain == 0)
                MaxTickGain = 20000.0;
        }
        /// <summary>
        /// 点击--选择事件--这个是勾选框事件
        /// </summary>
        /// <param name="model"></param>
        private void Select_Click(PEQModel model)
        {
            IsBtnAllSetting(model);
        }
        /// <summary>
        /// 点击--选择事件--这个是EQ图表更新
        /// </summary>
        /// <param name="model"></param>
        private void SelectShowLine_Click(PEQModel model)
        {
            MakeVisableLine(model);
            VirtualQAD();
        }
        /// <summary>
        /// 重置事件
        /// </summary>
        private void ExecuteResetCommand()
        {
            //设置gain大小为0
            SelectPeq.Gain = 0;
            // Reset puts the band into bypass with 0 dB gain. The Q range is forced to 0.2–2.63,
            // so Q becomes the midpoint of 1.415.
            SelectPeq.ProBypassValue = "Bypass";
            (MaxQ, MinQ) = (2.63, 0.2);
            SelectPeq.Q = (MaxQ + MinQ) / 2;
            //提交到协议
            SetModelPro(Enum_Operation_Type.Value, SelectModel);
            SetModelPro(Enum_Operation_Type.ProBypassValue, SelectModel);
        }
        /// <summary>
        /// 全部旁路事件
        /// </summary>
        private void AllByPassClick()
        {
            // Every band is set to "Bypass" before anything is sent, so the per-band coefficients
            // below already carry the bypass state.
            ExecuteByPassClick();
            // Input and pemix input channels send coefficients band by band. All other channel
            // types send the single "All EQ bypass" frame for this channel.
            if (SourcePara == Enum_Channel_Type.INPUT || SourcePara == Enum_Channel_Type.PEMIXINPUT)
            {
                var item = PeqList[EQBtnGroupName];
                foreach (var eq in item)
                    SetEqCoefficient(eq);
                // The shown bypass state follows band 1, which was just set to "Bypass".
                EqBypassSelect = item[0].ProBypassValue;
                SetModelPro(Enum_Operation_Type.ProBypassValue, SelectModel);
            }
            else
            {
                // Throws if EqAllBypasslist has no entry for the current group.
                var item = EqAllBypasslist[EQBtnGroupName];
                item.Key = "All EQ bypass";
                SendCmd(item);
            }
        }
        /// <summary>
        /// 点击按钮旁路事件
        /// </summary>
        /// <param name="eqType"></param>
        private void ItemByPassClick(string eqType)
        {
            ExecuteByPassClick();
            // With partial bypass enabled, only the selected band takes the chosen type. Otherwise
            // the click falls through to a full bypass.
            if (CacheModel.IsPartEQBypass)
            {
                SelectModel.EqCtrList[0].ProBypassValue = eqType;
                SetEqCoefficient(SelectModel.EqCtrList[0]);
                SetModelPro(Enum_Operation_Type.ProBypassValue, SelectModel);
            }
            else
            {
                AllByPassClick();
            }
        }
        /// <summary>
        /// 预期最大的旁路事件
        /// </summary>
        private void BypassSelectMethod()
        {
            // The "first_open_all" flag is consumed once: on its first "1" it is set to "0" and
            // the all-bypass state is forced.
            if (DevOperate.GetValueFromKey("first_open_all").Equals("1"))
            {
                DevOperate.AddRelatedBuffer("first_open_all", "0");
                EqAllBypass = true;
            }
            // EqAllBypass chooses whether the all-bypass flag or the per-channel flag is updated.
            // It is always cleared afterwards, so it acts as a one-shot request.
            if (EqAllBypass == true)
                EqAllBypassClick = EqAllBypass;
            else
                EqLineChannelBypass = EqAllBypass;
            EqAllBypass = false;
        }
        /// <summary>
        /// 全部旁路事件
        /// </summary>
        private void ExecuteByPassClick()
        {
            BypassSelectMethod();
            // Marks every band of every channel as bypassed, not only the current channel.
            PeqList.Values.ForEach(y =>
            {
                foreach (var item in y)
                    item.ProBypassValue = "Bypass";
            });
            EqAllBypasslist.Values.ForEach(y => y.EqBypassValue = true);
            // Pushes the bypassed bands into the copy buffer and sends the current channel's PEQ.
            PeqValueChangeEvent("all");
            // Every row of dicMain[0] is hidden and shows "Bypass". The cast assumes each row is a
            // ShowModel.
            CurDevRel.dicMain[0].dicSub.Values.ForEach(y => y.ForEach(x => (x as ShowModel).IsShow = false));
            CurDevRel.dicMain[0].dicSub.Values.ForEach(y => y.ForEach(x => (x as ShowModel).Value = "Bypass"));
            SetBypass();
        }

        private void IsBtnAllSetting(PEQModel model)
        {
        }
        /// <summary>
        /// 选择通道下拉框改变事件
        /// </summary>
        private void SelectValueChanged_Evennt()
        {
            // The selected model is replaced only when the selected item matches the PEQIndex
            // entry at the position given by ChannelType. The group state is published in every
            // case.
            if (SelectedItem.Key == SwitchStatus.PEQIndex.ToArray()[(int)ChannelType].Key)
                if (PEQList[SelectPeqIndex] != null)
                    SelectModel = PEQList[SelectPeqIndex];
            GroupSetValue();
        }
        #endregion
        /// <summary>
        /// EQ属性值变化
        /// </summary>
        /// <param name="key"></param>
        private void PeqValueChangeEvent(string key)
        {
            // Only the entry for the current group is copied into the copy data. If no copy data
            // exists, that entry is skipped and the PEQ is still sent.
            PeqList.ForEach(x =>
            {
                if (x.Key == EQBtnGroupName)
                {
                    var data = GetCopyData(SourcePara, x.Key);
                    if (data == null) return;
                    // Copies exactly 13 bands, so both arrays must hold at least 13 entries.
                    for (int i = 0; i < 13; i++)
                    {
                        data[i].Frequency = x.Value[i].Frequency;
                        data[i].Gain = x.Value[i].Gain;
                        data[i].Q = x.Value[i].Q;
                        data[i].ProBypassValue = x.Value[i].ProBypassValue;
                    }
                    ReGetDefaultValue(data, SourcePara, x.Key);
                }
            });
            SendPeq(PeqList[EQBtnGroupName]);
        }
        /// <summary>
        /// 定时器结束时触发事件--线程中调用
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SliderTiemMethod(object sender, ElapsedEventArgs e)
        {
            // Runs on a timer thread. The band models are deep-copied, so the stored chart entry
            // is not changed by later edits on the UI side.
            EqChartModelList[SelectPeqIndex] = (EQChannelName, new EQChartModel(DeepCopy.DeepCopyData(SelectModel.EqCtrList.ToList().Select(x => x.Model).ToArray())));
            EQChartModel dev = (EqChartModelList[SelectPeqIndex].Data);
            var modelname = DevOperate.DeviceType.ToString();
            dev.CHelpModel.DevDescribe = $"{modelname} {EQChannelName.Replace("SPEAKER", "Speaker")}";
            var (peqs, hpf, lpf) = (dev.PEQ, dev.HIGHPASSFILTER, dev.LOWPASSFILTER);
            if (hpf.EqBypassValue || lpf.EqBypassValue)
            {
                var hpf1 = SelectModel.HLPModel.EqCtrList.FirstOrDefault();
                var lpf1 = SelectModel.HLPModel.EqCtrList.LastOrDefault();
                // A raw HPF of 0 and LPF of 127 are the unfiltered ends. Visibility is recomputed
                // only when one of them has moved.
                if ((ushort)hpf1.EqValue != 0 || (ushort)lpf1.EqValue != 127)
                    (HpfVisibility, LpfVisibility) = ((hpf1.ProBypassValue != HlpfViewModel.StrList.First() ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed), (lpf1.ProBypassValue != HlpfViewModel.StrList.Last() ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed));
            }
            (PhaseLine, CharLine) = MakePeqLine(peqs, hpf, lpf, ChartPointNum, EqAllBypassClick);
            // The selected channel's curve is always first in LineList, followed by the other
            // checked curves.
            LineList.Clear();
            LineList.Add(EqChartModelList[SelectPeqIndex].Data);
            for (int i = 0; i < EqChartModelList.Length; i++)
            {
                if (EqChartModelList[i].Data.CheckSelect == true && i != SelectPeqIndex)
                    LineList.Add(EqChartModelList[i].Data);
            }
        }
        /// <summary>
        /// 高低通值改变时间
        /// </summary>
        /// <param name="key"></param>
        private void HpfValueChangedEvent(string key)
        {
            EqChartModelList[SelectPeqIndex] = (EQChannelName, (EQChartModel)EqChartModelList[SelectPeqIndex].Data.Clone());
            // A bypassed HPF is drawn at step 0. Otherwise it is drawn at the slider value.
            if (HpfViewModel.IsSelectBypass)
                EqChartModelList[SelectPeqIndex].Data.HIGHPASSFILTER.FrequencyValue = 0;
            else
                EqChartModelList[SelectPeqIndex].Data.HIGHPASSFILTER.FrequencyValue = HpfViewModel.FrequencyValue;
            hpfSlider--;
        }

        private void LpfValueChangedEvent(string key)
        {
            EqChartModelList[SelectPeqIndex] = (EQChannelName, (EQChartModel)EqChartModelList[SelectPeqIndex].Data.Clone());
            // A bypassed LPF is drawn at step 299, the top of the extended range.
            if (LpfViewModel.IsSelectBypass)
                EqChartModelList[SelectPeqIndex].Data.LOWPASSFILTER.FrequencyValue = 299;
            else
                EqChartModelList[SelectPeqIndex].Data.LOWPASSFILTER.FrequencyValue = LpfViewModel.FrequencyValue;
            hpfSlider--;
        }
        /// <summary>
        /// 复制
        /// </summary>
        private void ExecuteEqCopyCommand()
        {
            //是否首次被打开过全部克隆
            DevOperate.AddRelatedBuffer("first_open_alleq", "1");
            var isCopy = PEQList.Where(x => x.IsSelect).ToArray();
            //被选中的数量
            var count = isCopy.Length;
            // Nothing is copied while no band is selected.
            if (count == 0) return;
            // When the filter rejects the channel, the previous clipboard is kept and
            // re-announced, and paste stays enabled.
            if (!PrasteFilter(SelectPeq.Index.ToString(), CurDevRel, ChannelType, null))
            {
                IsBtnAllSetting(SelectModel);
                EventAggregator.GetEvent<ShowNameEvent>().Publish("copy");
                EventAggregator.GetEvent<ShowMsgEvent>().Publish(EqParameter.temModel.CXData);
                IsPasteActivity = SwitchStatus.PEQIndex.Length - 2;
                return;
            }
            // A new clipboard replaces the old one, so a copy always overwrites earlier copied
            // data.
            EqParameter.temModel = new CopyContent();
            EqParameter.temModel.ChannelType = (int)ChannelType;
            EqParameter.temModel.SubType = SelectedIndex;
            EqParameter.temModel.CXData.Clear();
            EqParameter.temModel.copyContentModels.Clear();
            (int X, int Y) = (0, 0);
            // For speakers, only sub-indexes 0 and 2 fill SubData. When the target band is not
            // among the selected ones, a fixed fallback slot is used.
            if (ChannelType == Enum_Channel_Type.SPEAKER)
            {
                if (SelectedIndex == 0)
                {
                    (X, Y) = (SwitchStatus.CanvasPoint[0].X, SwitchStatus.CanvasPoint[0].Y);
                    //查找是否该通道存在EQ曲线并设置到内存中
                    if (isCopy.Any(x => x.EqButtonNumber == SwitchStatus.CanvasPoint[0].Y.ToString()))
                        EqParameter.temModel.SubData = JsonHelper.Serialize(DeepCopy.DeepCopyData(EqParameter.cloneTemp.GetValueByIndex(SwitchStatus.CanvasPoint[0].X).Value.GetValueByIndex(SwitchStatus.CanvasPoint[0].Y).Value));
                    else
                    {
                        (X, Y) = (0, 5);
                        EqParameter.temModel.SubData = JsonHelper.Serialize(DeepCopy.DeepCopyData(EqParameter.cloneTemp.GetValueByIndex(0).Value.GetValueByIndex(5).Value));
                    }
                }
                else if (SelectedIndex == 2)
                {
                    (X, Y) = (SwitchStatus.CanvasPoint[2].X, SwitchStatus.CanvasPoint[2].Y);
                    //查找是否该通道存在EQ曲线并设置到内存中
                    if (isCopy.Any(x => x.EqButtonNumber == EqParameter.gcEqParameter[2].Y.ToString()))
                        EqParameter.temModel.SubData = JsonHelper.Serialize(DeepCopy.DeepCopyData(EqParameter.cloneTemp.GetValueByIndex(EqParameter.gcEqParameter[2].X).Value.GetValueByIndex(EqParameter.gcEqParameter[2].Y).Value));
                    else
                    {
                        (X, Y) = (2, 2);
                        EqParameter.temModel.SubData = JsonHelper.Serialize(DeepCopy.DeepCopyData(EqParameter.cloneTemp.GetValueByIndex(1).Value.GetValueByIndex(0).Value));
                    }
                }
            }
            else if (ChannelType == Enum_Channel_Type.INPUT)
            {
                //查找是否该通道存在EQ曲线并设置到内存中
                if (isCopy.Any(x => x.EqButtonNumber == EqParameter.gcEqParameter[12].Y.ToString()))
                    EqParameter.temModel.SubData = JsonHelper.Serialize(DeepCopy.DeepCopyData(EqParameter.cloneTemp.GetValueByIndex(0).Value[EqParameter.gcEqParameter[12].Y.ToString()].Value));
                else
                {
                    EqParameter.temModel.SubData = JsonHelper.Serialize(DeepCopy.DeepCopyData(EqParameter.cloneTemp.GetValueByIndex(0).Value["1"].Value));
                    (X, Y) = (0, 12);
                }
            }
            // Sub-index 0 uses the channel type as x. Other sub-indexes are added to it, so a type
            // value of 3 with SelectedIndex 2 gives 5.
            int j = SelectedIndex == 0 ? (int)ChannelType : (int)ChannelType + SelectedIndex;
            //把所有选中的数据设置到内存中
            EqParameter.temModel.copyContentModels = new List<CopyContentModel>();
            foreach (var pEQ in isCopy)
            {
                CopyContentModel copyContentModel = null;
                CopyContentModel copyContentModel2 = null;
                // Band 14 holds the HPF/LPF model. Its filter data is stored under y=14, and
                // speakers also get a copy under y=15.
                if (pEQ.EqButtonNumber == "14")
                {
                    copyContentModel = new CopyContentModel()
                    {
                        x = j,
                        y = 14,
                        Data = JsonHelper.Serialize(DeepCopy.DeepCopyData(pEQ.HLPModel.EqCtrList.ToList().Select(x => x.Model).ToArray()))
                    };
                    if (EqParameter.temModel.ChannelType == (int)Enum_Channel_Type.SPEAKER)
                    {
                        copyContentModel2 = new CopyContentModel()
                        {
                            x = j,
                            y = 15,
                            Data = JsonHelper.Serialize(DeepCopy.DeepCopyData(pEQ.HLPModel.EqCtrList.ToList().Select(x => x.Model).ToArray()))
                        };
                    }
                    EqParameter.temModel.copyContentModels.Add(copyContentModel);
                    if (copyContentModel2 != null)
                        EqParameter.temModel.copyContentModels.Add(copyContentModel2);
                    // SZData ends up holding the data of the last selected band only.
                    EqParameter.temModel.SZData = copyContentModel.Data;
                }
                else
                {
                    copyContentModel = new CopyContentModel()
                    {
                        x = j,
                        y = int.Parse(pEQ.EqButtonNumber),
                        Data = JsonHelper.Serialize(DeepCopy.DeepCopyData(pEQ.EqCtrList.ToList().Select(x => x.Model).ToArray()))
                    };
                    // Speakers store each band twice, the second time at band+13. For example,
                    // band 4 is also written to y=17.
                    if (EqParameter.temModel.ChannelType == (int)Enum_Channel_Type.SPEAKER)
                    {
                        copyContentModel2 = new CopyContentModel()
                        {
                            x = j,
                            y = int.Parse(pEQ.EqButtonNumber) + 13,
                            Data = JsonHelper.Serialize(DeepCopy.DeepCopyData(pEQ.EqCtrList.ToList().Select(x => x.Model).ToArray()))
                        };
                    }
                    EqParameter.temModel.copyContentModels.Add(copyContentModel);
                    if (copyContentModel2 != null)
                        EqParameter.temModel.copyContentModels.Add(copyContentModel2);
                    EqParameter.temModel.SZData = copyContentModel.Data;
                }
            }
            //赋值到JSON是对数据进行序列化
            EqParameter.temModel.JSON = JsonHelper.Serialize(EqParameter.temModel.copyContentModels);
            //字符串
            if (count == 1)
                EventAggregator.GetEvent<ShowNameEvent>().Publish("copy");
            else if (count > 1)
                EventAggregator.GetEvent<ShowNameEvent>().Publish("totalcopy");
            EventAggregator.GetEvent<ShowMsgEvent>().Publish(EqParameter.temModel.CXData);
            //表示可以粘贴了
            IsPasteActivity = SwitchStatus.PEQIndex.Length - 2;
        }
        /// <summary>
        /// 粘贴
        /// </summary>
        private void ExecuteEqPasteCommand()
        {
            // Nothing is pasted while no band is selected.
            var count = PEQList.Count(x => x.IsSelect);
            if (count == 0) return;
            // The filter is run against the copied channel type and sub-type, not against the
            // current channel.
            if (!PrasteFilter(EqParameter.temModel.SubType.ToString(), CurDevRel, (Enum_Channel_Type)EqParameter.temModel.ChannelType, null))
            {
                IsBtnAllSetting(SelectModel);
                EventAggregator.GetEvent<ShowNameEvent>().Publish("paste");
                EventAggregator.GetEvent<ShowMsgEvent>().Publish(EqParameter.temModel.CXData);
                return;
            }
            var copyList = EqParameter.temModel.copyContentModels;
            string ChannelName = null;
            switch ((Enum_Channel_Type)EqParameter.temModel.ChannelType)
            {
                case Enum_Channel_Type.PEMIXINPUT:
                case Enum_Channel_Type.INPUT:
                    // PEMIXINPUT and INPUT both resolve to the INPUT name plus the sub-type.
                    // Unlisted types leave ChannelName null.
                    ChannelName = (Enum_Channel_Type.INPUT).ToStr() + EqParameter.temModel.SubType;
                    break;
                case Enum_Channel_Type.SUB:
                    ChannelName = (Enum_Channel_Type.SUB).ToStr();
                    break;
                case Enum_Channel_Type.SPEAKER:
                    ChannelName = (Enum_Channel_Type.SPEAKER).ToStr();
                    break;
                case Enum_Channel_Type.PEMIXINPUTCHANNEL:
                case Enum_Channel_Type.WIRELESSCHANNEL:
                case Enum_Channel_Type.PEMIXOUTPUT:
                case Enum_Channel_Type.OUTPUT:
                    ChannelName = (Enum_Channel_Type)EqParameter.temModel.ChannelType + " " + EqParameter.temModel.SubType;
                    break;
                default:
                    break;
            }
            if ((Enum_Channel_Type)EqParameter.temModel.ChannelType == Enum_Channel_Type.SPEAKER)
            {
                // For speaker clipboards, only entries with x equal to 0 or 2 are pasted.
                var eqList = copyList.Where(x => x.x == 0 || x.x == 2);
                // Sending runs off the UI thread, so SetModelPro and the published events are
                // called from a pool thread.
                Task.Run(async () =>
                {
                    //发送之前已经clear了，保证接收到数据后不再发送
                    foreach (var item in eqList)
                    {
                        // Bands 14 and 15 are pasted as HP/LP data. All other numbers are pasted
                        // as PEQ bands. First() throws if a copied y has no matching button.
                        if (item.y == 14 || item.y == 15)
                        {
                            SetModelPro(Enum_Operation_Type.PasteProHpLp, PEQList.First(y => y.EqButtonNumber == item.y.ToString()));
                        }
                        else
                        {
                            SetModelPro(Enum_Operation_Type.PasteProPeq, PEQList.First(y => y.EqButtonNumber == item.y.ToString()));
                        }
                        // 30 ms between speaker frames, so the device is not flooded.
                        _ = await EventAggregator.GetEvent<TaskDelay>().Publish(30);
                    }
                    //为Speaker设置通道值
                    if (ChangeKey == null) ChangeKey = SelectModel.Index;
                    ExecuteEqLostFousCommand((EQBtnGroupName, ChangeKey));
                    EventAggregator.GetEvent<ShowMsgEvent>().Publish($"{ChannelName}:{ChangeKey}");
                    EventAggregator.GetEvent<ShowNameEvent>().Publish("paste");
                });
            }
            else
            {
                Task.Run(async () =>
                {
                    foreach (var item in copyList)
                    {
                        // Entries copied from a different channel type are skipped.
                        if (item.x != (int)ChannelType) continue;
                        if (item.y == 14 || item.y == 15)
                        {
                            SetModelPro(Enum_Operation_Type.PasteProHpLp, PEQList.First(y => y.EqButtonNumber == item.y.ToString()));
                        }
                        else
                        {
                            SetModelPro(Enum_Operation_Type.PasteProPeq, PEQList.First(y => y.EqButtonNumber == item.y.ToString()));
                        }
                        // The non-speaker paste waits 20 ms between frames.
                        _ = await EventAggregator.GetEvent<TaskDelay>().Publish(20);
                    }
                    EventAggregator.GetEvent<ShowNameEvent>().Publish("paste");
                });
            }
        }
        /// <summary>
        /// 粘贴过滤策略
        /// </summary>
        /// <param name="Ex">粘贴的下标</param>
        /// <param name="devRel">当前设备数据对象</param>
        /// <param name="type">通道类型</param>
        /// <returns>是否粘贴成功</returns>
        public bool PrasteFilter(string Ex, DevRelatedInfo devRel, Enum_Channel_Type type, string chn)
        {
            //先看是否符合msg规则
            if (!Public_Function.RuleJudge(type, chn))
            {
                MessageBox.Show("粘贴混音通道与EQ的通道不一致！", "错误");
                return false;
            }

            // mtp is never changed from 0 in this method.
            int mtp = 0, mnum = 0, mchn = 0, mcp = 0, mz2 = 0, mz22 = 0, mz44 = 0, mz4 = 0, mz6 = 0;
            int mY = 0;
            switch (type)
            {
                case Enum_Channel_Type.OUTPUT:
                case Enum_Channel_Type.PEMIXINPUTCHANNEL:
                    // Output and pemix input-channel clipboards are checked as wireless channels,
                    // with the sub-type as row.
                    mY = (int)EqParameter.temModel.SubType; type = Enum_Channel_Type.WIRELESSCHANNEL; mchn = 6; mcp = 1; mz2 = 1; mz22 = 0; mz44 = 1; mz4 = 1; mz6 = 1; mnum = 12; break;
                case Enum_Channel_Type.WIRELESSCHANNEL:
                case Enum_Channel_Type.PEMIXINPUT:
                    // Wireless and pemix input use the same wireless rules, offset by 6 rows. For
                    // example, sub-type 1 gives row 7.
                    mY = 6 + (int)EqParameter.temModel.SubType; type = Enum_Channel_Type.WIRELESSCHANNEL; mchn = 6; mcp = 1; mz2 = 1; mz22 = 0; mz44 = 1; mz4 = 1; mz6 = 1; mnum = 12; break;
                case Enum_Channel_Type.INPUT:
                    // Input sub-types other than 0 and 1 leave every parameter at 0.
                    switch ((int)EqParameter.temModel.SubType)
                    {
                        case 0:
                            mY = 12; type = Enum_Channel_Type.INPUT; mchn = 12; mcp = 2; mz2 = 1; mz22 = 1; mz44 = 0; mz4 = 0; mz6 = 0; mnum = 12; break;
                        case 1:
                            mY = 13; type = Enum_Channel_Type.INPUT; mchn = 13; mcp = 1; mz2 = 0; mz22 = 0; mz44 = 0; mz4 = 0; mz6 = 0; mnum = 12; break;
                    }
                    break;
                case Enum_Channel_Type.SPEAKER:
                    // Speaker sub-types other than 0 and 2 leave every parameter at 0.
                    switch ((int)EqParameter.temModel.SubType)
                    {
                        case 0:
                            mY = 0; type = Enum_Channel_Type.SPEAKER; mchn = 0; mcp = 5; mz2 = 3; mz22 = 0; mz44 = 0; mz4 = 0; mz6 = 0; mnum = 12; break;
                        case 2:
                            mY = 2; type = Enum_Channel_Type.SPEAKER; mchn = 1; mcp = 2; mz2 = 2; mz22 = 0; mz44 = 0; mz4 = 0; mz6 = 0; mnum = 12; break;
                    }
                    break;
                case Enum_Channel_Type.SUB:
                    mY = 0; type = Enum_Channel_Type.SUB; mchn = 0; mcp = 5; mz2 = 3; mz22 = 0; mz44 = 0; mz4 = 0; mz6 = 0; mnum = 12; break;
            }

            if (!EQListHelper.CHNandq_IndexRule(type, devRel.GetMicNum().Item1, mchn, mY))
            {
                MessageBox.Show("粘贴混音通道与EQ的通道不一致！", "错误");
                return false;
            }

            // All six rules must pass. The first failing rule stops the chain, and the out value
            // is not used.
            if (!EQListHelper.Device_EQRule(mtp, mnum, devRel.WirelessChannelNum * 6, 6, 1, out int m312)
                || !EQListHelper.Device_EQRule(mtp, mnum, mcp, mz2, 0, out m312)
                || !EQListHelper.Device_EQRule(mtp, mnum, mcp, mz22, 1, out m312)
                || !EQListHelper.Device_EQRule(mtp, mnum, mcp, mz4, 3, out m312)
                || !EQListHelper.Device_EQRule(mtp, mnum, mcp, mz44, 4, out m312)
                || !EQListHelper.Device_EQRule(mtp, mnum, mcp, mz6, 5, out m312))
            {
                MessageBox.Show("粘贴混音通道与EQ的通道不一致！", "错误");
                return false;
            }

            return true;
        }
        /// <summary>
        /// 属性改变事件
        /// </summary>
        /// <param name="key"></param>
        /// <param name="data"></param>
        private void ModelChangeEvent(string key, PEQModel data)
        {
            // Changes made while IsEqSet is false, that is during programmatic refreshes, are not
            // sent.
            if (!IsEqSet) return;
            (EqChartModelList[SelectPeqIndex].ChannelKey, EqChartModelList[SelectPeqIndex].Data) = (EQChannelName, new EQChartModel(SelectModel.EqCtrList));
            EqChartModelList[SelectPeqIndex].Data.NScrollValue = SelectPeqIndex;
            EqChartModelList[SelectPeqIndex].Data.ItemBypassValue = data.ProBypassValue;

            if (IsEqSet)
                hpfSlider = 3;
            EventAggregator.GetEvent<ShowMsgEvent>().Publish("click");
            if (key == "Value") EventAggregator.GetEvent<ShowMsgEvent>().Publish(data.Name);
            // Only value and bypass changes trigger a resend. Each band in the info list causes a
            // separate PeqValueChangeEvent.
            if (key == "Value" || key == "ProBypassValue") EqViewModel.MakePeqInfo(SourcePara, EQBtnGroupName).ToList().ForEach((x) => PeqValueChangeEvent(x.Split(':')[0]));
        }
        private void ResetEq()
        {
            // The order matters here. The chart and the bypass state are reset while IsEqSet is
            // false. The flag is turned back on before PeqValueChangeEvent, so that the reset
            // state is sent once.
            IniHLPvalue();
            IsEqSet = false;
            ChartPointChange(ChartPointNum);
            PeqList.Values.ForEach(y =>
            {
                foreach (var item in y)
                    item.ProBypassValue = "Bypass";
            });
            EqAllBypasslist.Values.ForEach(y => y.EqBypassValue = true);
            CurDevRel.dicMain[0].dicSub.Values.ForEach(y => y.ForEach(x => (x as ShowModel).IsShow = false));
            CurDevRel.dicMain[0].dicSub.Values.ForEach(y => y.ForEach(x => (x as ShowModel).Value = "Bypass"));
            SetBypass();
            IsEqSet = true;
            PeqValueChangeEvent("all");
        }
        /// <summary>
        /// 等待EQ发送完毕
        /// </summary>
        private void TaskDelaySendEQ(Queue<DataFrame> queue, DevRelatedInfo devRelated)
        {
            int count = 0;
            // Keeps sending while Send reports more frames, with 15 ms between them. Then it waits
            // a further 400 ms. Both waits block the calling thread.
            while (DevOperate.Send(queue, devRelated))
            {
                count++;
                logger.LogInformation("发送Count：" + count);
                EventAggregator.GetEvent<TaskDelay>().Publish(15).Wait();
            }
            EventAggregator.GetEvent<TaskDelay>().Publish(400).Wait();
        }
        /// <summary>
        /// 获取默认值
        /// </summary>
        /// <param name="inFrequencyMap"></param>
        /// <param name="InVirFcList"></param>
        /// <param name="InFcList"></param>
        /// <param name="isVirtual"></param>
        /// <param name="channel"></param>
        /// <param name="fcindex"></param>
        private float GetDefaultValue(Dictionary<string, List<int>> inFrequencyMap, string[] InVirFcList, string[] InFcList, bool isVirtual, string channel, int fcindex)
        {
            var defVal = EqDefaultValueHelper.Instance.GetList<EqValuePair>(channel, isVirtual).Values.FirstOrDefault(x => x.Key == fcindex);
            // Band 13 always takes the plain default and never looks at the frequency map.
            if (fcindex == 13)
                return defVal.Value;
            if (inFrequencyMap != null)
            {
                var target = InVirFcList.ToList();
                target.Add(InFcList[fcindex]);
                foreach (var key in inFrequencyMap)
                {
                    var currentPresets = string.Join(",", key.Value);
                    // The check works on the joined text, so for example index 1 also matches a
                    // preset list containing 12. Entries for the channel itself are ignored.
                    if (currentPresets.Contains($"{fcindex}") && key.Key != channel)
                    {
                        // Keys that end with a space are looked up in the virtual list, and all
                        // others in the normal list.
                        var totalIndex = key.Key.EndsWith(" ") ? Array.IndexOf(InVirFcList, key.Key) : Array.IndexOf(InFcList, key.Key);
                        var f = isVirtual ? InVirFcList[totalIndex] : InFcList[totalIndex];
                        defVal = EqDefaultValueHelper.Instance.GetList<EqValuePair>(channel, isVirtual).Values.Where(x => target.Any(y => y == f)).OrderBy(x => x.Value).FirstOrDefault(x => x.Key == fcindex);
                        break;
                    }
                }
            }
            return defVal.Value;
        }
        /// <summary>
        /// EQ选中事件
        /// </summary>
        /// <param name="data"></param>
        private void SelectChangeEvent(PEQModel data)
        {
            SelectPeq = data.EqCtrList[0];
            // Bands that have an HP/LP model widen the step limit to 299.
            if (data.HLPModel != null) HlpfViewModel.HpMax = HlpfViewModel.LpMax = 299;
            // A visible filter gets 12 entries and a hidden one gets 1.
            HpfViewModel.Count = HpfVisibility == System.Windows.Visibility.Visible ? 12 : 1;
            LpfViewModel.Count = LpfVisibility == System.Windows.Visibility.Visible ? 12 : 1;
            ChartPointChange(ChartPointNum);
            TimeSetQGain();
        }
        /// <summary>
        /// 根据频段显示颜色
        /// </summary>
        /// <param name="num"></param>
        /// <returns></returns>
        private Brush GetLineColor(int num)
        {
            var list = QueryLibrary.GetSelectRangeInFc(SourcePara).ToArray();
            // Numbers past the end of the range list reuse the last colour.
            int index = list.Length > num ? num : list.Length - 1;
            return EQHelper.BrushList[index];
        }
        /// <summary>
        /// 获取PEQLIST
        /// </summary>
        /// <param name="channel">当前通道名称</param>
        private void GetPeqList(string channel)
        {
            if (PeqList.Keys.Contains(EQBtnGroupName))
            {
                var inPeq = PeqList[EQBtnGroupName];

                var list = ReSetMaskInRange.Instance.GetData(SourcePara, channel);
                // Without a mask for this channel, every band is zeroed and bypassed.
                if (list == null)
                    inPeq.ForEach(x =>
                    {
                        x.Frequency = 0;
                        x.Gain = 0;
                        x.ProBypassValue = SelectModel.BypassList[0].Display;
                    });
                else
                {
                    // All bands are first reset to bypass, then filled from the mask using each
                    // band's Index.
                    inPeq.ForEach(x => x.ProBypassValue = SelectModel.BypassList[0].Display);
                    inPeq.ForEach(x =>
                    {
                        x.Frequency = (double)list[(int)x.Index].freq;
                        x.Gain = (double)list[(int)x.Index].mask;
                        x.ProBypassValue = FunctionHelper.GetEqDispname(list[(int)x.Index].peqradio);
                    });
                    // The last band is always left in bypass, whatever the mask says.
                    inPeq.Last().ProBypassValue = SelectModel.BypassList[0].Display;
                }
                // EqButtonNumber is 1-based: "1" reads array slot 0. A non-numeric button such as
                // "Input1" makes the parse throw.
                var f = inPeq[UInt32.Parse(SelectModel.EqButtonNumber) - 1];
                SelectPeq.Frequency = f.Frequency;
                SelectPeq.Gain = f.Gain;
                SelectPeq.ProBypassValue = f.ProBypassValue;
            }
            if (HpfList.Keys.Contains(EQBtnGroupName))
                ReGetDefaultValue(new Dictionary<string, ProHlpf>(HpfList), SourcePara, EQBtnGroupName);
            if (LpfList.Keys.Contains(EQBtnGroupName))
                ReGetDefaultValue(new Dictionary<string, ProHlpf>(LpfList), SourcePara, EQBtnGroupName);
            SendPeq(PeqList[EQBtnGroupName]);
        }
        private void ExecuteEqBtnClick(Peq data)
        {
            MakePeqInfoEventArgs = EqViewModel.MakePeqInfo(SourcePara, EQBtnGroupName);
            // Peq.Index is 1-based, so band 1 uses entry 0 of the info list.
            var item = MakePeqInfoEventArgs[(data.Index - 1)];
            EventAggregator.GetEvent<ShowMsgEvent>().Publish(item);
            DataFrame dataFrameCmd = ProtocolHelper.Instance.GetCmdAsyncT(CurDevRel, CurShowModel, MakePeqInfoEventArgs);
            DevOperate.SetRelateValue(dataFrameCmd, CurDevRel);
            // Limits are refreshed after the command is queued, and Q is moved to the middle of
            // the new range.
            UpdateQandGainMinMaxVal();
        }
        /// <summary>
        /// 表示等待底部通知中是否负责Q或Gain上下阈值
        /// </summary>
        private void UpdateQandGainMinMaxVal()
        {
            var range = ReSetCoefficientRanges.Instance.GetData(SourcePara, EQBtnGroupName);
            if (range != null)
            {
                MaxGain = range.maxEQGain;
                MinGain = range.minEQGain;
                MaxQ = range.maxQ;
                MinQ = range.minQ;
                MaxQ = Math.Floor(MaxQ * 10) / 10;
                MinQ = Math.Ceiling(MinQ * 10) / 10;
                // For example, limits of 0.2 and 2.6 set Q to 1.4.
                SelectPeq.Q = ((MaxQ + MinQ) / 2);
            }
        }
        /// <summary>
        /// 根据传入的key激活所有LineList中的对象的CheckedData属性
        /// </summary>
        /// <param name="key"></param>
        private void MakeVisableLine(string key)
        {
            // The same sequence as the PEQModel overload: the chart refresh runs with IsEqSet
            // false, so it is not sent.
            IsEqSet = false;
            ChartPointChange(ChartPointNum);
            // The first line is forced to checked unless it is the one that was clicked. This
            // keeps the selected curve drawn.
            LineList[0].CheckSelect = LineList[0].ItemKey != key ? true : LineList[0].CheckSelect;
            for (int i = 0; i < LineList.Count; i++)
            {
                if (LineList[i].ItemKey == key)
                {
                    LineList[i].CheckSelect = LineList[0].ItemKey != key ? !LineList[i].CheckSelect : LineList[i].CheckSelect;
                    string SelectButton1 = LineList[i].ItemKey;
                    var ind = SwitchStatus.PEQIndex.IndexOf(SelectButton1);
                    var item = EqChartModelList[ind];
                    // The entry is cloned before its flag is toggled, so the stored element is
                    // replaced rather than mutated in place.
                    item = (item.ChannelKey, (EQChartModel)EqChartModelList[ind].Data.Clone());
                    item.Data.CheckSelect = !item.Data.CheckSelect;
                    hpfSlider++;
                    EqChartModelList[ind] = (item.ChannelKey, item.Data);
                }
            }
            IsEqSet = true;
        }
        /// <summary>
        /// 根据传入的item激活LineList中的对象的CheckedData属性
        /// </summary>
        /// <param name="item"></param>
        private void MakeVisableLine(PEQModel item)
        {
            IsEqSet = false;
            ChartPointChange(ChartPointNum);
            // The main line stays checked whenever another band's line was clicked.
            LineList[0].CheckSelect = LineList[0].ItemKey != item.EqButtonNumber ? true : LineList[0].CheckSelect;
            for (int i = 0; i < LineList.Count; i++)
            {
                if (LineList[i].ItemKey == item.EqButtonNumber)
                {
                    LineList[i].CheckSelect = LineList[0].ItemKey != item.EqButtonNumber ? !LineList[i].CheckSelect : LineList[i].CheckSelect;
                    string SelectButton1 = LineList[i].ItemKey;
                    // ItemKey must be present in PEQIndex, or the lookup index is -1.
                    var ind = SwitchStatus.PEQIndex.IndexOf(SelectButton1);
                    var data = EqChartModelList[ind];
                    data = (data.ChannelKey, (EQChartModel)EqChartModelList[ind].Data.Clone());
                    data.Data.CheckSelect = !data.Data.CheckSelect;
                    hpfSlider++;
                    EqChartModelList[ind] = (data.ChannelKey, data.Data);
                }
            }
            IsEqSet = true;
        }
        /// <summary>
        /// 设置PEQ改变后的变化-刷新
        /// </summary>
        /// <param name="chartPointNum"></param>
        private void ChartPointChange(uint chartPointNum)
        {
            ChartPointNum = chartPointNum;
            var (peqs, hpf, lpf) = ConvertModelToTEqValueTParam(PEQList.Select(x => x.Model).ToArray());
            (PhaseLine, CharLine) = MakePeqLine(peqs, hpf, lpf, chartPointNum, EqAllBypassClick);
            //修复全部展示时的BUG，曲线没有展示的的时候不进入，三个通道展示只用1、2的数据刷新，绘图极为浪费效率
            bool isChange = false;
            for (int i = 0; i < LineList.Count; i++)
            {
                // Only checked lines other than the selected one are refreshed. LineList[0] is
                // rewritten only when at least one of them changed.
                if (LineList[i].CheckSelect == true && LineList[i].Index != SelectPeqIndex)
                {
                    LineList[i] = EqChartModelList[SwitchStatus.PEQIndex.IndexOf(LineList[i].ItemKey)].Data;
                    isChange = true;
                }
            }
            if (isChange)
                LineList[0] = EqChartModelList[SelectPeqIndex].Data;
        }
        /// <summary>
        /// 获取传入的数据的EQ曲线
        /// </summary>
        /// <param name="peqs"></param>
        /// <param name="hpf"></param>
        /// <param name="lpf"></param>
        /// <param name="chartPointNum"></param>
        private Tuple<double[], double[]> MakePeqLine(ProPeq[] peqs, ProHlpf hpf, ProHlpf lpf, uint chartPointNum, bool allBypass)
        {
            //Q修正没有采用Equalizer默认写死的高低通滤波器，
            var (maxHz, minHz) = (QueryLibrary.GetSelectRangeInFc(SourcePara).Max(), QueryLibrary.GetSelectRangeInFc(SourcePara).Min());//20000, 20
            // Placeholders are used when no filters apply: one pass-through HLP and one flat band
            // at the top frequency.
            EQAlgorithm.tHlpfParam[] hlps = new EQAlgorithm.tHlpfParam[1] { new EQAlgorithm.tHlpfParam(0, maxHz, 0.5f) };
            EQAlgorithm.tEqParam[] eqcoe = new EQAlgorithm.tEqParam[1] { new EQAlgorithm.tEqParam(FunctionHelper.GetEqValue(SelectModel.BypassList[0].Display), maxHz, 0, 0.85f) };
            ResetEQAndHLP(peqs, hpf, lpf, ref hlps, ref eqcoe, allBypass);
            // Curve mode 0 is used when nothing is selected or when Pdwn is set. Pdwn is cleared,
            // so it applies only once.
            int index = SelectedIndex == -1 ? 0 : 1;
            if (Pdwn == true)
                (index, Pdwn) = (0, false);
            //HLP默认的时候取的点要一样
            double[] datas = allBypass == true ? new double[1] { 0 } : EqualizerHelper.MakePeqLine(hlps, eqcoe, new float[2] { maxHz, minHz }, chartPointNum, index);
            double[] phases = EqualizerHelper.MakePhaseLine(hlps, eqcoe, new uint[2] { maxHz, minHz }, chartPointNum);
            return new Tuple<double[], double[]>(phases, datas);
        }
        private void ResetEQAndHLP(ProPeq[] peqs, ProHlpf hpf, ProHlpf lpf, ref EQAlgorithm.tHlpfParam[] hlps, ref EQAlgorithm.tEqParam[] peqlist, bool allBypass)
        {
            if (allBypass)
            {
                // All-bypass keeps only the placeholder band. The other 12 slots stay default, and
                // both filters are set to Bypass.
                var newPeqList = new EQAlgorithm.tEqParam[13];
                Array.Copy(peqlist, 0, newPeqList, 0, 1);
                hlps = new EQAlgorithm.tHlpfParam[2];
                hlps[0] = Algorithm.HpfType.Instance("Bypass", 255);
                hlps[1] = hlps[0];
                peqlist = newPeqList;
                return;
            }
            //将当前的HpLP添加到计算中
            if (hpf != null && lpf != null)
            {
                double freqHp = (double)hpf.FrequencyValue;
                double freqLp = (double)lpf.FrequencyValue;
                // On pemix pages the raw steps are converted to Hz using the HPF interval, unless
                // they sit at the unfiltered ends 0 and 127.
                if ((freqHp != 0 || freqLp != 127) && (SelectedItem.Key.ToLower().StartsWith("pemixinput") || SelectedItem.Key.ToLower().StartsWith("pemixoutput")) && hpf.IntervalFrequency.HasValue)
                    (freqHp, freqLp) = (HpMath.ToFrequency(freqHp, hpf.IntervalFrequency.Value), HpMath.ToFrequency(freqLp, hpf.IntervalFrequency.Value));
                hlps = new EQAlgorithm.tHlpfParam[2] { FunctionHelper.GetAlgValueFromHlp(hpf), FunctionHelper.GetAlgValueFromHlp(lpf) };
                //只有Speaker、Sub，PEMIXInput，PEMIXOutput才添加
                if (SelectedItem.Key.ToUpper().StartsWith("SPEAKER") || SelectedItem.Key.ToUpper().StartsWith("SUB")
                    || ((SelectedItem.Key.Replace(" ", "").ToLower().StartsWith("pemixinput") || SelectedItem.Key.Replace(" ", "").ToLower().StartsWith("pemixoutput")) && (((SelectedItem.Key.Replace(" ", "").ToLower().StartsWith("pemixinput") && ChannelType == Enum_Channel_Type.PEMIXINPUTCHANNEL) || (SelectedItem.Key.Replace(" ", "").ToLower().StartsWith("pemixoutput") && ChannelType == Enum_Channel_Type.PEMIXOUTPUT)) || HpLp)))
                {
                    // The filter edges are turned into canvas x positions. A bypassed HPF counts
                    // as 20 Hz and a bypassed LPF as 20000 Hz.
                    var hp = CanvasCoordinateTransform.Instance.FrequencyToPoint((hpf.Type != "Bypass" ? (float)freqHp : 20), 0, 0, 1, 0, 100, 0, 0, 300, 10).x;
                    var lp = CanvasCoordinateTransform.Instance.FrequencyToPoint((lpf.Type != "Bypass" ? (float)freqLp : 20000), 0, 0, 1, 0, 100, 0, 0, 300, 10).x;
                    // peq counts the bands that lie between the two edges. count starts at 14,
                    // which is 13 bands plus one edge slot.
                    int count = 14;
                    var peq = peqs.Where(x => hp <= (int)x.Frequency && (int)x.Frequency <= lp).Count();
                    // With both filters bypassed, all bands are used and count drops to 13.
                    if (hpf.Type == "Bypass" && lpf.Type == "Bypass")
                    {
                        //两个通道都ByssPass
                        count = 13;
                        peq = peqs.Length;
                    }
                    else if (hpf.Type == "Bypass" && lpf.Type != "Bypass")
                    {
                        //高通频谱大于LP频谱--最高点
                        if (FunctionHelper.GetFrequncyByIndex(peqs[0]) > (double)lpf.FrequencyValue)
                            count = 2;
                        peq++;
                    }
                    else if (hpf.Type != "Bypass" && lpf.Type == "Bypass")
                    {
                        //Lp频谱小于HP频谱--最低点
                        if (FunctionHelper.GetFrequncyByIndex(peqs[peqs.Length - 1]) < (double)hpf.FrequencyValue)
                            count = 2;
                        peq++;
                    }
                    else
                    {
                        //最高点和最低点
                        if (FunctionHelper.GetFrequncyByIndex(peqs[peqs.Length - 1]) < (double)hpf.FrequencyValue && FunctionHelper.GetFrequncyByIndex(peqs[0]) > (double)lpf.FrequencyValue)
                            count = 3;
                        peq += 2;
                    }
                    // The list grows only when it is shorter than count, and then to peq entries.
                    var oldLength = peqlist.Length;
                    if (oldLength < count)
                        Array.Resize(ref peqlist, peq);
                    if (count != 2)
                    {
                        // Edge slots are flat bands with 0 dB, Q 0.2 and 2.63, at 20000 Hz and,
                        // when count is at least 3, at 18000 Hz.
                        peqlist[peq - 1] = new EQAlgorithm.tEqParam(0, 20000, 0.2f, 2.63f);
                        if (count >= 3)
                            peqlist[count - 1] = new EQAlgorithm.tEqParam(0, 18000, 0.2f, 2.63f);
                        if (hpf.Type == "Bypass" && lpf.Type == "Bypass")
                        {
                            for (int i = 0; i < peqs.Length; i++)
                                peqlist[i + 1] = FunctionHelper.GetAlgValueFromPeq(peqs[i]);
                            // Slot 1 is replaced by a flat band at the first PEQ's frequency,
                            // overwriting the band copied there.
                            peqlist[1] = new EQAlgorithm.tEqParam(0, (float)peqs[0].Frequency, 0.2f, 2.63f);
                        }
                        else
                        {
                            int min = 0, max = 0;
                            for (int i = 0; i < peqs.Length; i++)
                            {
                                // When the HPF is active and the LPF is at its top or bypassed,
                                // bands are copied straight across.
                                if ((hpf.FrequencyValue != 0 || hpf.Type == "Bypass") && (lpf.FrequencyValue == 127 || lpf.Type == "Bypass"))
                                    peqlist[i + 1] = FunctionHelper.GetAlgValueFromPeq(peqs[i]);
                                else if (hpf.Type != "Bypass" && hp <= (int)(peqs[i].Frequency))
                                {
                                    if (peqlist.Length <= peq - 1)
                                        Array.Resize(ref peqlist, peq);
                                    // An active HPF inserts a flat band at its frequency in slot
                                    // 1, and the later bands are shifted up by one.
                                    peqlist[1] = new EQAlgorithm.tEqParam(0, (float)freqHp, 0.2f, 2.63f);
                                    for (int j = peqs.Length; j > i; j--)
                                        peqlist[j + 1] = FunctionHelper.GetAlgValueFromPeq(peqs[j - 1]);
                                    break;
                                }
                                else if (lpf.Type != "Bypass" && lp >= (int)(peqs[i].Frequency))
                                {
                                    min = i;
                                    for (int k = 0; k < i; k++)
                                        peqlist[k + 1] = FunctionHelper.GetAlgValueFromPeq(peqs[k]);
                                    if (peqlist.Length <= peq - 2)
                                        Array.Resize(ref peqlist, peq - 1);
                                    // An active LPF inserts a flat band at its frequency in slot
                                    // 2.
                                    if ((int)count == min + 1 || hpf.Type != "Bypass")
                                        peqlist[2] = new EQAlgorithm.tEqParam(0, (float)freqLp, 0.2f, 2.63f);
                                    else
                                    {
                                        for (int l = i; l < peqs.Length; l++)
                                        {
                                            if (peq - 1 < l)
                                                Array.Resize(ref peqlist, l + 2);
                                            peqlist[2] = new EQAlgorithm.tEqParam(0, (float)freqLp, 0.2f, 2.63f);
                                            peqlist[l + 2] = FunctionHelper.GetAlgValueFromPeq(peqs[l]);
                                        }
                                    }
                                    //只点击了低通按钮导致高频全为0
                                    if (peqlist[peqlist.Length - 1].frequency == 0)
                                        peqlist[peqlist.Length - 1] = new EQAlgorithm.tEqParam(0, 20000, 0.2f, 2.63f);
                                    break;
                                }
                            }
                            //需要对高频进行处理--它的真实值就是nil的下一个值
                            max = peqs.Length - 1;
                            // When the high end is not already covered, one extra slot is added
                            // and a flat 20000 Hz band is placed near the top.
                            if (peqlist[peqlist.Length - 3].frequency <= 18000 || peqlist[peqlist.Length - 2].frequency == 20000)
                            {
                                var temp = new EQAlgorithm.tEqParam[peqlist.Length + 1];
                                for (int m = 0; m < peqlist.Length; m++)
                                {
                                    //该情况只会出现在HPF有值LPF的Bypass的情况下，因为LPF有值并且存在着20000Hz高频，替换了Bypass的20000
                                    if (peqlist[peqlist.Length - 3].frequency <= 18000 && peqlist[peqlist.Length - 3].Type != "Bypass")
                                    {
                                        if (m <= max + 2)
                                            temp[m] = peqlist[m];
                                        else if (m > max + 2)
                                            temp[m + 1] = peqlist[m];
                                        if (m == max + 2)
                                            temp[m + 1] = new EQAlgorithm.tEqParam(0, 20000, 0.2f, 2.63f);
                                    }
                                    else
                                    {
                                        if (m <= max + 3)
                                            temp[m] = peqlist[m];
                                        if (m == max + 4)
                                            temp[m] = new EQAlgorithm.tEqParam(0, 20000, 0.2f, 2.63f);
                                    }
                                }
                                peqlist = temp;
                            }
                        }
                    }
                }
            }
        }
        private void ExecuteEqPresetCommand()
        {
        }
        /// <summary>
        /// These predicates match the factory positions of the edge bands: band 1 at 0 Hz, band 13
        /// at 18000 Hz.
        /// </summary>
        private bool IsEdgeDefaultPeq(ProPeq p)
        {
            return
            p.Index == 1 && (int)p.Frequency == 0 ||
            p.Index == 13 && (int)p.Frequency == 18000;
        }
        private async Task ResetPresetQAsync()
        {
        }
        /// <summary>
        /// Matches the low-end defaults: band 1 at 0 Hz, and bands 2 and 3 at 16 Hz.
        /// </summary>
        private bool IsLowDefaultPeq(ProPeq p)
        {
            return
            p.Index == 1 && (int)p.Frequency == 0 ||
            (p.Index == 2 || p.Index == 3) && (int)p.Frequency == 16;
        }
        private bool IsLowMidDefaultPeq(ProPeq p)
        {
            return
            p.Index == 2 && (int)p.Frequency == 16 ||
            p.Index == 4 && (int)p.Frequency == 13000;
        }
        /// <summary>
        /// The &amp;&amp; and || operators are not grouped, so after the first pair each
        /// StartsWith/Index test is evaluated on its own, without its SourcePara check.
        /// </summary>
        private bool IsFirstPresetPoint(ParamModel d)
        {
            return
            SourcePara == Enum_Channel_Type.INPUT &&
            EQBtnGroupName.StartsWith("Input1") && d.Index == 5 && (int)d.frequency == 1000 ||
            SourcePara == Enum_Channel_Type.PEMIXINPUT &&
            EQBtnGroupName.StartsWith("Input 1-2") && d.Index == 1 && (int)d.frequency == 0 ||
            EQBtnGroupName.StartsWith("Input 3-4") && d.Index == 7 && (int)d.frequency == 10000 ||
            SourcePara == Enum_Channel_Type.PEMIXOUTPUT &&
            EQBtnGroupName.StartsWith("Wireless") && d.Index == 3 && (int)d.frequency == 32 ||
            EQBtnGroupName.StartsWith("Input") && d.Index == 7 && (int)d.frequency == 10000 ||
            SourcePara == Enum_Channel_Type.OUTPUT &&
            EQBtnGroupName.StartsWith("Output") && d.Index == 7 && (int)d.frequency == 10000 ||
            SourcePara == Enum_Channel_Type.SPEAKER && d.Index == 3 && (int)d.frequency == 250;
        }
        private bool IsSecondPresetPoint(ParamModel d)
        {
            return
             SourcePara == Enum_Channel_Type.INPUT &&
             EQBtnGroupName.StartsWith("Input2") && d.Index == 5 && (int)d.frequency == 1000 ||
             SourcePara == Enum_Channel_Type.PEMIXINPUT &&
             (EQBtnGroupName.StartsWith("Input 1-2") || EQBtnGroupName.StartsWith("Input 3-4")) && d.Index == 1 && (int)d.frequency == 0 ||
             SourcePara == Enum_Channel_Type.PEMIXOUTPUT &&
             EQBtnGroupName.StartsWith("Wireless") && d.Index == 7 && (int)d.frequency == 16000 ||
             SourcePara == Enum_Channel_Type.OUTPUT &&
             EQBtnGroupName.StartsWith("Output") && d.Index == 7 && (int)d.frequency == 10000 ||
             SourcePara == Enum_Channel_Type.SPEAKER && d.Index == 3 && (int)d.frequency == 250;
        }
        /// <summary>
        /// Band 5 at 1000 Hz is the centre point on pemix, speaker and Input2 channels.
        /// </summary>
        private bool IsCenterPresetPoint(ParamModel d)
        {
            return
               SourcePara == Enum_Channel_Type.INPUT &&
               EQBtnGroupName.StartsWith("Input2") && d.Index == 5 && (int)d.frequency == 1000 ||
               SourcePara == Enum_Channel_Type.PEMIXINPUT && d.Index == 5 && (int)d.frequency == 1000 ||
               SourcePara == Enum_Channel_Type.PEMIXOUTPUT && d.Index == 5 && (int)d.frequency == 1000 ||
               SourcePara == Enum_Channel_Type.SPEAKER && d.Index == 5 && (int)d.frequency == 1000;
        }
        private void PlayPresetLines()
        {
        }
    }
}
