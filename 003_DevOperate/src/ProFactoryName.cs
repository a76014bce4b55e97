/*
 * Holds the factory name as a Name24Bit in the block's ByteData(3) field and returns it through
 * AudioData.
 */
using System;
using AppHelper.Attributes;
using DevOperate.Interfaces;

namespace DevOperate
{
    /// <summary>
    /// 厂商名称
    /// </summary>
    public class ProFactoryName : ProBase, ICloneable, IAudioData<Name24Bit>
    {
        private Name24Bit _factoryName = new Name24Bit();

        [ByteData(3)]
        public Name24Bit FactoryName
        {
            get => _factoryName;
            set => SetProperty(ref _factoryName, value);
        }

        public object Clone()
        {
            // Only the block is copied; the clone and the original point at one Name24Bit.
            return (ProFactoryName)MemberwiseClone();
        }

        public Name24Bit AudioData()
        {
            return FactoryName;
        }
    }
}
