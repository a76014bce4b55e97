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
        /// The block is cloned too, so the copy's fields change apart from this one.
        /// </summary>
        public object Clone()
        {
            var member = (ProName64Bit)MemberwiseClone();
            member._name = (Name64Bit)this._name?.Clone();
            return member;
        }

        public Name64Bit AudioData()
        {
            return Name64Bit;
        }
    }
}
