/*
 * Adds an amplifier number and a reference impedance to the inherited channel amplifier model,
 * both tagged for presets and ByteData.
 */
using AppHelper.Attributes;
using Prism.Mvvm;
using System;

namespace DevOperate
{
    public class ChannelAMPSel : ChanAMPInfoModel, ICloneable
    {
        private uint _AMPNo;
        private float _refImpedance;

        [ByteData(MSB2LSB: 1)]
        [PresetData("amp_select")]
        public uint AMPNo
        {
            get { return _AMPNo; }
            // The setter raises no change notification; callers set AMPNo and then call
            // AMPNoNotify to raise PropertyChanged for it.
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
        /// RefImpedance also carries a Link attribute, which AMPNo does not.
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
        /// A shallow copy: every member, including the inherited amplifier info, is copied, and
        /// referenced objects are shared.
        /// </summary>
        public object Clone()
        {
            return MemberwiseClone();
        }
    }
}
