using AppHelper;
using AppHelper.Attributes;
using DevOperate;
using DevOperate.Interfaces;
using Newtonsoft.Json;
using System;

namespace DevOperate
{
    /// <summary>
    /// Wraps one FirHlpf block of cutoff, filter and slope.
    /// </summary>
    public class ProFirHlpf : ProBase, ICloneable, IAudioData<FirHlpf>
    {
        private FirHlpf _hlpf = null;
        [ByteData((byte)3)]
        public FirHlpf Hlpf
        {
            get { return _hlpf; }
            // Notifies only when the whole block is replaced, not when one of its fields changes.
            set { _hlpf = value; OnPropertyChanged(); }
        }
        
        /// <summary>
        /// The block is cloned too, so the copy's fields change apart from this one.
        /// </summary>
        public object Clone()
        {
            var member = (ProFirHlpf)MemberwiseClone();
            member._hlpf = (FirHlpf)this._hlpf?.Clone();
            return member;
        }
        /// <summary>
        /// Returns the held block itself rather than a copy.
        /// </summary>
        public FirHlpf AudioData()
        {
            return Hlpf;
        }
    }
}
