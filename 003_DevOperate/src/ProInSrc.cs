/*
 * Wraps one InSrc as the block's ByteData(3) field. Clone gives the copy its own InSrc, and
 * AudioData returns the held one.
 */
using System;
using AppHelper.Attributes;
using DevOperate.Interfaces;

namespace DevOperate
{
    /// <summary>
    /// 输入源参数
    /// </summary>
    public class ProInSrc : ProBase, ICloneable, IAudioData<InSrc>
    {
        private InSrc _inSrc = new InSrc();

        [ByteData(3)]
        public InSrc InSrc
        {
            get => _inSrc;
            set => SetProperty(ref _inSrc, value);
        }

        public object Clone()
        {
            var member = (ProInSrc)MemberwiseClone();
            // A null InSrc stays null in the copy.
            member._inSrc = (InSrc)_inSrc?.Clone();
            return member;
        }

        public InSrc AudioData()
        {
            return InSrc;
        }
    }
}
