using AppHelper;
using AppHelper.Attributes;
using DevOperate;
using DevOperate.Interfaces;
using Newtonsoft.Json;
using System;

namespace DevOperate
{
    /// <summary>
    /// Wraps one Name24Bit block of three fields, Bit8 through Bit24. The block starts null.
    /// </summary>
    public class ProName24Bit : ProBase, ICloneable, IAudioData<Name24Bit>
    {
        private Name24Bit _name = null;
        public Name24Bit Name24Bit
        {
            get { return _name; }
            set { _name = value; OnPropertyChanged(); }
        }

        /// <summary>
        /// Copies the three fields one by one without calling the setter.
        /// </summary>
        public object Clone()
        {
            var member = new ProName24Bit();
            member.Name24Bit.Bit8 = this.Name24Bit.Bit8;
            member.Name24Bit.Bit16 = this.Name24Bit.Bit16;
            member.Name24Bit.Bit24 = this.Name24Bit.Bit24;
            return member;
        }

        public Name24Bit AudioData()
        {
            return Name24Bit;
        }
    }
}
