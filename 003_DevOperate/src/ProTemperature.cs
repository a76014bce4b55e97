/*
 * Holds the temperature as a Uint16Val in the block's ByteData(3) field, the same payload type as
 * the hardware version. Clone gives the copy its own value; AudioData returns the held one.
 */
using System;
using AppHelper.Attributes;
using DevOperate.Interfaces;

namespace DevOperate
{
    /// <summary>
    /// 温度
    /// </summary>
    public class ProTemperature : ProBase, ICloneable, IAudioData<Uint16Val>
    {
        private Uint16Val _temperature = new Uint16Val();

        [ByteData(3)]
        public Uint16Val Temperature
        {
            get => _temperature;
            set => SetProperty(ref _temperature, value);
        }

        public object Clone()
        {
            var member = (ProTemperature)MemberwiseClone();
            // Null-conditional, so a null value copies as null.
            member._temperature = (Uint16Val)_temperature?.Clone();
            return member;
        }

        public Uint16Val AudioData()
        {
            return Temperature;
        }
    }
}
