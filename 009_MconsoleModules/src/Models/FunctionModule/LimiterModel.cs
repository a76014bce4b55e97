/*
 * Holds one limiter channel's settings: peak DRC, bypass and threshold parameters, amplifier
 * output mode, sensitivity and impedance choices, and the amplifier info selected for the channel,
 * plus threshold bounds and view flags. Setters are plain field assignments. Bound views learn of
 * changes only through explicit notifications such as NotifyImpedance.
 */
using DevOperate;
using System.Collections.ObjectModel;

namespace Mconsole.Modules.Models.FunctionModule
{
    public class LimiterModel : FunctionModelBase
    {
        ProPeakDrc _peakDrcValue;
        ProBypass _bypasValue;
        ProChanel_Name_Set _chanel_Name;
        LimitThrdParam _AMPParam;
        ProAMPOutMode _AMPOutMode;
        /// <summary>
        /// Sensitivity is typed ProPhantomPower, and SensitivityList is a separate collection of
        /// UInt16 combo items.
        /// </summary>
        ProPhantomPower _sensitivity;
        ObservableCollection<ComboxItemUInt16> _sensitivityList;
        ObservableCollection<ComboxItemFloat> _ImpdanceList;
        ArrayFloatModel _Impedance;
        ProChanAMPInfo _channelAMPParam;
        /// <summary>
        /// Typed from the DevOperat namespace, not DevOperate; holds the selected amplifier info
        /// that SelectChannelAMPInfo exposes.
        /// </summary>
        DevOperat.ChanAMPInfo _selectChannelAMPInfo;
        string _Unit;
        /// <summary>
        /// Thrd exposes this field read-only. MinThreshold and MaxThreshold are stored next to it,
        /// but nothing in this class clamps Thrd to them.
        /// </summary>
        float _thrd;
        float _minThreshold;
        float _maxThreshold;
        bool _ThrdVisibility;
        bool _FixedR;
        /// <summary>
        /// Two independent visibility flags; setting one does not change the other.
        /// </summary>
        bool _v70Visible;
        bool _v100Visible;

        public ProPeakDrc PeakDrcValue { get => _peakDrcValue; set => _peakDrcValue = value; }

        public ProBypass BypassValue { get => _bypasValue; set => _bypasValue = value; }
        public ProChanel_Name_Set Chanel_Name { get => _chanel_Name; set => _chanel_Name = value; }

        public LimitThrdParam AMPParam { get => _AMPParam; set => _AMPParam = value; }
        public ProAMPOutMode AMPOutMode { get => _AMPOutMode; set => _AMPOutMode = value; }
        public ProPhantomPower Sensitivity { get => _sensitivity; set => _sensitivity = value; }
        public ProChannelAMPSel ChannelAMPSel { get; set; }
        public ObservableCollection<ComboxItemUInt16> SensitivityList { get => _sensitivityList; set => _sensitivityList = value; }
        public ObservableCollection<ComboxItemFloat> ImpdanceList
        {
            // The impedance choices of the selected amplifier, as the panel sets them.
            get => _ImpdanceList;
            set => _ImpdanceList = value;
        }
        /// <summary>
        /// Call this after changing SelectChannelAMPInfo so bound views re-read the list.
        /// </summary>
        public void NotifyImpedance()
        {
            // Needed because the ImpdanceList setter raises no PropertyChanged. Replacing the
            // list, or changing SelectChannelAMPInfo, leaves bound views showing the old list
            // until this runs.
            RaisePropertyChanged(nameof(ImpdanceList));
        }
        public ArrayFloatModel Impedance { get => _Impedance; set => _Impedance = value; }
        public ProChanAMPInfo ChannelAMPParam { get => _channelAMPParam; set => _channelAMPParam = value; }
        public DevOperat.ChanAMPInfo SelectChannelAMPInfo { get => _selectChannelAMPInfo; set => _selectChannelAMPInfo = value; }
        public string Unit { get => _Unit; set => _Unit = value; }
      
        public float Thrd => _thrd;

        public float MinThreshold { get => _minThreshold; set => _minThreshold = value; }
        public float MaxThreshold { get => _maxThreshold; set => _maxThreshold = value; }
        public bool ThrdVisibility { get => _ThrdVisibility; set => _ThrdVisibility = value; }
        public bool FixedR { get => _FixedR; set => _FixedR = value; }
        public bool V70Visible { get => _v70Visible; set => _v70Visible = value; }
        public bool V100Visible { get => _v100Visible; set => _v100Visible = value; }
    }
}
