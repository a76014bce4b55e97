/*
 * Holds the power state as a Uint8Val in the block's ByteData(3) field. Clone gives the copy its
 * own Uint8Val; AudioData returns the held one.
 */
using System;
using AppHelper.Attributes;
using DevOperate.Interfaces;

namespace DevOperate
{
    /// <summary>
    /// 电源状态
    /// </summary>
    public class ProPower : ProBase, ICloneable, IAudioData<Uint8Val>
    {
        private Uint8Val _power = new Uint8Val();

        [ByteData(3)]
        public Uint8Val Power
        {
            get => _power;
            set => SetProperty(ref _power, value);
        }

        public object Clone()
        {
            var member = (ProPower)MemberwiseClone();
            // A null value stays null in the copy.
            member._power = (Uint8Val)_power?.Clone();
            return member;
        }

        public Uint8Val AudioData()
        {
            return Power;
        }
    }
}
