using Calvonia.Modules.Models;
using DevOperate;
using Mconsole.Modules.Models.EQ;
using Mconsole.Modules.Models.FunctionModule;
using Mconsole.Services;
using Prism.Commands;
using Prism.Common;
using Prism.Ioc;
using Prism.Regions;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;

namespace Mconsole.Modules.ViewModels.Wins.Group.Crl
{
    /// <summary>
    /// A group's EQ of one channel direction: the channels of the group's first device (the one
    /// shown), and a band, filter or EQ bypass set on a channel goes to that channel of every device
    /// of the group.
    /// </summary>
    class EQChartCrlViewModel : CrlViewModelBase
    {
        /// <summary>The devices of the group; the first is the one shown.</summary>
        private readonly List<DeviceMenuModel> _devices;

        public EQChartCrlViewModel(IEnumerable<DeviceMenuModel> devices, Enum_Channel_Type channelType)
        {
            _devices = devices.ToList();
            ChannelType = channelType;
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
        /// <summary>
        /// The first device's channels of the direction, each band edit of one going to the group;
        /// the first channel is the one edited.
        /// </summary>
        public override void CreateData(IParameters parameter)
        {
            base.CreateData(parameter);
            GetPeqList(null);
            foreach (PEQModel item in PEQList)
            {
                item.ChangedEvent += ModelChangeEvent;
                item.IsShowLine = true;
            }
            SelectChangeEvent(PEQList.FirstOrDefault());
            MakeVisableLine("Line_All");
        }

        /// <summary>The closed screen no longer sends what its channels report, nor watches their bands.</summary>
        public override void Dispose()
        {
            foreach (PEQModel item in PEQList)
            {
                item.ChangedEvent -= ModelChangeEvent;
                item.Release();
            }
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
        /// 发布Group页EQ状态: band index of the channel data (or, for -1, its filters and EQ bypass)
        /// is copied into that channel of every device of the group and sent to the device.
        /// </summary>
        private void GroupSetValue(PEQModel data, int index)
        {
            foreach (DeviceMenuModel item in _devices)
            {
                DevMess mess = item.DevMess;
                // Devices that have no such channel are skipped.
                if (mess?.Get_PEQ_For_Type(ChannelType)?.TryGetValue(data.Channal, out ProPeq[] peqs) != true)
                {
                    continue;
                }
                if (index >= 0 && index < peqs.Length && index < data.Peq.Count)
                {
                    Peq from = data.Peq[index].Peq, to = peqs[index].Peq;
                    if (to != from)
                    {
                        to.Fc = from.Fc; to.Gain = from.Gain; to.Q = from.Q; to.Type = from.Type; to.Bypass = from.Bypass;
                    }
                    DevOperateRelevantMethod.Instance?.SendBlock(item.DevRelated, peqs[index], CFunIndex.FUN_PEQ_SET);
                    continue;
                }
                if (index >= 0)
                {
                    continue;
                }
                foreach (var (from, to) in new[] { (data.Hpf, mess.Get_Hpf_For_Type(ChannelType)?.GetValueOrDefault(data.Channal)), (data.Lpf, mess.Get_Lpf_For_Type(ChannelType)?.GetValueOrDefault(data.Channal)) })
                {
                    if (from == null || to == null) continue;
                    if (to != from)
                    {
                        to.Hlpf.Fc = from.Hlpf.Fc; to.Hlpf.Type = from.Hlpf.Type; to.Hlpf.Bypass = from.Hlpf.Bypass;
                    }
                    DevOperateRelevantMethod.Instance?.SendBlock(item.DevRelated, to, CFunIndex.FUN_HLPF_SET);
                }
                ProBypass bypass = mess.Get_EQ_Bypass_For_Type(ChannelType)?.GetValueOrDefault(data.Channal);
                if (data.EQAllByPass != null && bypass != null)
                {
                    bypass.Bypass.BpValue = data.EQAllByPass.Bypass.BpValue;
                    DevOperateRelevantMethod.Instance?.SendBlock(item.DevRelated, bypass, CFunIndex.FUN_EQ_BYPASS_SET);
                }
            }
        }
        public override DevRelatedInfo CurDevRel { get => _devices[0].DevRelated; }
        public override DevMess CurMess { get => _devices[0].DevMess; }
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
        private int _selectPeqIndex;
        /// <summary>
        /// 选中索引--切换EQChartPage页
        /// </summary>
        public int SelectPeqIndex { get => _selectPeqIndex; set => SetProperty(ref _selectPeqIndex, value); }
        public string SelectButton { get; set; }
        /// <summary>
        /// PEQList集合: one model per channel of the direction
        /// </summary>
        public ObservableCollection<PEQModel> PEQList { get; set; } = new ObservableCollection<PEQModel>();
        private PEQModel _selectModel;
        /// <summary>
        /// 选中的PEQModel数据
        /// </summary>
        public PEQModel SelectModel { get => _selectModel; set => SetProperty(ref _selectModel, value); }
        private Peq _selectPeq;
        public Peq SelectPeq { get => _selectPeq; set => SetProperty(ref _selectPeq, value); }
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
        private EQChartModel _selectLine = new EQChartModel();
        public EQChartModel SelectLine { get => _selectLine; set => SetProperty(ref _selectLine, value); }

        private int? _changeKey;
        /// <summary>
        /// LockFlag改变的key--estChanged使用: counts the redraws, so the chart draws again
        /// </summary>
        public int? ChangeKey { get => _changeKey; set => SetProperty(ref _changeKey, value); }
        public Enum_Channel_Type ChannelType { get; set; }
        /// <summary>The bands and filters kept by Copy for Paste.</summary>
        private PEQModel _copyEQData;
        #endregion

        #region Event
        /// <summary>
        /// EQChannel--LostFocusCommand Event: the edited band is held within the gain and Q limits
        /// (a change goes to the group).
        /// </summary>
        /// <param name="obj"></param>
        private void ExecuteEqLostFousCommand(object obj)
        {
            if (SelectPeq == null) return;
            SelectPeq.Gain = (float)Math.Max(MinGain, Math.Min(MaxGain, SelectPeq.Gain));
            SelectPeq.Q = (float)Math.Max(MinQ, Math.Min(MaxQ, SelectPeq.Q));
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
            model.IsShowLine = !model.IsShowLine;
            MakeVisableLine(model);
        }
        /// <summary>
        /// 重置事件
        /// </summary>
        private void ExecuteResetCommand()
        {
            if (SelectPeq == null) return;
            //设置gain大小为0
            SelectPeq.Gain = 0;
            // Reset puts the band into bypass with 0 dB gain. The Q range is forced to 0.2–2.63,
            // so Q becomes the midpoint of 1.415.
            SelectPeq.Bypass = 1;
            (MaxQ, MinQ) = (2.63, 0.2);
            SelectPeq.Q = (float)((MaxQ + MinQ) / 2);
        }
        /// <summary>
        /// 全部旁路事件: the edited channel's EQ bypass switches over and goes to the group
        /// </summary>
        private void AllByPassClick()
        {
            if (SelectModel?.EQAllByPass == null) return;
            SelectModel.EQAllByPass.Bypass.BpValue = SelectModel.EQAllByPass.Bypass.GetBypassToBool() ? 0u : 1u;
            GroupSetValue(SelectModel, -1);
            BypassSelectMethod();
        }
        /// <summary>
        /// 点击按钮旁路事件: the band's bypass switches over (the change goes to the group)
        /// </summary>
        /// <param name="eqType">the band's index</param>
        private void ItemByPassClick(string eqType)
        {
            if (SelectModel == null || !int.TryParse(eqType, out int index) || index < 0 || index >= SelectModel.Peq.Count) return;
            Peq eq = SelectModel.Peq[index].Peq;
            eq.Bypass = (byte)(eq.Bypass == 1 ? 0 : 1);
            BypassSelectMethod();
        }
        /// <summary>
        /// 预期最大的旁路事件: the shown bypass state and the curve follow the channel's filters
        /// </summary>
        private void BypassSelectMethod()
        {
            SelectModel.ALLBypass = SelectModel.GetALLBypass();
            MakeVisableLine(SelectModel);
        }

        /// <summary>The channel picked becomes the edited one.</summary>
        private void IsBtnAllSetting(PEQModel model)
        {
            if (model == null || model == SelectModel) return;
            SelectChangeEvent(model);
            MakeVisableLine("Line_All");
        }
        /// <summary>
        /// 选择通道下拉框改变事件: the edited channel's filters, as shown, go to the group
        /// </summary>
        private void SelectValueChanged_Evennt()
        {
            if (SelectModel == null) return;
            GroupSetValue(SelectModel, -1);
            MakeVisableLine(SelectModel);
        }
        #endregion
        /// <summary>
        /// 复制: the edited channel's bands and filters are kept for a paste.
        /// </summary>
        private void ExecuteEqCopyCommand()
        {
            if (SelectModel == null) return;
            _copyEQData = SelectModel.CopyEQ();
        }
        /// <summary>
        /// 粘贴: the copied bands and filters go onto the edited channel and to the group.
        /// </summary>
        private void ExecuteEqPasteCommand()
        {
            if (SelectModel != null && PrasteFilter(_copyEQData, CurDevRel, ChannelType, SelectModel.Channal))
                MakeVisableLine(SelectModel);
        }
        /// <summary>
        /// 粘贴过滤策略
        /// </summary>
        /// <param name="Ex">the copied bands and filters</param>
        /// <param name="devRel">当前设备数据对象</param>
        /// <param name="type">通道类型</param>
        /// <returns>是否粘贴成功</returns>
        public bool PrasteFilter(PEQModel Ex, DevRelatedInfo devRel, Enum_Channel_Type type, string chn)
        {
            var model = PEQList.FirstOrDefault(a => a.Channal == chn);
            if (Ex?.Peq == null || model == null || type != ChannelType) return false;
            // Each pasted band goes to the group through ModelChangeEvent as its values change.
            model.PasteEQ(Ex);
            GroupSetValue(model, -1);
            return true;
        }
        /// <summary>
        /// 属性改变事件: the band edited (key its index) goes to the group; a band the device
        /// answered with ("All") is only shown.
        /// </summary>
        /// <param name="key"></param>
        /// <param name="data"></param>
        private void ModelChangeEvent(string key, PEQModel data)
        {
            if (data == SelectModel)
                SelectChangeEvent(SelectModel);
            MakeVisableLine(data);
            if (key == "All") return;
            GroupSetValue(data, int.Parse(key));
        }
        /// <summary>
        /// EQ选中事件: the channel becomes the edited one and its band SelectPeqIndex is shown
        /// </summary>
        /// <param name="data"></param>
        private void SelectChangeEvent(PEQModel data)
        {
            if (data == null) return;
            if (SelectModel != null) SelectModel.IsSelected = false;
            data.IsSelected = true;
            SelectModel = data;
            SelectButton = data.Channal;
            if (SelectPeqIndex < 0 || SelectPeqIndex >= data.Peq.Count) SelectPeqIndex = 0;
            SelectPeq = data.Peq.Count > 0 ? data.Peq[SelectPeqIndex].Peq : null;
            UpdateQandGainMinMaxVal();
        }
        /// <summary>
        /// 获取PEQLIST: the first device's bands, filters and EQ bypass of the direction, one model
        /// per channel
        /// </summary>
        /// <param name="channel">当前通道名称</param>
        private void GetPeqList(string channel)
        {
            PeqList = CurMess?.Get_PEQ_For_Type(ChannelType) ?? new Dictionary<string, ProPeq[]>();
            HpfList = CurMess?.Get_Hpf_For_Type(ChannelType) ?? new Dictionary<string, ProHlpf>();
            LpfList = CurMess?.Get_Lpf_For_Type(ChannelType) ?? new Dictionary<string, ProHlpf>();
            EqAllBypasslist = CurMess?.Get_EQ_Bypass_For_Type(ChannelType) ?? new Dictionary<string, ProBypass>();
            PEQList = new ObservableCollection<PEQModel>(PeqList.Select(item => PEQModel.Of(item.Key, item.Value, HpfList, LpfList, EqAllBypasslist, CurMess.Get_ChannelNames_For_Type(ChannelType))));
            LineList = new ObservableCollection<EQChartModel>(PEQList.Select(item => item.EQChart = new EQChartModel { Channel = item.Channal }));
        }
        /// <summary>The band's button: the band becomes the edited one, with its gain and Q limits.</summary>
        private void ExecuteEqBtnClick(Peq data)
        {
            int index = SelectModel?.Peq.ToList().FindIndex(p => p.Peq == data) ?? -1;
            if (index < 0) return;
            SelectPeqIndex = index;
            SelectPeq = data;
            UpdateQandGainMinMaxVal();
        }
        /// <summary>
        /// 表示等待底部通知中是否负责Q或Gain上下阈值: the gain limit of the PEQ panel
        /// (<see cref="PEQViewModel.GainLimit"/>), Q 0.5 to 10
        /// </summary>
        private void UpdateQandGainMinMaxVal()
        {
            double val = PEQViewModel.GainLimit(SelectPeq);
            MinQ = 0.5;
            MaxQ = 10;
            MinGain = -val;
            MaxGain = val;
        }
        /// <summary>
        /// 根据传入的key激活所有LineList中的对象的CheckedData属性: every curve is redrawn from its
        /// channel's bands; "Line_All" also marks the edited channel selected
        /// </summary>
        /// <param name="key"></param>
        private void MakeVisableLine(string key)
        {
            foreach (PEQModel item in PEQList)
                MakeVisableLine(item);
            if (key is not null and "Line_All" && SelectModel != null)
                SelectModel.IsSelected = true;
            SelectLine = SelectModel?.EQChart;
        }
        /// <summary>
        /// 根据传入的item激活LineList中的对象的CheckedData属性: the channel's curve is drawn again
        /// (PEQModel.DrawLine) and the chart told
        /// </summary>
        /// <param name="item"></param>
        private void MakeVisableLine(PEQModel item)
        {
            if (item?.DrawLine() == true)
                ChangeKey = (ChangeKey ?? 0) + 1;
        }
        /// <summary>
        /// EQ预设: the edited channel's EQ as the first device keeps it (each band read back).
        /// </summary>
        private void ExecuteEqPresetCommand()
        {
            foreach (ProPeq band in SelectModel?.Peq ?? new ObservableCollection<ProPeq>())
                DevOperateRelevantMethod.Instance?.ReadPeq(CurDevRel, band);
        }
        private async Task ResetPresetQAsync()
        {
        }
        private void PlayPresetLines()
        {
        }
    }
}
