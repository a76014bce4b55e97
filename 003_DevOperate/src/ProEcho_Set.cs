/*
 * Holds one Echo_Set block behind a same-named notifying property. Clone rebuilds the block from
 * its six echo members, and AudioData returns it through IAudioData.
 */
using AppHelper;
using AppHelper.Attributes;
using DevOperate;
using DevOperate.Interfaces;
using Newtonsoft.Json;
using System;

namespace DevOperate
{
    public class ProEcho_Set : ProBase, ICloneable, IAudioData<Echo_Set>
    {
        private Echo_Set es = null;
        [ByteData((byte)3)]
        public Echo_Set Echo_Set
        {
            get { return es; }
            set { es = value; OnPropertyChanged(); }
        }

        public object Clone()
        {
            var member = new ProEcho_Set();
            // Setting the new block through the property raises the change notification on the
            // clone.
            member.Echo_Set = new Echo_Set();
            // this.Echo_Set must be non-null here. Only the six listed members are assigned;
            // anything else keeps the value new Echo_Set() gave it.
            member.Echo_Set.Echo_Time = this.Echo_Set.Echo_Time;
            member.Echo_Set.Echo_Feedback = this.Echo_Set.Echo_Feedback;
            member.Echo_Set.Echo_LF_Decay = this.Echo_Set.Echo_LF_Decay;
            member.Echo_Set.Echo_HF_Decay = this.Echo_Set.Echo_HF_Decay;
            member.Echo_Set.Echo_Flt_LPF = this.Echo_Set.Echo_Flt_LPF;
            member.Echo_Set.Echo_Flt_HPF = this.Echo_Set.Echo_Flt_HPF;
            return member;
        }

        public Echo_Set AudioData()
        {
            return Echo_Set;
        }
    }
}
