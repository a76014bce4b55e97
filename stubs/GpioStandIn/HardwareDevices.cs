// Plain stand-in for the mixer's GPIO hardware layer, outside code this version doesn't hold: the
// mixer's I2C pin device keeps the last GPIO line written to it and goes back to its factory line on
// reset; the target store and the text command line keep what they are given.
using System;
using System.Collections.Generic;
using System.Linq;
using DevOperate;

namespace GpioStandIn
{
    public class HardwareDevices
    {
        public static HardwareDevices Instance { get; } = new HardwareDevices();

        /// <summary>True when the mixer is reached over its text command line rather than I2C.</summary>
        public bool IsLinkMixer { get; set; }

        public Mixer mixer { get; } = new Mixer();
    }

    public class Mixer
    {
        public I2cDevice I2cDevice { get; set; } = new I2cDevice();
    }

    public class I2cDevice
    {
        /// <summary>The line the pins start from and go back to on reset.</summary>
        public static readonly byte[] FactoryLine = Enumerable.Repeat((byte)0x78, 15).ToArray();

        public byte[] Pins { get; private set; } = (byte[])FactoryLine.Clone();

        public bool SetGPIOs(GPIOBase gpio)
        {
            if (gpio?.Line == null || gpio.Line.Length != FactoryLine.Length) return false;
            Pins = (byte[])gpio.Line.Clone();
            return true;
        }

        public Tuple<bool, byte[]> SetGPIO_ReSet()
        {
            Pins = (byte[])FactoryLine.Clone();
            return Tuple.Create(true, (byte[])Pins.Clone());
        }
    }

    public static class DetectionAssistant
    {
        public static Warehouse Warehouse { get; } = new Warehouse();
    }

    public class Warehouse
    {
        public ProGPIO ProTarget { get; private set; }

        public void SetProTarget(GPIOBase gpio)
        {
            ProTarget = new ProGPIO { GPIO = gpio };
        }
    }

    public class OtherCommand
    {
        public static OtherCommand Instance { get; } = new OtherCommand();

        public List<string> Lines { get; } = new List<string>();

        public void Write(string line) => Lines.Add(line);
    }
}
