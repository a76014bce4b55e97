/*
 * Wraps one PinkNoise as the block's ByteData(3) field. Cloning the block also clones the payload,
 * and AudioData returns the live instance.
 */
using System;
using AppHelper.Attributes;
using DevOperate.Interfaces;

namespace DevOperate
{
    /// <summary>
    /// 粉红噪声参数
    /// </summary>
    public class ProPinkNoise : ProBase, ICloneable, IAudioData<PinkNoise>
    {
        private PinkNoise _pinkNoise = new PinkNoise();

        [ByteData(3)]
        public PinkNoise PinkNoise
        {
            get => _pinkNoise;
            set => SetProperty(ref _pinkNoise, value);
        }

        public object Clone()
        {
            var member = (ProPinkNoise)MemberwiseClone();
            // If the PinkNoise was set to null, the copy's field is null as well.
            member._pinkNoise = (PinkNoise)_pinkNoise?.Clone();
            return member;
        }

        public PinkNoise AudioData()
        {
            return PinkNoise;
        }
    }
}
