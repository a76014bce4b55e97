using Calvonia.Modules.Models.FunctionModule;
using DevOperate;
using Mconsole.Commom.Models;
using Mconsole.Modules.Models.EQ;
using Mconsole.Modules.Models.FunctionModule;
using Mconsole.Services;
using Prism.Commands;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;

namespace Mconsole.Modules.ViewModels
{
    /// <summary>
    /// View model for the dynamic EQ panel: band parameter editing, mode changes, resets and
    /// response-curve display for the selected chart.
    /// </summary>
    public class DEQViewModel : FunctionViewModelBase
    {
        public DEQViewModel(string key, Enum_Channel_Type type)
        {
            Key = key;
            ChannelType = type;
            CreateData();
        }

        /// <summary>
        /// 列表Model总集合
        /// </summary>
        public ObservableCollection<DEQModel> DEQList { get; set; }

        private DEQModel selectModel;
        /// <summary>
        /// 选中的View: the channel picked in the view's list becomes the edited one.
        /// </summary>
        public DEQModel SelectModel { get => selectModel; set { selectModel = value; SelectValueChanged_Evennt(); } }


        /// <summary>
        /// 数据集合
        /// </summary>
        public Dictionary<string, ProDeq[]> DeqList { get; set; }

        /// <summary>
        /// 线条
        /// </summary>
        public ObservableCollection<EQChartModel> LineList { get; set; }

        /// <summary>
        /// 绘制点数
        /// </summary>
        public uint ChartPointNum { get; set; }

        /// <summary>
        /// 选中图表
        /// </summary>
        public string SelectButton { get; set; } = "Eq2";
        /// <summary>
        /// 选中线条
        /// </summary>
        public EQChartModel SelectLine { get; set; }

        /// <summary>
        /// 选中控件改变事件
        /// </summary>
        public DelegateCommand SelectValueChangedCommand { get; private set; }

        /// <summary>
        /// Mode改变事件
        /// </summary>
        public DelegateCommand<object> ModeChangeCommand { get; private set; }

        /// <summary>
        /// 数值改变事件
        /// </summary>
        public DelegateCommand<object> ValueChangeCommand { get; private set; }

        private int selectDeqIndex;
        /// <summary>
        /// 编辑DEQ数组下标: the band picked in the view's list becomes the edited one.
        /// </summary>
        public int SelectDeqIndex { get => selectDeqIndex; set { selectDeqIndex = value; SelectValueChanged_Evennt(); } }

        /// <summary>
        /// 编辑DEQ数组key
        /// </summary>
        public int? ChangeKey { get; set; }

        /// <summary>
        /// 选中DEQ对象
        /// </summary>
        public Deq SelectDeq { get; set; }

        /// <summary>
        /// 是不是最大值
        /// </summary>
        public bool IsMax { get; set; }

        public double MinFc { get; set; }
        public double MaxFc { get; set; }
        public double FcStep { get; set; }

        public double MinMaxGain { get; set; }

        public double MaxMaxGain { get; set; }

        public double MaxGainStep { get; set; }

        public double MinQ { get; set; }

        public double MaxQ { get; set; }

        public double QStep { get; set; }

        public double MinThrd { get; set; }

        public double MaxThrd { get; set; }

        public double ThrdStep { get; set; }


        public double MinRatio { get; set; }

        public double MaxRatio { get; set; }

        public double RatioStep { get; set; }

        public double MinRelease { get; set; }

        public double MaxRelease { get; set; }

        public double ReleaseStep { get; set; }

        public double MinAttack { get; set; }

        public double MaxAttack { get; set; }

        public double AttackStep { get; set; }

        /// <summary>
        /// 类型集合
        /// </summary>
        public List<string> TypeList { get; set; }

        /// <summary>
        /// Mode
        /// </summary>
        public ObservableCollection<ComboxItemLangStr> ModeList { get; set; }

        /// <summary>
        /// 创建数据
        /// </summary>
        public override void CreateData()
        {
            DeqList = GetDeqList();
            DEQList = GetDEQList();
            LineList = GetLineList();
            // The panel's channel (or the first) with its band 0 is edited first; SelectDeqIndex
            // starts at 0 to match.
            SelectChangeEvent(DEQList.FirstOrDefault(a => a.Key == Key) ?? DEQList.FirstOrDefault());
            SelectDeq = SelectModel?.Deq.FirstOrDefault()?.Deq.Deq;
            GetMinMaxVal();
            ModeList = new ObservableCollection<ComboxItemLangStr>();
            ModeList.Add(new ComboxItemLangStr() { ProName = "Island", Value = "Island" });
            ModeList.Add(new ComboxItemLangStr() { ProName = "Bass", Value = "Bass" });
            ModeList.Add(new ComboxItemLangStr() { ProName = "Parametric", Value = "Parametric" });

            SelectValueChangedCommand = new DelegateCommand(SelectValueChanged_Evennt);
            ModeChangeCommand = new DelegateCommand<object>(ExecuteModeChangeCommand);
            ValueChangeCommand = new DelegateCommand<object>(ValueChange_Event);
        }

        /// <summary>
        /// The device's DEQ bands of the panel's channel type, by channel.
        /// </summary>
        private Dictionary<string, ProDeq[]> GetDeqList()
        {
            return CurMess?.Get_DEQ_For_Type(ChannelType) ?? new Dictionary<string, ProDeq[]>();
        }

        /// <summary>
        /// One row per channel with its bands; the band's Value is its index.
        /// </summary>
        private ObservableCollection<DEQModel> GetDEQList()
        {
            return new ObservableCollection<DEQModel>(DeqList.Select(item => new DEQModel
            {
                Key = item.Key,
                Channal = item.Key,
                CapText = item.Key,
                Deq = new ObservableCollection<ProDeqModel>(item.Value.Select((deq, i) => new ProDeqModel { Key = item.Key, Value = i, Deq = deq }))
            }));
        }

        /// <summary>
        /// One curve per channel, drawn from its bands.
        /// </summary>
        private ObservableCollection<EQChartModel> GetLineList()
        {
            return new ObservableCollection<EQChartModel>(DeqList.Select(item => new EQChartModel { Channel = item.Key, Deqs = new ObservableCollection<ProDeq>(item.Value) }));
        }

        /// <summary>
        /// Shows band key of the edited channel and reads it back from the device; the answer
        /// replaces the band's Deq and is shown when that band is still the edited one.
        /// </summary>
        private void ReadDeqDevState(int? key)
        {
            ProDeq[] bands = null;
            bool shown = key != null && DeqList.TryGetValue(SelectButton, out bands) && key >= 0 && key < bands.Length;
            // No band of the channel picked: none is shown (nor sent).
            SelectDeq = shown ? bands[key.Value].Deq : null;
            RaisePropertyChanged(nameof(SelectDeq));
            if (!shown) return;
            bands[key.Value].PropertyChanged -= DeqReadBack;
            bands[key.Value].PropertyChanged += DeqReadBack;
            DevOperateRelevantMethod.Instance?.ReadDeq(CurDevRel, bands[key.Value]);
        }

        /// <summary>The closed panel no longer shows the device's answers.</summary>
        public override void Dispose()
        {
            foreach (ProDeq band in DeqList.Values.SelectMany(bands => bands))
                band.PropertyChanged -= DeqReadBack;
        }

        private void DeqReadBack(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName != nameof(ProDeq.Deq) || !DeqList.TryGetValue(SelectButton, out ProDeq[] bands) || System.Array.IndexOf(bands, sender) != SelectDeqIndex) return;
            SelectDeq = bands[SelectDeqIndex].Deq;
            RaisePropertyChanged(nameof(SelectDeq));
        }

        protected override void DevSelectChannelEvent(string channel)
        {
            SelectChangeEvent(DEQList?.FirstOrDefault(a => a.Key == channel));
        }


        private void MakeVisableLine(string key)
        {
            // Only the curve of channel key stays visible; every other curve is hidden.
            foreach (var item in LineList)
            {
                item.LineVisable = item.Channel == key;
            }
        }

        /// <summary>
        /// 编辑框改变事件
        /// </summary>
        /// <param name="sender"></param>
        private void ValueChange_Event(object sender)
        {
            // Guards the indexing below; an index outside 0 to Count-1 ignores the edit.
            if (!DeqList.TryGetValue(SelectButton, out ProDeq[] bands) || SelectDeqIndex < 0 || SelectDeqIndex > (bands.Length - 1)) return;
            // Remembered so a reload shows this band.
            ChangeKey = SelectDeqIndex;
            // The edited band goes to the device whole.
            DevOperateRelevantMethod.Instance?.SendBlock(CurDevRel, bands[SelectDeqIndex], CFunIndex.FUN_DEQ_SET);

            MakeVisableLine(SelectButton);
        }

        /// <summary>
        /// 获取参数取值范围
        /// </summary>
        private void GetMinMaxVal()
        {
            // Fixed ranges and steps, for example frequency 20 to 20000 Hz in 1 Hz steps and gain
            // -24 to +24 dB in 0.5 dB steps.
            MinFc = 20;
            MaxFc = 20000;
            FcStep = 1;
            MinMaxGain = -24;
            MaxMaxGain = 24;
            MaxGainStep = 0.5;
            MinQ = 0.1;
            MaxQ = 20;
            QStep = 0.01;
            MinThrd = -60;
            MaxThrd = 0;
            ThrdStep = 0.5;
            MinRatio = 1;
            MaxRatio = 20;
            RatioStep = 0.1;
            MinRelease = 5;
            MaxRelease = 5000;
            ReleaseStep = 1;
            MinAttack = 1;
            MaxAttack = 1000;
            AttackStep = 1;
        }

        /// <summary>
        /// 编辑模型改变事件
        /// </summary>
        /// <param name="key"></param>
        /// <param name="data"></param>
        private void ModelChangeEvent(string key, DEQModel data)
        {
            if (data == null || data.Key != key) return;
            SelectChangeEvent(data);
            GetMinMaxVal();
        }

        /// <summary>
        /// 绘图点变化事件
        /// </summary>
        private void ChartPointChange()
        {
            // The old list is emptied, then replaced by a new one with the new point count.
            LineList.Clear();
            LineList = GetLineList();
            MakeVisableLine(SelectButton);
        }

        /// <summary>
        /// 选中控件改变事件处理 
        /// </summary>
        private void SelectValueChanged_Evennt()
        {
            // The chart's line, else the row chosen in the list; with no match, model is null and
            // SelectChangeEvent ignores it. The band chosen by SelectDeqIndex becomes the edited one.
            var model = DEQList.FirstOrDefault(a => a.Key == (SelectLine?.Channel ?? SelectModel?.Key));
            SelectChangeEvent(model);
            ReadDeqDevState(SelectDeqIndex);
        }

        /// <summary>
        /// 模型改变事件
        /// </summary>
        /// <param name="obj"></param>
        private void ExecuteModeChangeCommand(object obj)
        {
            // A null or non-ProDeqModel argument throws on the next line.
            var model = obj as ProDeqModel;
            var mode = 0;
            // Mode codes sent to the device: Island 0, Bass 1, Parametric 2; any other text sends
            // 0.
            if (model.Mode == "Island") mode = 0;
            if (model.Mode == "Bass") mode = 1;
            if (model.Mode == "Parametric") mode = 2;
            // The mode is the band's filter type.
            model.Deq.Deq.Deq_Filter = (uint)mode;
            ChangeKey = model.Value;
            DevOperateRelevantMethod.Instance?.SendBlock(CurDevRel, model.Deq, CFunIndex.FUN_DEQ_SET);

            ReadDeqDevState(ChangeKey);
        }

        public override void LanguageSwitching(string Lang)
        {
            // Only ProName is translated; Value stays English because ExecuteModeChangeCommand
            // compares against it.
            if (Lang == "CN")
            {
                ModeList.Clear();
                ModeList.Add(new ComboxItemLangStr() { ProName = "岛屿", Value = "Island" });
                ModeList.Add(new ComboxItemLangStr() { ProName = "低音", Value = "Bass" });
                ModeList.Add(new ComboxItemLangStr() { ProName = "参数", Value = "Parametric" });

            }
            else
            {
                ModeList.Clear();
                ModeList.Add(new ComboxItemLangStr() { ProName = "Island", Value = "Island" });
                ModeList.Add(new ComboxItemLangStr() { ProName = "Bass", Value = "Bass" });
                ModeList.Add(new ComboxItemLangStr() { ProName = "Parametric", Value = "Parametric" });

            }
        }



        /// <summary>
        /// 合并图表点击
        /// </summary>
        /// <param name="model"></param>
        private void SelectShowLine_Click(DEQModel model)
        {
            foreach (var item in DEQList)
            {
                item.IsActive = false;
            }
            if (model != null)
            {
                model.IsActive = true;
                MakeVisableLine(model.Key);
            }


        }

        /// <summary>
        /// 切换选中线条改变
        /// </summary>
        /// <param name="data"></param>
        private void SelectChangeEvent(DEQModel data)
        {
            if (data == null) return;
            // The curve is redrawn only when the chart key changes; SelectModel is also updated
            // only then.
            if (data.Key != SelectButton)
            {
                SelectButton = data.Key;
                selectModel = data;
                RaisePropertyChanged(nameof(SelectModel));
                MakeVisableLine(SelectButton);
            }
            // Stops at the first active row, so only one previously active row is cleared.
            foreach (var item in DEQList)
            {
                if (item.IsActive)
                {
                    item.IsActive = false;
                    item.TitleColor = "Transparent";
                    break;
                }
            }
            data.IsActive = true;
            data.TitleColor = "#FF064589";
        }

        private void Reset_Chart(ProDeqModel data)
        {

            // Maps the band's Value to its index in the key's array; -1 when absent, which the
            // next check rejects.
            SelectDeqIndex = data.Value;
            if (!DeqList.TryGetValue(data.Key, out ProDeq[] bands) || SelectDeqIndex < 0 || SelectDeqIndex > (bands.Length - 1)) return;

            ChangeKey = SelectDeqIndex;
            // The reset (a flat band: gain 0) is sent, then the band state is shown again.
            bands[SelectDeqIndex].Deq.Deq_Gain = 0;
            DevOperateRelevantMethod.Instance?.SendBlock(CurDevRel, bands[SelectDeqIndex], CFunIndex.FUN_DEQ_SET);

            ReadDeqDevState(ChangeKey);
        }

        public override void MaxClick()
        {
            base.MaxClick();
        }

        public override void CloseClick()
        {
            base.CloseClick();
        }
    }
}
