using AppHelper;
using AppHelper.Attributes;
using DevOperate;
using DevOperate.Interfaces;
using Newtonsoft.Json;
using System;

namespace DevOperate
{
    /// <summary>
    /// Wraps one FirPeq block of gain, Fc, Q and mode.
    /// </summary>
    public class ProFirPeq : ProBase, ICloneable, IAudioData<FirPeq>
    {
        private FirPeq _peq = null;
        [ByteData((byte)3)]
        public FirPeq Peq
        {
            get { return _peq; }
            // Notifies only when the whole block is replaced, not when one of its fields changes.
            set { _peq = value; OnPropertyChanged(); }
        }

        /// <summary>
        /// The block is cloned too, so the copy's fields change apart from this one.
        /// </summary>
        public object Clone()
        {
            var member = (ProFirPeq)MemberwiseClone();
            member._peq = (FirPeq)this._peq?.Clone();
            return member;
        }
        /// <summary>
        /// Returns the held block itself rather than a copy.
        /// </summary>
        public FirPeq AudioData()
        {
            return Peq;
        }
    }
}
