/*
 * Serves as the data source for an EQ chart. EQChartControlMoel holds the list of lines, the
 * selected line and PEQ, a changed-channel key, and string-keyed dictionaries of PEQ, high-pass
 * and low-pass settings. EQChartModel describes one line's filters, brushes and precomputed point
 * arrays. The control model raises a change notice whenever one of its bindable properties is
 * replaced. The line model is a plain class with no change notices, so edits to its properties
 * reach a bound view only when the view reads them again.
 */
using DevOperate;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Mconsole.Modules.Models.EQ
{
    /// <summary>
    /// 绘制chart控件数据源
    /// </summary>
    public class EQChartControlMoel : Prism.Mvvm.BindableBase
    {
        private ObservableCollection<EQChartModel> _lineList;

        public ObservableCollection<EQChartModel> LineList
        {
            get => _lineList;
            set
            {
                _lineList = value;
                this.RaisePropertyChanged();
            }
        }
        private EQChartModel _selectLine;

        public EQChartModel SelectLine
        {
            get => _selectLine;
            set
            {
                _selectLine = value;
                this.RaisePropertyChanged();
            }
        }
        /// <summary>
        /// This is nullable, so null can stand for no changed channel; every assignment, including
        /// null, raises a notice.
        /// </summary>
        private int? _changeKey;
        /// <summary>
        /// 变更通道
        /// </summary>
        public int? ChangeKey
        {
            get => _changeKey;
            set
            {
                _changeKey = value;
                this.RaisePropertyChanged();
            }
        }
        /// <summary>
        /// This is a plain auto-property with no change notice, and it starts at -1, the usual
        /// index for no selection.
        /// </summary>
        public int SelectedIndex { get; set; } = -1;
        /// <summary>
        /// 当前选择变更的PEQ
        /// </summary>
        private Peq _selectpeq;

        public Peq SelectPeq
        {
            get => _selectpeq;
            set
            {
                _selectpeq = value;
                this.RaisePropertyChanged();
            }
        }

        /// <summary>
        /// 选择peq
        /// </summary>
        private int _selectPeqIndex = 0;
        /// <summary>
        /// 选择peq
        /// </summary>
        public int SelectPeqIndex
        {
            get => _selectPeqIndex;
            set
            {
                _selectPeqIndex = value;
                this.RaisePropertyChanged();
            }
        }
        /// <summary>
        /// 记录选择了几个按钮
        /// </summary>
        private Dictionary<string, ProPeq[]> _peqlist = new Dictionary<string, ProPeq[]>();
        /// <summary>
        /// 记录选择了几个按钮
        /// </summary>
        public Dictionary<string, ProPeq[]> PeqList
        {
            get => _peqlist;
            set
            {
                // Only replacing the whole dictionary raises a notice; adding or removing keys in
                // place does not, because Dictionary has no change events.
                _peqlist = value;
                this.RaisePropertyChanged();
            }
        }
        /// <summary>
        /// 记录选择了几个按钮
        /// </summary>
        private Dictionary<string, ProHlpf> _hpflist = new Dictionary<string, ProHlpf>();
        /// <summary>
        /// 记录选择了几个按钮
        /// </summary>
        public Dictionary<string, ProHlpf> HpfList
        {
            get => _hpflist;
            set
            {
                _hpflist = value;
                this.RaisePropertyChanged();
            }
        }

        /// <summary>
        /// This starts empty like the other two dictionaries, so it can be read without a null
        /// check until null is assigned.
        /// </summary>
        private Dictionary<string, ProHlpf> _lpflist = new Dictionary<string, ProHlpf>();

        public Dictionary<string, ProHlpf> LpfList
        {
            get => _lpflist;
            set
            {
                _lpflist = value;
                this.RaisePropertyChanged();
            }
        }
    }

    public class EQChartModel
    {
        /// <summary>
        /// 名称
        /// </summary>
        public string Channel { get; set; }
        public System.Windows.Media.Brush EQPointBrush { get; set; }
        public System.Collections.ObjectModel.ObservableCollection<ProPeq> Peqs { get; set; } = null;
        public System.Collections.ObjectModel.ObservableCollection<ProDeq> Deqs { get; set; } = null;
        public System.Windows.Media.Brush[] HLpfPointBrush { get; set; }
        public ProHlpf Hpf { get; set; } = null;
        public ProHlpf Lpf { get; set; } = null;
        public System.Windows.Media.Brush LineBrush { get; set; } = null;
        /// <summary>
        /// Setting LineVisable only stores the value and sends no notice, because EQChartModel does
        /// not derive from BindableBase.
        /// </summary>
        private bool _lineVisable = true;
        public bool LineVisable
        {
            get => _lineVisable;
            set
            {
                _lineVisable = value;
            }
        }
        /// <summary>
        /// The magnitude and phase point arrays start as null, so a line has no points until they
        /// are assigned.
        /// </summary>
        public double[] MagLinePoints { get; set; } = null;
        public double[] PhasePoints { get; set; } = null;
        public bool FillVisable { get; set; } = false;
    }
}
