/*
 * Wraps one InSrcMix as the block's ByteData(3) field. Clone copies the block and the payload, so
 * the two can be edited apart; AudioData returns the held instance.
 */
using System;
using AppHelper.Attributes;
using DevOperate.Interfaces;

namespace DevOperate
{
    /// <summary>
    /// 输入源混音参数
    /// </summary>
    public class ProInSrcMix : ProBase, ICloneable, IAudioData<InSrcMix>
    {
        private InSrcMix _inSrcMix = new InSrcMix();

        [ByteData(3)]
        public InSrcMix InSrcMix
        {
            get => _inSrcMix;
            set => SetProperty(ref _inSrcMix, value);
        }

        public object Clone()
        {
            var member = (ProInSrcMix)MemberwiseClone();
            // With a null payload, this yields null.
            member._inSrcMix = (InSrcMix)_inSrcMix?.Clone();
            return member;
        }

        public InSrcMix AudioData()
        {
            return InSrcMix;
        }
    }
}
