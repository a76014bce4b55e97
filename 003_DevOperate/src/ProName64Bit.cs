using AppHelper;
using AppHelper.Attributes;
using DevOperate;
using DevOperate.Interfaces;
using Newtonsoft.Json;
using System;

namespace DevOperate
{
    /// <summary>
    /// Wraps one Name64Bit block whose contents are held in eight fields, Bit8 through Bit64.
    /// </summary>
    public class ProName64Bit : ProBase, ICloneable, IAudioData<Name64Bit>
    {
        private Name64Bit _name = null;
        [ByteData((byte)3)]
        public Name64Bit Name64Bit
        {
            get { return _name; }
            set { _name = value; OnPropertyChanged(); }
        }

        /// <summary>
        /// Copies all eight fields in order. Leaving one out would clone only part of the block.
        /// </summary>
        public object Clone()
        {
            var member = new ProName64Bit();
            member.Name64Bit.Bit8 = this.Name64Bit.Bit8;
            member.Name64Bit.Bit16 = this.Name64Bit.Bit16;
            member.Name64Bit.Bit24 = this.Name64Bit.Bit24;
            member.Name64Bit.Bit32 = this.Name64Bit.Bit32;
            member.Name64Bit.Bit40 = this.Name64Bit.Bit40;
            member.Name64Bit.Bit48 = this.Name64Bit.Bit48;
            member.Name64Bit.Bit56 = this.Name64Bit.Bit56;
            member.Name64Bit.Bit64 = this.Name64Bit.Bit64;
            return member;
        }

        public Name64Bit AudioData()
        {
            return Name64Bit;
        }
    }
}
