using AppHelper;
using AppHelper.Attributes;
using DevOperate;
using DevOperate.Interfaces;
using Newtonsoft.Json;
using System;

namespace DevOperate
{
    /// <summary>
    /// Wraps one AI_AFCANS block, which starts null until assigned.
    /// </summary>
    public class ProAI_AFCANS : ProBase, ICloneable, IAudioData<AI_AFCANS>
    {
        private AI_AFCANS _ai_AFCANS = null;
        [ByteData((byte)3)]
        public AI_AFCANS AI_AFCANS
        {
            get { return _ai_AFCANS; }
            set { _ai_AFCANS = value; OnPropertyChanged(); }
        }

        /// <summary>
        /// Copies the five fields individually. The setter is not used, so cloning raises no change
        /// notification.
        /// </summary>
        public object Clone()
        {
            var member = new ProAI_AFCANS();
            member.AI_AFCANS.AFCANS_Switch = this.AI_AFCANS.AFCANS_Switch;
            member.AI_AFCANS.AFCANS_Level = this.AI_AFCANS.AFCANS_Level;
            member.AI_AFCANS.AFCANS_step = this.AI_AFCANS.AFCANS_step;
            member.AI_AFCANS.AFCANS_L_Control_Switch = this.AI_AFCANS.AFCANS_L_Control_Switch;
            member.AI_AFCANS.AFCANS_Hold_time = this.AI_AFCANS.AFCANS_Hold_time;
            return member;
        }
        /// <summary>
        /// Returns the held block itself rather than a copy.
        /// </summary>
        public AI_AFCANS AudioData()
        {
            return AI_AFCANS;
        }
    }
}
