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
        
        public object Clone()
        {
            var member = new ProFirHlpf() { Hlpf = this.Hlpf };
            member.Hlpf.FirHlpf_Cutoff = this.Hlpf.FirHlpf_Cutoff;
            member.Hlpf.FirHlpf_Filter = this.Hlpf.FirHlpf_Filter;
            member.Hlpf.FirHlpf_Slope = this.Hlpf.FirHlpf_Slope;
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
