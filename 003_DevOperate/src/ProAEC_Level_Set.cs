using AppHelper;
using AppHelper.Attributes;
using DevOperate;
using DevOperate.Interfaces;
using Newtonsoft.Json;
using System;

namespace DevOperate
{
    /// <summary>
    /// Wraps one AEC_Level_Set block, which starts null until assigned.
    /// </summary>
    public class ProAEC_Level_Set : ProBase, ICloneable, IAudioData<AEC_Level_Set>
    {
        private AEC_Level_Set _acs = null;
        [ByteData((byte)3)]
        public AEC_Level_Set Level
        {
            get { return _acs; }
            set { _acs = value; OnPropertyChanged(); }
        }

        public object Clone()
        {
            var member = new ProAEC_Level_Set();
            member.Level.Level = this.Level.Level;
            member.Level.Level = this.Level.Level;
            member.Level.Bkin = this.Level.Bkin;
            return member;
        }

        public AEC_Level_Set AudioData()
        {
            // Returns the held block itself, so changes made through it reach this model.
            return Level;
        }
    }
}
