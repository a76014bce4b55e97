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

        /// <summary>
        /// The block is cloned too, so the copy's fields change apart from this one.
        /// </summary>
        public object Clone()
        {
            var member = (ProAEC_Level_Set)MemberwiseClone();
            member._acs = (AEC_Level_Set)this._acs?.Clone();
            return member;
        }

        public AEC_Level_Set AudioData()
        {
            // Returns the held block itself, so changes made through it reach this model.
            return Level;
        }
    }
}
