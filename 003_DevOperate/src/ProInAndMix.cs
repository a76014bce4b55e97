/*
 * Wraps one InSrcAndMix as the block's ByteData(3) field. Clone copies the block and gives the
 * copy its own InSrcAndMix, and AudioData returns the held object.
 */
using System;
using AppHelper.Attributes;
using DevOperate.Interfaces;

namespace DevOperate
{
    /// <summary>
    /// 输入源与混音参数
    /// </summary>
    public class ProInAndMix : ProBase, ICloneable, IAudioData<InSrcAndMix>
    {
        private InSrcAndMix _inSrcAndMix = new InSrcAndMix();

        [ByteData(3)]
        public InSrcAndMix InSrcAndMix
        {
            get => _inSrcAndMix;
            set => SetProperty(ref _inSrcAndMix, value);
        }

        public object Clone()
        {
            var member = (ProInAndMix)MemberwiseClone();
            // With a null payload, the copy holds null as well.
            member._inSrcAndMix = (InSrcAndMix)_inSrcAndMix?.Clone();
            return member;
        }

        public InSrcAndMix AudioData()
        {
            return InSrcAndMix;
        }
    }
}
