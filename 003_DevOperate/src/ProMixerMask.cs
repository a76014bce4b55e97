/*
 * Wraps a MixerMask at byte position 3 and hands it out through AudioData with the inherited Index
 * stamped on.
 */
using Prism.Mvvm;

using System;

using AppHelper.Attributes;

using DevOperate.Interfaces;

namespace DevOperate
{
    public class ProMixerMask : ProBase, ICloneable, IAudioData<MixerMask>
    {
        private MixerMask _mask;
        [ByteData(3)]
        public MixerMask Mask { get => _mask; set => SetProperty(ref _mask, value); }
        public object Clone()
        {
            return (ProMixerMask)MemberwiseClone();
        }

        /// <summary>
        /// Writes Index into the wrapped mask and returns that same instance, so the stored mask is
        /// changed too; throws if Mask is null.
        /// </summary>
        public MixerMask AudioData()
        {
            Mask.Index = Index;
            return Mask;
        }
    }
}
