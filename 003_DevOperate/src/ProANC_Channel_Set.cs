/*
 * Wraps one ANC_Channel_Set block so it can be cloned and handed out through IAudioData. The Set
 * setter stores the block and then raises the change notification inherited from ProBase.
 */
using AppHelper;
using AppHelper.Attributes;
using DevOperate;
using DevOperate.Interfaces;
using Newtonsoft.Json;
using System;

namespace DevOperate
{
    public class ProANC_Channel_Set : ProBase, ICloneable, IAudioData<ANC_Channel_Set>
    {
        private ANC_Channel_Set _acs = null;
        [ByteData((byte)3)]
        public ANC_Channel_Set Set
        {
            get { return _acs; }
            set { _acs = value; OnPropertyChanged(); }
        }

        /// <summary>
        /// The block is cloned too, so the copy's fields change apart from this one.
        /// </summary>
        public object Clone()
        {
            var member = (ProANC_Channel_Set)MemberwiseClone();
            // With ?. a null block stays null on the copy instead of throwing. MemberwiseClone has
            // already copied every other field.
            member._acs = (ANC_Channel_Set)this._acs?.Clone();
            return member;
        }

        public ANC_Channel_Set AudioData()
        {
            return Set;
        }
    }
}
