using AppHelper.Attributes;
using Prism.Mvvm;
using System;

namespace DevOperate
{
    /// <summary>
    /// Amplifier choice for a channel, layered on the inherited amplifier info.
    /// </summary>
    public class ChannelAMPSel : ChanAMPInfoModel, ICloneable
    {
        private uint _AMPNo;
        private float _refImpedance;

        /// <summary>
        /// Setting AMPNo raises no PropertyChanged. Call AMPNoNotify afterwards when a bound view
        /// must refresh; this lets several assignments come before a single notification.
        /// </summary>
        [ByteData(MSB2LSB: 1)]
        [PresetData("amp_select")]
        public uint AMPNo
        {
            get { return _AMPNo; }
            set
            {
                _AMPNo = value;
            }

        }
        public void AMPNoNotify()
        {
            RaisePropertyChanged(nameof(AMPNo));
        }


        /// <summary>
        /// Also stored under the preset key "imped" and tied to the impedance link parameter.
        /// </summary>
        [Link(Enum_LinkParam.Impedance)]
        [PresetData("imped")]
        [ByteData(MSB2LSB: 2)]
        public float RefImpedance
        {
            get { return _refImpedance; }
            set { _refImpedance = value; }
        }
       
        /// <summary>
        /// Builds a new instance by assigning each listed member. Any member of reference type ends
        /// up shared with the source.
        /// </summary>
        public object Clone()
        {
            return new ChannelAMPSel
            {
                RefImpedance = RefImpedance,
                PowerLimit = PowerLimit,
                SpeakerType = SpeakerType,
                ChanGain = ChanGain,
                ModelName = ModelName,
                GainRange = GainRange,
                AddRelayAndSubRelay = AddRelayAndSubRelay,
                CurrentMeter = CurrentMeter,
                DRng = DRng,
                Gain = Gain,
                Gain_Address = Gain_Address,
                OutType = OutType,
                PNo2AmpStr = PNo2AmpStr,
                PowerMeter = PowerMeter,
                Style = Style,
                TeleControlNeed = TeleControlNeed,
                VRng = VRng,
                VoltMeter = VoltMeter,
                MachineType = MachineType,
                PhaseCompensation = PhaseCompensation,
                VoltagelLimit = VoltagelLimit,
                IsSendImpedanceCurve = IsSendImpedanceCurve,
                IsReDownloadData = IsReDownloadData,
                AmpFreqRange = AmpFreqRange,
                AnalogOutputRange = AnalogOutputRange,
            };
        }
    }
}
