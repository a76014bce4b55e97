/*
 * Holds the device password as a Name24Bit in the block's ByteData(3) field and returns it through
 * AudioData.
 */
using System;
using AppHelper.Attributes;
using DevOperate.Interfaces;

namespace DevOperate
{
    /// <summary>
    /// 设备密码
    /// </summary>
    public class ProPassword : ProBase, ICloneable, IAudioData<Name24Bit>
    {
        private Name24Bit _password = new Name24Bit();

        [ByteData(3)]
        public Name24Bit Password
        {
            get => _password;
            set => SetProperty(ref _password, value);
        }

        public object Clone()
        {
            // Copies only the block; the clone and the original share one Name24Bit.
            return (ProPassword)MemberwiseClone();
        }

        public Name24Bit AudioData()
        {
            return Password;
        }
    }
}
