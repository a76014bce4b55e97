/*
 * Holds one AMPOutMode block, marked with PresetData and ByteData attributes. Clone builds a new
 * block, and AudioData hands the current block to IAudioData callers.
 */
using AppHelper.Attributes;
using DevOperate.Interfaces;
using System;

namespace DevOperate
{
    public partial class ProAMPOutMode : ProBase, ICloneable, IAudioData<AMPOutMode>
    {
        private AMPOutMode _bp = null;
        [PresetData("AMPOUTMODE")]
        [ByteData(3)]
        public AMPOutMode Mode
        {
            get { return _bp; }
            set { _bp = value; OnPropertyChanged(); }
        }

        public object Clone()
        {
            var member = new ProAMPOutMode();
            member.Mode = new AMPOutMode();
            // Only the inner Mode value is carried over, so this.Mode must already be set.
            member.Mode.Mode = this.Mode.Mode;
            return member;
        }

        public AMPOutMode AudioData()
        {
            return Mode;
        }
    }
}
