using AppHelper;
using AppHelper.Attributes;
using DevOperate;
using DevOperate.Interfaces;
using Newtonsoft.Json;
using System;

namespace DevOperate
{
    /// <summary>
    /// Wraps one Gain_Limit block, tagged for presets under "GAINLIMIT" as well as ByteData 3.
    /// </summary>
    public class ProGainLimit : ProBase, ICloneable, IAudioData<Gain_Limit>
    {
        private Gain_Limit _limit = null;
        [ByteData((byte)3)]
        [PresetData("GAINLIMIT")]
        public Gain_Limit Limit
        {
            get { return _limit; }
            set { _limit = value; OnPropertyChanged(); }
        }

        /// <summary>
        /// Copies the HP type, both threshold fields and the high-cut field one by one; a new field
        /// needs a line here.
        /// </summary>
        public object Clone()
        {
            var member = new ProGainLimit();
            member.Limit.Gain_Limit_HP_Type = this.Limit.Gain_Limit_HP_Type;
            member.Limit.Gain_Limit_Threshold_12dB = this.Limit.Gain_Limit_Threshold_12dB;
            member.Limit.Gain_Limit_Threshold_6dB = this.Limit.Gain_Limit_Threshold_6dB;
            member.Limit.Gain_Limit_High_Cut4_5kHz = this.Limit.Gain_Limit_High_Cut4_5kHz;
            return member;
        }

        public Gain_Limit AudioData()
        {
            return Limit;
        }
    }
}
