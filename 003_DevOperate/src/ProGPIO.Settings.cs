using System;
using System.Collections.Generic;

namespace DevOperate
{
    /// <summary>
    /// The settings of one GPIO as the GPIO dialog edits them, and the line of 15 bytes they are
    /// written to the pins as: ProType (2 bytes), LRSelect (1), DefaultMute (2), DetectDelay (2),
    /// then the 8-byte header of GPIO.
    /// </summary>
    public partial class ProGPIO
    {
        public short ProType { get; set; }
        public int LRSelect { get; set; }
        public ushort DefaultMute { get; set; }
        public int DetectDelay { get; set; }

        /// <summary>
        /// Detection delay (ms) per auto-select recall; no delays are known in this version.
        /// </summary>
        public static Dictionary<EnumGpio_DacRecall, int> DefaultTimeFowardSwitch_AutoSelect { get; } = new Dictionary<EnumGpio_DacRecall, int>();

        public byte[][] GPIOValuesWrite()
        {
            var line = new byte[15];
            BitConverter.GetBytes(ProType).CopyTo(line, 0);
            line[2] = (byte)LRSelect;
            BitConverter.GetBytes(DefaultMute).CopyTo(line, 3);
            BitConverter.GetBytes((ushort)DetectDelay).CopyTo(line, 5);
            var header = GPIO ?? new GPIOBase();
            BitConverter.GetBytes(header.GpioNo).CopyTo(line, 7);
            line[11] = header.GpioDir;
            line[12] = header.TriggerSwitch;
            line[13] = header.ActType;
            line[14] = header.TriggerType;
            return new[] { line };
        }
    }
}
