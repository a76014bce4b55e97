/*
 * Holds one Echo_Reverb_Channel_Set block, exposed as Set, behind a notifying property. Clone
 * builds a new block from selected fields, and AudioData returns the block to IAudioData callers.
 */
using AppHelper;
using AppHelper.Attributes;
using DevOperate;
using DevOperate.Interfaces;
using Newtonsoft.Json;
using System;

namespace DevOperate
{
    public class ProEcho_Reverb_Channel_Set : ProBase, ICloneable, IAudioData<Echo_Reverb_Channel_Set>
    {
        private Echo_Reverb_Channel_Set _ercs = null;
        [ByteData((byte)3)]
        public Echo_Reverb_Channel_Set Set
        {
            get { return _ercs; }
            set { _ercs = value; OnPropertyChanged(); }
        }

        public object Clone()
        {
            var member = new ProEcho_Reverb_Channel_Set();
            // Assigning through the setter makes the clone raise a change notification for the new
            // block.
            member.Set = new Echo_Reverb_Channel_Set();
            // Five members are copied: three reverb settings and two echo settings. this.Set must
            // be non-null, and any member not listed keeps its default.
            member.Set.Rev_Level = this.Set.Rev_Level;
            member.Set.Rev_High_Cut = this.Set.Rev_High_Cut;
            member.Set.Rev_Type = this.Set.Rev_Type;
            member.Set.Echo_Level = this.Set.Echo_Level;
            member.Set.Echo_high_Cut = this.Set.Echo_high_Cut;
            return member;
        }

        public Echo_Reverb_Channel_Set AudioData()
        {
            return Set;
        }
    }
}
