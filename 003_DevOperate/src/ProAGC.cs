using AppHelper;
using AppHelper.Attributes;
using DevOperate;
using DevOperate.Interfaces;
using Newtonsoft.Json;
using System;

namespace DevOperate
{
    /// <summary>
    /// Wraps one AGC block; the property and its type share the name AGC, so fields are reached as
    /// AGC.AGC.
    /// </summary>
    public class ProAGC : ProBase, ICloneable, IAudioData<AGC>
    {
        private AGC _agc = null;
        [ByteData((byte)3)]
        public AGC AGC
        {
            get { return _agc; }
            set { _agc = value; OnPropertyChanged(); }
        }

        /// <summary>
        /// Copies all twenty-one fields one by one into the new model's block. A field added to AGC
        /// must also get a line here, or it will not be cloned.
        /// </summary>
        public object Clone()
        {
            var member = new ProAGC();
            member.AGC.Nois_Thrd = this.AGC.Nois_Thrd;
            member.AGC.Nois_Dlay = this.AGC.Nois_Dlay;
            member.AGC.Nois_Fade = this.AGC.Nois_Fade;
            member.AGC.Nois_Rel = this.AGC.Nois_Rel;
            member.AGC.Nois_Head = this.AGC.Nois_Head;
            member.AGC.Nois_AttenLim = this.AGC.Nois_AttenLim;
            member.AGC.Gain_Limit = this.AGC.Gain_Limit;
            member.AGC.Thrd = this.AGC.Thrd;
            member.AGC.Dlay = this.AGC.Dlay;
            member.AGC.Fade = this.AGC.Fade;
            member.AGC.Lin1 = this.AGC.Lin1;
            member.AGC.Lin2 = this.AGC.Lin2;
            member.AGC.Ratio1 = this.AGC.Ratio1;
            member.AGC.Ratio2 = this.AGC.Ratio2;
            member.AGC.Att_Time = this.AGC.Att_Time;
            member.AGC.Att_Head = this.AGC.Att_Head;
            member.AGC.Rel_Time = this.AGC.Rel_Time;
            member.AGC.Rel_Head = this.AGC.Rel_Head;
            member.AGC.Make_Gain = this.AGC.Make_Gain;
            member.AGC.Nois_Switch_Ack = this.AGC.Nois_Switch_Ack;
            member.AGC.Switch_Ack = this.AGC.Switch_Ack;

            return member;
        }
        /// <summary>
        /// Returns the held block, not a copy.
        /// </summary>
        public AGC AudioData()
        {
            return AGC;
        }
    }
}
