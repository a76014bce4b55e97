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

        public object Clone()
        {
            var member = new ProFirPeq() { Peq = this.Peq };
            member.Peq.FirPeq_Gain = this.Peq.FirPeq_Gain;
            member.Peq.FirPeq_Fc = this.Peq.FirPeq_Fc;
            member.Peq.FirPeq_Q = this.Peq.FirPeq_Q;
            member.Peq.FirPeq_Mode = this.Peq.FirPeq_Mode;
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
