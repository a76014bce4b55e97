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
        /// The block is cloned too, so the copy's fields change apart from this one.
        /// </summary>
        public object Clone()
        {
            var member = (ProName24Bit)MemberwiseClone();
            member._name = (Name24Bit)this._name?.Clone();
            return member;
        }

        public Name24Bit AudioData()
        {
            return Name24Bit;
        }
    }
}
