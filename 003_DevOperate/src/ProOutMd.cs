/*
 * Wraps one OutMd as the block's ByteData(3) field. Clone copies the block and clones the payload,
 * and AudioData returns the held object.
 */
using System;
using AppHelper.Attributes;
using DevOperate.Interfaces;

namespace DevOperate
{
    /// <summary>
    /// 输出模式参数
    /// </summary>
    public class ProOutMd : ProBase, ICloneable, IAudioData<OutMd>
    {
        private OutMd _outMd = new OutMd();

        [ByteData(3)]
        public OutMd OutMd
        {
            get => _outMd;
            set => SetProperty(ref _outMd, value);
        }

        public object Clone()
        {
            var member = (ProOutMd)MemberwiseClone();
            // A null OutMd stays null in the copy.
            member._outMd = (OutMd)_outMd?.Clone();
            return member;
        }

        public OutMd AudioData()
        {
            return OutMd;
        }
    }
}
