using AppHelper;
using DevOperate;
using HandyControl.Controls;
using Mconsole.Modules.Models.EQ;
using Mconsole.Modules.Models.FunctionModule;
using Mconsole.Services;
using Prism.Commands;
using Prism.Ioc;
using Prism.Services.Dialogs;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace Mconsole.Modules.ViewModels
{
    /// <summary>
    /// pep 参数设计
    /// </summary>
    public partial class PEQViewModel : FunctionViewModelBase
    {
        #region 属性

        #region EQ通用属性

        /// <summary>
        /// EQ界面standbtn 按键逻辑处理
        /// </summary>
        private DelegateCommand<Peq> eqBtnClick;
        public DelegateCommand<Peq> EqBtnClick => eqBtnClick ??= new DelegateCommand<Peq>(ExecuteEqBtnClick);

        /// <summary>
        /// 绘表 线条显示隐藏
        /// </summary>
        private DelegateCommand<PEQModel> sellineShowCommand;
        public DelegateCommand<PEQModel> SelectShowLineCommand => sellineShowCommand ?? (sellineShowCommand = new DelegateCommand<PEQModel>(SelectShowLine_Click));

        /// <summary>
        /// pep界面函数滤波器选择命令
        /// </summary>
        private DelegateCommand<PEQModel> selectCommand;
        public DelegateCommand<PEQModel> SelectCommand => selectCommand ?? (selectCommand = new DelegateCommand<PEQModel>(Select_Click));

        /// <summary>
        /// 滤波器类型改变
        /// </summary>
        private DelegateCommand selectvaluechangedCommand;
        public DelegateCommand SelectValueChangedCommand => selectvaluechangedCommand ?? (selectvaluechangedCommand = new DelegateCommand(SelectValueChanged_Evennt));

        /// <summary>
        /// eq界面的重置按钮
        /// </summary>
        private DelegateCommand resetCommand;
        public DelegateCommand ResetCommand => resetCommand ?? (resetCommand = new DelegateCommand(ExecuteResetCommand));

        /// <summary>
        /// 7EQ 组 Bypass 命令
        /// </summary>
        private DelegateCommand bypassclickcommand;
        public DelegateCommand AllByPassClickCommand => bypassclickcommand ?? (bypassclickcommand = new DelegateCommand(AllByPassClick));

        /// <summary>
        /// 单个 EQ的 Bypass 命令
        /// </summary>
        private DelegateCommand<string> by_clickCommand;
        public DelegateCommand<string> ItemPeqBypassCommand => by_clickCommand ?? (by_clickCommand = new DelegateCommand<string>(ItemByPassClick));


        /// <summary>
        /// 预设按钮命令
        /// </summary>
        private DelegateCommand eqpresetCommand;
        public DelegateCommand EqPresetCommand => eqpresetCommand ?? (eqpresetCommand = new DelegateCommand(ExecuteEqPresetCommand));


        /// <summary>
        /// 复制按钮命令
        /// </summary>
        private DelegateCommand eqcopyCommand;
        public DelegateCommand EqCopyCommand => eqcopyCommand ?? (eqcopyCommand = new DelegateCommand(ExecuteEqCopyCommand));

        /// <summary>
        /// 粘贴按钮命令
        /// </summary>
        private DelegateCommand eqpasteCommand;
        public DelegateCommand EqPasteCommand => eqpasteCommand ?? (eqpasteCommand = new DelegateCommand(ExecuteEqPasteCommand));

        /// <summary>
        /// 输入框失去焦点命令
        /// </summary>
        private DelegateCommand<object> eqLostFousCommand;
        public DelegateCommand<object> EqLostFousCommand => eqLostFousCommand ?? (eqLostFousCommand = new DelegateCommand<object>(ExecuteEqLostFousCommand));


        public PEQViewModel(string key, Enum_Channel_Type type)
        {
            Key = key;
            ChannelType = type;
            CreateData();
        }

        /// <summary>
        /// 初始化数据
        /// </summary>
        public override void CreateData()
        {
            #region 事件绑定
            GetPeqList();
            #endregion

            #region 属性绑定

            // One model per channel of the panel's type; a band changed in one is shown.
            foreach (PEQModel item in PEQList)
            {
                item.ChangedEvent += ModelChangeEvent;
                item.IsShowLine = true;
            }
            DecCount = CurMess?.Get_Peq_Count_For_Type(ChannelType) ?? 0;

            #endregion

            // The panel's channel (or the first) with its band 0 is shown first; the device's bands
            // are already in its record, so the step-button logic runs at once.
            SelectChangeEvent(PEQList.FirstOrDefault(a => a.Channal == Key) ?? PEQList.FirstOrDefault());
            MakeVisableLine("Line_All");
            ExecuteEqBtnClick(SelectPeq);
        }


        /// <summary>
        /// The closed panel no longer shows what its channels report.
        /// </summary>
        public override void Dispose()
        {
            foreach (PEQModel item in PEQList)
            {
                item.ChangedEvent -= ModelChangeEvent;
                item.Release();
            }
        }

        #region 事件

        /// <summary>
        /// True while the device's preset lock holds this panel's channel type.
        /// </summary>
        private bool islocked => Mconsole.Commom.Helper.PresetLockHelper.GetLockState(CurMess, ChannelType);

        private void ToastShow(string message) => Growl.Warning(message);

        /// <summary>
        /// EQ界面的重置逻辑处理
        /// </summary>
        private void ExecuteResetCommand()
        {
            var dialogService = ContainerLocator.Current.Resolve<IDialogService>();
            dialogService.ShowDialog("BaseDialogConfirm", new DialogParameters { { "title", "Confirm Reset" }, { "Message", "Are you sure want to reset parameter to default value?" } }, new Action<IDialogResult>(r =>
            {
                if (r.Result == ButtonResult.OK)
                {
                    ResetEq();
                }
            }));
        }

        /// <summary>
        /// 接收通道选择改变的消息
        /// </summary>
        /// <param name="channel">通道</param>
        protected override void DevSelectChannelEvent(string channel)
        {
            base.DevSelectChannelEvent(channel);
            // Every channel shares the group name EQ_GROUP.
            EQBtnGroupName = "EQ_GROUP";
            SelectChangeEvent(PEQList?.FirstOrDefault(a => a.Channal == channel));
            // The channel's bands are read back from the device; each answer replaces its band.
            foreach (ProPeq band in SelectModel?.Peq ?? new ObservableCollection<ProPeq>())
                DevOperateRelevantMethod.Instance?.ReadPeq(CurDevRel, band);
        }
        /// <summary>
        /// eqt图表选择命令
        /// </summary>
        /// <param name="model">选中的图表项</param>
        private void Select_Click(PEQModel model)
        {
            // Picking the channel that is already current does nothing, so the chart selection
            // state is not reset.
            if (model == null || model == SelectModel)
            {
                return;
            }
            SelectChangeEvent(model);
            MakeVisableLine("Line_All");
        }
        /// <summary>
        /// 图形显示隐藏
        /// </summary>
        /// <param name="model">图表项</param>
        private void SelectShowLine_Click(PEQModel model)
        {
            model.IsShowLine = !model.IsShowLine;
            MakeVisableLine(model);
        }


        /// <summary>
        /// pep界面的7个滤波器的bypass开关命令
        /// </summary>
        private void AllByPassClick()
        {
            //所有预设参数锁定的时候是不能执行Bypass按键的
            if (islocked)
            {
                ToastShow(UIText.PatchWriteProtected);
                return;
            }
            if (SelectModel?.EQAllByPass == null) return;
            // The channel's EQ bypass (bit 0) switches over and goes to the device.
            SelectModel.EQAllByPass.Bypass.BpValue = SelectModel.EQAllByPass.Bypass.GetBypassToBool() ? 0u : 1u;
            Eq_SetValue(key: SelectModel.EQAllByPass);
            BypassSelectMethod();
        }

        /// <summary>
        /// 单个的bypass开\关选择
        /// </summary>
        /// <param name="eqType">EQ类型: the band's index</param>
        private void ItemByPassClick(string eqType)
        {
            //所有预设参数锁定的时候是不能执行Bypass按键的
            if (islocked)
            {
                ToastShow(UIText.PatchWriteProtected);
                return;
            }
            // The band's bypass switches over and goes to the device.
            if (SelectModel == null || !int.TryParse(eqType, out int index) || index < 0 || index >= SelectModel.Peq.Count) return;
            Peq eq = SelectModel.Peq[index].Peq;
            eq.Bypass = (byte)(eq.Bypass == 1 ? 0 : 1);
            Eq_SetValue(null, SelectModel, index);
            BypassSelectMethod();
        }



        /// <summary>
        /// 一些BypassD逻辑处理
        /// </summary>
        private void BypassSelectMethod()
        {
            // The shown bypass state and the curve follow the channel's filters.
            SelectModel.ALLBypass = SelectModel.GetALLBypass();
            MakeVisableLine(SelectModel);
        }

        /// <summary>
        /// 滤波器类型切换命令: the channel's high- and low-pass filters, as the panel shows them, go to
        /// the device.
        /// </summary>
        private void SelectValueChanged_Evennt()
        {
            if (SelectModel == null) return;
            if (SelectModel.Hpf != null) DevOperateRelevantMethod.Instance?.SendBlock(CurDevRel, SelectModel.Hpf, CFunIndex.FUN_HLPF_SET);
            if (SelectModel.Lpf != null) DevOperateRelevantMethod.Instance?.SendBlock(CurDevRel, SelectModel.Lpf, CFunIndex.FUN_HLPF_SET);
            MakeVisableLine(SelectModel);
        }
        /// <summary>
        /// 粘贴滤波器参数并发送到设备
        /// </summary>
        /// <param name="Ex">发送的参数: the copied bands and filters</param>
        /// <param name="devRel">设备信息</param>
        /// <param name="type">通道类型</param>
        /// <param name="chn">通道</param>
        /// <returns>true when every band and filter was queued on the device's link</returns>
        public bool PrasteFilter(PEQModel Ex, DevRelatedInfo devRel, Enum_Channel_Type type, string chn)
        {
            var model = PEQList.FirstOrDefault(a => a.Channal == chn);
            if (Ex?.Peq == null || model == null || type != ChannelType) return false;
            bool sent = true;
            // Each band and each filter pasted into goes to the device.
            foreach (ProHlpf to in model.PasteEQ(Ex))
                sent &= DevOperateRelevantMethod.Instance?.SendBlock(devRel, to, CFunIndex.FUN_HLPF_SET) == true;
            foreach (ProPeq band in model.Peq.Take(Ex.Peq.Count))
                sent &= DevOperateRelevantMethod.Instance?.SendBlock(devRel, band, CFunIndex.FUN_PEQ_SET) == true;
            return sent;
        }
        /// <summary>
        /// 加载model数据变化发送的消息
        /// </summary>
        /// <param name="key">数据类型: the band's index, or "All" for a band read back</param>
        /// <param name="data">数据</param>
        private void ModelChangeEvent(string key, PEQModel data)
        {
            if (data == SelectModel)
            {
                SelectChangeEvent(SelectModel);
            }
            // The band edited or answered is shown; the panel's commands send what it edits.
            MakeVisableLine(data);
        }

        /// <summary>
        /// The channel's EQ bypass (key) and/or band index of data go to the device.
        /// </summary>
        private void Eq_SetValue(ProBypass key = null, PEQModel data = null, int index = 0)
        {
            if (key != null)
                DevOperateRelevantMethod.Instance?.SendBlock(CurDevRel, key, CFunIndex.FUN_EQ_BYPASS_SET);
            if (data != null && index >= 0 && index < data.Peq.Count)
                DevOperateRelevantMethod.Instance?.SendBlock(CurDevRel, data.Peq[index], CFunIndex.FUN_PEQ_SET);
        }

        /// <summary>
        /// 复制: the edited channel's bands and filters are kept for a paste.
        /// </summary>
        private void ExecuteEqCopyCommand()
        {
            if (SelectModel == null) return;
            CopyEQData = SelectModel.CopyEQ();
        }

        /// <summary>
        /// 粘贴: the copied bands and filters go onto the edited channel and to the device.
        /// </summary>
        private void ExecuteEqPasteCommand()
        {
            if (islocked)
            {
                ToastShow(UIText.PatchWriteProtected);
                return;
            }
            if (SelectModel != null && PrasteFilter(CopyEQData, CurDevRel, ChannelType, SelectModel.Channal))
                MakeVisableLine(SelectModel);
        }

        /// <summary>
        /// 输入框失去焦点: the edited band, held within the gain and Q limits, goes to the device.
        /// </summary>
        private void ExecuteEqLostFousCommand(object obj)
        {
            if (SelectPeq == null) return;
            SelectPeq.Gain = (float)Math.Max(MinGain, Math.Min(MaxGain, SelectPeq.Gain));
            SelectPeq.Q = (float)Math.Max(MinQ, Math.Min(MaxQ, SelectPeq.Q));
            Eq_SetValue(null, SelectModel, SelectModel.Peq.ToList().FindIndex(p => p.Peq == SelectPeq));
        }

        /// <summary>
        /// 预设按钮: the channel's EQ as the device keeps it (each band read back).
        /// </summary>
        private void ExecuteEqPresetCommand()
        {
            DevSelectChannelEvent(SelectModel?.Channal);
        }
        #endregion
        #region 方法
        /// <summary>
        /// 重置EQ数据到界面更新: every band of the edited channel flat (gain 0, not bypassed), the
        /// high-pass at 20 Hz and the low-pass at 20 kHz, both off; each goes to the device.
        /// </summary>
        private void ResetEq()
        {
            if (SelectModel == null) return;
            for (int i = 0; i < SelectModel.Peq.Count; i++)
            {
                SelectModel.Peq[i].Peq.Gain = 0;
                SelectModel.Peq[i].Peq.Bypass = 0;
                Eq_SetValue(null, SelectModel, i);
            }

            //恢复通用部分的设置
            foreach (var (hlpf, fc) in new[] { (SelectModel.Hpf, 20f), (SelectModel.Lpf, 20000f) })
            {
                if (hlpf == null) continue;
                hlpf.Hlpf.Type = 0;
                hlpf.Hlpf.Fc = fc;
                hlpf.Hlpf.Bypass = 1;
            }
            SelectValueChanged_Evennt();
            // 恢复默认选择选项
            SelectedIndex = 0;
            //Visivility
            HpfVisibility = Visibility.Collapsed;
            LpfVisibility = Visibility.Collapsed;
            //GAIN
            MaxGain = 15;
            MinGain = -15f;
            //Q
            MaxQ = 10f;
            MinQ = 0.5f;
        }

        /// <summary>
        /// Picks a default frequency for a channel from the (virtual or real) Fc list, using the
        /// two entries stored for that channel in inFrequencyMap.
        /// </summary>
        private float GetDefaultValue(Dictionary<string, List<int>> inFrequencyMap, string[] InVirFcList, string[] InFcList,bool isVirtual,string channel,int fcindex)
        {
            int keyfront = inFrequencyMap[channel][0];
            int keyback = inFrequencyMap[channel][1];
            // 0xff in both map slots means no default exists for this channel, so zero is returned
            // before any list is touched.
            if (keyfront == 0xff && keyback == 0xff)
                return 0;
            List<string> defaultlist = new(isVirtual?InVirFcList:InFcList);
            // The band's own Fc index is removed first, so the positions that keyfront and keyback
            // select refer to the list without it.
            if (fcindex != -1 && defaultlist.Contains(fcindex.ToString()))
                defaultlist.Remove(fcindex.ToString());
            if (keyback != 0xff)
                return float.Parse(defaultlist.Count - 1 >= (keyback >= 0x200 ? Convert.ToSByte($"-{((keyback - (keyfront != 0xff ? keyback : 0x0e)) % 0x100 + 1) % 4}") : (keyfront != 0xff ? keyfront < keyback ? (keyback - keyfront) % 0x100 + keyfront : (keyfront - keyback) % 0x100 + keyback : keyback)) ? defaultlist[(keyback >= 0x200 ? Convert.ToSByte($"-{((keyback - (keyfront != 0xff ? keyback : 0x0e)) % 0x100 + 1) % 4}") : (keyfront != 0xff ? keyfront < keyback ? (keyback - keyfront) % 0x100 + keyfront : (keyfront - keyback) % 0x100 + keyback : keyback))] : "0");
            // Reached only when keyback is 0xff. It falls back to InFcList when the filtered list
            // is too short, and to "0" when both are too short, so float.Parse never sees a
            // missing entry.
            return float.Parse(defaultlist.Count - 1 >= keyfront ? defaultlist[keyfront] : InFcList.Count() - 1 >= keyfront?InFcList[keyfront]:"0");
        }

        /// <summary>
        /// peq图表切换命令
        /// ＜————效果为更改了datapanel的显示界面: the channel becomes the edited one and its band
        /// SelectPeqIndex is shown.
        /// </summary>
        /// <param name="data">选中的图表项</param>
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
        /// 线条颜色
        /// </summary>
        /// <param name="num">线条序号</param>
        /// <returns>线条画刷</returns>
        private Brush GetLineColor(int num)
        {
            switch (num)
            {
                case 0:
                    return new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FF0000"));
                case 1:
                    return new SolidColorBrush((Color)ColorConverter.ConvertFromString("#F38500"));
                case 2:
                    return new SolidColorBrush((Color)ColorConverter.ConvertFromString("#3B3BFF"));
                default:
                    return new SolidColorBrush((Color)ColorConverter.ConvertFromString("#F3011F"));

            }
        }

        /// <summary>
        /// 获取peq list: the device's bands, filters and EQ bypass of the panel's channel type, one
        /// model per channel.
        /// </summary>
        private void GetPeqList()
        {
            PeqList = CurMess?.Get_PEQ_For_Type(ChannelType) ?? new Dictionary<string, ProPeq[]>();
            HpfList = CurMess?.Get_Hpf_For_Type(ChannelType) ?? new Dictionary<string, ProHlpf>();
            LpfList = CurMess?.Get_Lpf_For_Type(ChannelType) ?? new Dictionary<string, ProHlpf>();
            EqAllBypasslist = CurMess?.Get_EQ_Bypass_For_Type(ChannelType) ?? new Dictionary<string, ProBypass>();
            PEQList = new ObservableCollection<PEQModel>(PeqList.Select(item => PEQModel.Of(item.Key, item.Value, HpfList, LpfList, EqAllBypasslist)));
            LineList = new ObservableCollection<EQChartModel>(PEQList.Select(item => item.EQChart = new EQChartModel { Channel = item.Channal }));
        }

        /// <summary>
        /// EQ界面standbtn 按键逻辑处理
        /// </summary>
        /// <param name="data">当前peq</param>
        private void ExecuteEqBtnClick(Peq data)
        {
            // The band's button: the band becomes the edited one, with its gain and Q limits.
            int index = SelectModel?.Peq.ToList().FindIndex(p => p.Peq == data) ?? -1;
            if (index < 0) return;
            SelectPeqIndex = index;
            SelectPeq = data;
            UpdateQandGainMinMaxVal();
        }
        /// <summary>
        /// 更新Q和gain的最大值和最小值
        /// </summary>
        private void UpdateQandGainMinMaxVal()
        {
            double val = GainLimit(SelectPeq);
            MinQ = 0.5;
            MaxQ = 10;
            MinGain = -val;
            MaxGain = val;
        }

        /// <summary>The gain limit of a band (the group screen's EQ chart uses it too).</summary>
        internal static double GainLimit(Peq peq)
        {
            double val = 15;
            // The gain limit narrows to match the current gain: above 0 and up to 0.5 gives
            // ±0.5, above 0.5 and up to 1 gives ±1, and anything else, zero included, gives
            // ±15.
            if (Math.Abs(peq?.Gain ?? 0) > 0 && Math.Abs(peq.Gain) <= 0.5)
            {
                val = 0.5;
            }

            if (Math.Abs(peq?.Gain ?? 0) > 0.5 && Math.Abs(peq.Gain) <= 1)
            {
                val = 1;
            }
            return val;
        }

        /// <summary>
        /// 隐藏线条方法
        /// </summary>
        /// <param name="key">线条关键字</param>
        private void MakeVisableLine(string key)
        {
            // Every curve is redrawn from its channel's bands; "Line_All" also marks the edited
            // channel selected.
            foreach (PEQModel item in PEQList)
                MakeVisableLine(item);
            if (key is not null and "Line_All" && SelectModel != null)
                SelectModel.IsSelected = true;
            SelectLine = SelectModel?.EQChart;
        }

        /// <summary>
        /// The channel's curve is drawn again (PEQModel.DrawLine) and the chart told.
        /// </summary>
        private void MakeVisableLine(PEQModel item)
        {
            if (item?.DrawLine() == true)
                ChangeKey = (ChangeKey ?? 0) + 1;
        }
        #endregion
        #endregion

        /// <summary>
        /// Hpf 是否显示
        /// </summary>
        private Visibility hpfVisibility = Visibility.Collapsed;
        public Visibility HpfVisibility
        {
            get { return hpfVisibility; }
            set { 
                hpfVisibility = value;
                RaisePropertyChanged();
            }               
        }

        /// <summary>
        /// lpf
        /// </summary>
        private Visibility lpfVisibility = Visibility.Collapsed;
        public Visibility LpfVisibility
        {
            get { return lpfVisibility; }
            set
            {
                lpfVisibility = value;
                RaisePropertyChanged();
            }
        }
        #endregion

        #region Eq 的统一属性

        /// <summary>
        /// 当前图表打点数
        /// </summary>
        private uint chartPointNum;
        public uint ChartPointNum
        {
            get { return chartPointNum; }
            set
            {
                chartPointNum = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// 选择类型，0-5那一行。在对应到peq图形界面的时候，只能是0-5，因为图形界面只能显示7个,BYPASS是除图表外的东西
        /// </summary>
        private int selectPeqIndex;
        public int SelectPeqIndex
        {
            get { return selectPeqIndex; }
            set
            {
                selectPeqIndex = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// pep通用部分bypass开关图标数据存入
        /// </summary>
        private string selectButton="";
        public string SelectButton
        {
            get { return selectButton; }
            set { 
                selectButton = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Holds one model per EQ band. Index 0 acts as the overall line that other code checks
        /// before anything else.
        /// </summary>
        private ObservableCollection<PEQModel> peqlist;
        public ObservableCollection<PEQModel> PEQList
        {
            get { return peqlist; }
            set
            {
                peqlist = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// 选择的选项数据存储
        /// </summary>
        private KeyValuePair<string, byte> selecteditem;
        public KeyValuePair<string, byte> SelectedItem
        {
            get { return selecteditem; }
            set
            {
                selecteditem = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// 选择类型选择按键存储
        /// </summary>
        private PEQModel selectModel;

        public PEQModel SelectModel
        {
            get { return selectModel; }
            set
            {
                selectModel = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// 存储当前的peq类型
        /// </summary>
        private Peq selectpeq;
        public Peq SelectPeq
        {
            get { return selectpeq; }
            set
            {
                selectpeq = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// EQ界面的选项数据
        /// </summary>
        private Dictionary<string, ProPeq[]> peqlistdic;
        public Dictionary<string, ProPeq[]> PeqList
        {
            get { return peqlistdic; }
            set { peqlistdic = value; RaisePropertyChanged(); }
        }

        /// <summary>
        /// pep界面的Hpf的选项参数
        /// </summary>
        private Dictionary<string, ProHlpf> hpfList;
        public Dictionary<string, ProHlpf> HpfList
        {
            get { return hpfList; }
            set
            {
                hpfList = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// pep界面的Lpf的选项参数
        /// </summary>
        private Dictionary<string, ProHlpf> lpfList;
        public Dictionary<string, ProHlpf> LpfList
        {
            get { return lpfList; }
            set
            {
                lpfList = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// pep界面 7个滤波器的七个EQ_Bypass状态
        /// </summary>
        private Dictionary<string, ProBypass> onestylebypass;
        
        public Dictionary<string, ProBypass> EqAllBypasslist
        {
            get { return onestylebypass; }
            set
            {
                onestylebypass = value;
                RaisePropertyChanged();
            }
        }

        #region EQ Checked
        /// <summary>
        /// byssApss选择的默认值
        /// </summary>
        private int selectedIndex = 0;
        public int SelectedIndex
        {
            get { return selectedIndex; }
            set { selectedIndex = value; RaisePropertyChanged(); }
        }

        /// <summary>
        /// 单选组名
        /// </summary>
        private string eQBtnGroupName = "EQ_GROUP";
        public string EQBtnGroupName
        {
            get { return eQBtnGroupName; }
            set
            {
                eQBtnGroupName = value;
                RaisePropertyChanged();
            }
        }
        #endregion



        #endregion
        #region EQ静态图表

        private double[] phaseLine;
        public double[] PhaseLine
        {
            get { return phaseLine; }
            set
            {
                phaseLine = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// 存储线条所有数据
        /// </summary>
        private ObservableCollection<EQChartModel> linelist;
        public ObservableCollection<EQChartModel> LineList
        {
            get { return linelist; }
            set
            {
                linelist = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// 选择线条
        /// </summary>
        private EQChartModel selectLine;
        public EQChartModel SelectLine
        {
            get { return selectLine; }
            set
            {
                selectLine = value;
                RaisePropertyChanged();
            }
        }

        private int? changeKey = null;
        public int? ChangeKey
        {
            get { return changeKey; }
            set { changeKey = value; RaisePropertyChanged(); }
        }

        #endregion        
        #region Rules 500-1000
        private double maxGain = 15;
        /// <summary>
        /// Gain的最大值
        /// </summary>
        public double MaxGain
        {
            get { return maxGain; }
            set
            {
                maxGain = value;
                RaisePropertyChanged();
            }
        }

        private double maxQ = 10f;
        /// <summary>
        /// Q的最大值
        /// </summary>
        public double MaxQ
        {
            get { return maxQ; }
            set
            {
                maxQ = value;
                RaisePropertyChanged();
            }
        }

        private double minGain = -15;
        /// <summary>
        /// Gain的最小值
        /// </summary>
        public double MinGain
        {
            get { return minGain; }
            set
            {
                minGain = value;
                RaisePropertyChanged();
            }
        }

        private double minQ = 0.5;
        /// <summary>
        /// Q的最小值
        /// </summary>
        public double MinQ
        {
            get { return minQ; }
            set
            {
                minQ = value;
                RaisePropertyChanged();
            }
        }
        #endregion


        #region Eq的复制粘贴属性

        /// <summary>
        /// 复制的EQ参数
        /// </summary>
        private PEQModel CopyEQData = new PEQModel();

        #endregion

        /// <summary>
        /// 全局DB值展示
        /// </summary>
        private string decibelModel = string.Empty;
        public string DecibelModel
        {
            get { return decibelModel; }
            set
            {
                decibelModel = value; RaisePropertyChanged();
            }
        }
        #region Param
        private int decCount;
        public int DecCount
        {
            get { return decCount; }
            set { decCount = value; RaisePropertyChanged(); }
        }

        private double maxTickGain = 24;
        /// <summary>
        /// Speakerdb界面的最大值
        /// </summary>
        public double MaxTickGain
        {
            get { return maxTickGain; }
            set { maxTickGain = value; RaisePropertyChanged(); }
        }


        private double minTickGain = -24;
        /// <summary>
        /// Speakerdb界面的最小值
        /// </summary>
        public double MinTickGain
        {
            get { return minTickGain; }
            set { minTickGain = value; RaisePropertyChanged(); }
        }


        /// <summary>
        /// Scroll step for the gain input, set to the small step (1).
        /// </summary>
        private int steptGain = 1;
        /// <summary>
        /// 输入框每次鼠标滚动的步长
        /// </summary>
        public int SteptGain
        {
            get { return steptGain; }
            set { steptGain = value; RaisePropertyChanged(); }
        }
        #endregion
    }
}
