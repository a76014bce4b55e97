/*
 * Wraps one RemOut as the block's ByteData(3) field. Clone copies the block and clones the
 * payload, and AudioData returns the held object.
 */
using System;
using AppHelper.Attributes;
using DevOperate.Interfaces;

namespace DevOperate
{
    /// <summary>
    /// 远程输出参数
    /// </summary>
    public class ProRemOut : ProBase, ICloneable, IAudioData<RemOut>
    {
        private RemOut _remOut = new RemOut();

        [ByteData(3)]
        public RemOut RemOut
        {
            get => _remOut;
            set => SetProperty(ref _remOut, value);
        }

        public object Clone()
        {
            var member = (ProRemOut)MemberwiseClone();
            // Null-conditional, so a null RemOut copies as null.
            member._remOut = (RemOut)_remOut?.Clone();
            return member;
        }

        public RemOut AudioData()
        {
            return RemOut;
        }
    }
}
