/*
 * Wraps one Delay object as the block's ByteData(3) field, copies the block, and returns the
 * payload through AudioData.
 */
using System;
using AppHelper.Attributes;
using DevOperate.Interfaces;

namespace DevOperate
{
    /// <summary>
    /// 延时参数
    /// </summary>
    public class ProDelay : ProBase, ICloneable, IAudioData<Delay>
    {
        private Delay _delay = new Delay();

        [ByteData(3)]
        public Delay Delay
        {
            get => _delay;
            set => SetProperty(ref _delay, value);
        }

        public object Clone()
        {
            // The copy shares the same Delay instance with the original.
            return (ProDelay)MemberwiseClone();
        }

        public Delay AudioData()
        {
            return Delay;
        }
    }
}
