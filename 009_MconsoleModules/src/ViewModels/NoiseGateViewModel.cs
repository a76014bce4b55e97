using DevOperate;
using Lib.Net;
using Mconsole.Commom.MVVM;
using Mconsole.Controls.FigureSource;
using Mconsole.Modules.Models.FunctionModule;
using Prism.Commands;
using Prism.Events;
using Prism.Regions;
using System.Collections.ObjectModel;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using static Mconsole.Controls.ControlsTemplate.ChartControl;
using Mconsole.Commom.Filter;
using JilShareDll;
using Mconsole.Commom;
using Lib.Tool;
using Mconsole.Controls.ControlsModel;

namespace Mconsole.Modules.ViewModels {
    /// <summary>
    /// Noise gate page: keeps the channel list, the selected channel and the chart points of its
    /// response curve.
    /// </summary>
    public class NoiseGateViewModel : FunctionViewModelBase {
        private PointCollection points;
        private ObservableCollection<FunctionRmsDrcModel> noiseGateList;
        private FunctionRmsDrcModel selactmodel;
        private string channelname;

        /// <summary>
        /// Points is replaced as a whole and raises a change notice, so the chart redraws when a
        /// new collection is assigned.
        /// </summary>
        public PointCollection Points {
            get { return points; }
            set { points = value; RaisePropertyChanged(); }
        }
        public ObservableCollection<FunctionRmsDrcModel> NoiseGateList {
            get { return noiseGateList; }
            set { noiseGateList = value; RaisePropertyChanged(); }
        }
        /// <summary>
        /// The selected channel model. The chart and bypass apply to this one channel.
        /// </summary>
        public FunctionRmsDrcModel SelectModel {
            get { return selactmodel; }
            set { selactmodel = value; RaisePropertyChanged(); }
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
        public DelegateCommand<FunctionRmsDrcModel> BypassCommand { get; }

        public override void CreateData() {
            
        }

        public override void Dispose() {
            
        }

        // 私有方法及其它
        protected override void DevSelectChannelEvent(string channel) {
            
        }
        private void SelectChangeEvent(FunctionRmsDrcModel data) {
            
        }

        /// <summary>
        /// 检查写传addId，接收只改值
        /// 一旦调节Gain、Delay、Level，同时向反向三联关联的那对通道发送调节命令，
        /// </summary>
        /// <param name="channel"></param>
        private void SliderChangeMethod(string channel) {
            
        }
        private void SliderTiemMethod(object sender, ElapsedEventArgs e) {
            
        }
        /// <summary>
        /// Bypass设置
        /// </summary>
        /// <param name="SelectModel"></param>
        private void Bypass_Click(FunctionRmsDrcModel SelectModel) {
            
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
            
            return 0;
        }
        /// <summary>
        /// Takes a key together with the device RmsDrcModel, so changes can be matched to the
        /// channel they came from.
        /// </summary>
        private void RmsDrcChangeMethod(string key, DevOperate.RmsDrcModel data) {
            
        }
        private void BypassChangeMethod(string channal) {
            
        }
    }
}
