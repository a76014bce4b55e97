using AppHelper;
using AppHelper.Attributes;
using DevOperate;
using DevOperate.Interfaces;
using Newtonsoft.Json;
using System;

namespace DevOperate
{
    /// <summary>
    /// Wraps one ANC_Channel_Set block, which starts null until assigned.
    /// </summary>
    public class ProANC_Channel_Set : ProBase, ICloneable, IAudioData<ANC_Channel_Set>
    {
        private ANC_Channel_Set _acs = null;
        [ByteData((byte)3)]
        public ANC_Channel_Set Set
        {
            get { return _acs; }
            // Notifies only when the whole block is replaced; changes to Enable or Bkin inside it
            // raise nothing here.
            set { _acs = value; OnPropertyChanged(); }
        }

        public object Clone()
        {
            var member = new ProANC_Channel_Set();
            member.Set.Enable = this.Set.Enable;
            member.Set.Enable = this.Set.Enable;
            member.Set.Bkin = this.Set.Bkin;
            return member;
        }

        public ANC_Channel_Set AudioData()
        {
            return Set;
        }
    }
}
