namespace DevOperate
{
    /// <summary>
    /// A GPIO as the line of bytes written to the pins (ProGPIO.GPIOValuesWrite) or read back
    /// from them after a reset.
    /// </summary>
    public partial class GPIOBase
    {
        public byte[] Line { get; }

        public GPIOBase(byte[] line)
        {
            Line = line;
        }
    }
}
