using System;

namespace DRC_EQ_PORT.Utilities
{
    /// <summary>
    /// Level conversions for the DRC/EQ parameters the device takes in fixed point.
    /// </summary>
    public static class DecibelConversion
    {
        /// <summary>
        /// Fixed-point one: linear values are sent with 23 fractional bits.
        /// </summary>
        private const int Unity = 1 << 23;

        /// <summary>
        /// A level in dB as a linear amplitude in fixed point. Example: 0 dB gives 8388608 and
        /// -6.0206 dB gives 4194304.
        /// </summary>
        public static int dB2u(double dB)
        {
            return (int)Math.Round(Math.Pow(10, dB / 20) * Unity);
        }
    }
}
