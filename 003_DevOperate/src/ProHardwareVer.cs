/*
 * Holds the hardware version as a Uint16Val in the block's ByteData(3) field. Clone gives the copy
 * its own Uint16Val; AudioData returns the held one.
 */
using System;
using AppHelper.Attributes;
using DevOperate.Interfaces;

namespace DevOperate
{
    /// <summary>
    /// 硬件版本
    /// </summary>
    public class ProHardwareVer : ProBase, ICloneable, IAudioData<Uint16Val>
    {
        private Uint16Val _hardwareVer = new Uint16Val();

        [ByteData(3)]
        public Uint16Val HardwareVer
        {
            get => _hardwareVer;
            set => SetProperty(ref _hardwareVer, value);
        }

        public object Clone()
        {
            var member = (ProHardwareVer)MemberwiseClone();
            // A null value stays null in the copy.
            member._hardwareVer = (Uint16Val)_hardwareVer?.Clone();
            return member;
        }

        public Uint16Val AudioData()
        {
            return HardwareVer;
        }
    }
}
