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
        /// The block is cloned too, so the copy's fields change apart from this one.
        /// </summary>
        public object Clone()
        {
            var member = (ProAGC)MemberwiseClone();
            member._agc = (AGC)this._agc?.Clone();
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
