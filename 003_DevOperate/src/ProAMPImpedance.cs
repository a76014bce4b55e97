/*
 * Holds one AMPImpedance block behind a notifying property, builds a new block for each Clone, and
 * returns the block through IAudioData.
 */
using AppHelper;
using AppHelper.Attributes;
using DevOperate;
using DevOperate.Interfaces;
using Newtonsoft.Json;
using System;

namespace DevOperate
{
    public class ProAMPImpedance : ProBase, ICloneable, IAudioData<AMPImpedance>
    {
        private AMPImpedance ma = null;
        [ByteData((byte)3)]
        public AMPImpedance Impedance
        {
            get { return ma; }
            set { ma = value; OnPropertyChanged(); }
        }

        public object Clone()
        {
            var member = new ProAMPImpedance();
            member.Impedance = new AMPImpedance();
            // Only the inner Impedance value reaches the new block. The new block is set through
            // the setter, so the copy raises its own notification. this.Impedance must be non-null
            // here.
            member.Impedance.Impedance = this.Impedance.Impedance;
            return member;
        }

        public AMPImpedance AudioData()
        {
            return Impedance;
        }
    }
}
