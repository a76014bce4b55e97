using AppHelper;
using AppHelper.Attributes;
using DevOperate;
using DevOperate.Interfaces;
using Newtonsoft.Json;
using System;

namespace DevOperate
{
    /// <summary>
    /// Wraps one AEC_Channel_Set block, which starts null until assigned.
    /// </summary>
    public class ProAEC_Channel_Set : ProBase, ICloneable, IAudioData<AEC_Channel_Set>
    {
        private AEC_Channel_Set _acs = null;
        [ByteData((byte)3)]
        public AEC_Channel_Set Set
        {
            get { return _acs; }
            // Notifies only when the whole block is replaced; edits inside the block raise nothing
            // here.
            set { _acs = value; OnPropertyChanged(); }
        }

        public object Clone()
        {
            var member = new ProAEC_Channel_Set();
            member.Set.Enable = this.Set.Enable;
            member.Set.Enable = this.Set.Enable;
            member.Set.Bkin = this.Set.Bkin;
            return member;
        }

        public AEC_Channel_Set AudioData()
        {
            return Set;
        }
    }
}
