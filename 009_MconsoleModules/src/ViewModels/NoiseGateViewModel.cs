using DevOperate;
using Mconsole.Modules.Models.FunctionModule;
using Mconsole.Services;
using Prism.Commands;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Timers;
using System.Windows;
using System.Windows.Media;

namespace Mconsole.Modules.ViewModels {
    /// <summary>
    /// Noise gate page: keeps the channel list, the selected channel and the chart points of its
    /// response curve.
    /// </summary>
    public class NoiseGateViewModel : FunctionViewModelBase {
        private PointCollection points;
        private ObservableCollection<NoiseGateModel> noiseGateList;
        private NoiseGateModel selactmodel;
        private string channelname;

        /// <summary>Key suffixes of the chart's two pins: attack (open) and release (close) threshold.</summary>
        public const string attackThrd = "AttackThrd";
        public const string releaseThrd = "ReleaseThrd";

        /// <summary>The panel of the given key ("NoiseGate" + channel key); the title brush colours the view only.</summary>
        public NoiseGateViewModel(string key, Brush titlebrush) : this(key) { }

        public NoiseGateViewModel(string key)
        {
            Key = key;
            BypassCommand = new DelegateCommand<NoiseGateModel>(Bypass_Click);
            CreateData();
        }

        private int attack, release;
        /// <summary>Thresholds set from the chart's pins. The gate block holds one threshold (the attack one,
        /// in dB), which sends the selected channel's gate; the release pin stays on the panel and sends nothing.</summary>
        public int AttackThrd { get => attack; set { attack = value; SliderChangeMethod(SelectModel?.Channal); } }
        public int ReleaseThrd { get => release; set => release = value; }
        public int ChangeAttackThrd { get => attack; set => AttackThrd = value; }
        public int ChangeReleaseThrd { get => release; set => ReleaseThrd = value; }

        /// <summary>
        /// Points is replaced as a whole and raises a change notice, so the chart redraws when a
        /// new collection is assigned.
        /// </summary>
        public PointCollection Points {
            get { return points; }
            set { points = value; RaisePropertyChanged(); }
        }
        public ObservableCollection<NoiseGateModel> NoiseGateList {
            get { return noiseGateList; }
            set { noiseGateList = value; RaisePropertyChanged(); }
        }
        /// <summary>
        /// The selected channel model. The chart and bypass apply to this one channel; a pick in the
        /// list shows its name and threshold.
        /// </summary>
        public NoiseGateModel SelectModel {
            get { return selactmodel; }
            set { SelectChangeEvent(value); }
        }
        /// <summary>
        /// Name of the selected channel, shown with the chart.
        /// </summary>
        public string ChannelName {
            get { return channelname; }
            set { channelname = value; RaisePropertyChanged(); }
        }

        /// <summary>
        /// Receives the channel model as its parameter, so bypass is set for the row that was
        /// clicked, not necessarily SelectModel.
        /// </summary>
        public DelegateCommand<NoiseGateModel> BypassCommand { get; }

        public override void CreateData() {
            NoiseGateList = new ObservableCollection<NoiseGateModel>((CurMess?.NoiseGateList ?? new()).Select(item =>
                new NoiseGateModel { Channal = item.Key, RmsDrcsValue = item.Value }));
            SelectChangeEvent(NoiseGateList.FirstOrDefault(item => Key == "NoiseGate" + item.Channal) ?? NoiseGateList.FirstOrDefault());
        }

        public override void Dispose() {
            
        }

        // 私有方法及其它
        protected override void DevSelectChannelEvent(string channel) {
            SelectChangeEvent(NoiseGateList?.FirstOrDefault(item => item.Channal == channel));
        }
        private void SelectChangeEvent(NoiseGateModel data) {
            if (data == null) return;
            selactmodel = data;
            RaisePropertyChanged(nameof(SelectModel));
            ChannelName = data.Channal;
            attack = (int)data.RmsDrcsValue.RmsDrc.Thrd;
        }

        /// <summary>
        /// 检查写传addId，接收只改值
        /// 一旦调节Gain、Delay、Level，同时向反向三联关联的那对通道发送调节命令，
        /// </summary>
        /// <param name="channel"></param>
        private void SliderChangeMethod(string channel) {
            NoiseGateModel model = NoiseGateList?.FirstOrDefault(item => item.Channal == channel);
            if (model == null) return;
            model.RmsDrcsValue.RmsDrc.Thrd = LimitValueCheck(attack, 0, -100);
            DevOperateRelevantMethod.Instance?.SendNoiseGate(CurDevRel, model.RmsDrcsValue);
        }
        private void SliderTiemMethod(object sender, ElapsedEventArgs e) {
            
        }
        /// <summary>
        /// Bypass设置
        /// </summary>
        /// <param name="SelectModel"></param>
        private void Bypass_Click(NoiseGateModel SelectModel) {
            if (SelectModel == null) return;
            // The channel's bypass block is looked up when it is first switched.
            SelectModel.BypassValue ??= CurMess?.NgBypassList?.GetValueOrDefault(SelectModel.Channal);
            if (SelectModel.BypassValue == null) return;
            SelectModel.BypassValue.Bypass.BpValue = SelectModel.BypassValue.Bypass.BpValue == 0 ? 1u : 0u;
            BypassChangeMethod(SelectModel.Channal);
        }
        /// <summary>
        /// 初始化Chart控件的点位置
        /// </summary>
        /// <param name="data"></param>
        private void Reset_Chart(ProRmsDrc data) {
            
        }
        /// <summary>
        /// 图表控件 数值发生改变时
        /// </summary>
        /// <param name="idx"></param>
        /// <param name="pos"></param>
        /// <param name="update"></param>
        public void Chart_PointMoved(int idx, Point pos, bool update) {
            
        }
        /// <summary>
        /// The argument order is value, then max, then min, which is easy to swap by mistake.
        /// </summary>
        private float LimitValueCheck(float value, float max, float min) {
            return value > max ? max : value < min ? min : value;
        }
        /// <summary>
        /// Takes a key together with the device RmsDrcModel, so changes can be matched to the
        /// channel they came from.
        /// </summary>
        private void RmsDrcChangeMethod(string key, DevOperate.RmsDrcModel data) {
            
        }
        /// <summary>The channel's bypass block goes to the device in the gate's set frame.</summary>
        private void BypassChangeMethod(string channal) {
            ProBypass bypass = NoiseGateList?.FirstOrDefault(item => item.Channal == channal)?.BypassValue;
            if (bypass != null)
                DevOperateRelevantMethod.Instance?.SendBlock(CurDevRel, bypass, CFunIndex.FUN_NOISEGATE_SET);
        }
    }
}
