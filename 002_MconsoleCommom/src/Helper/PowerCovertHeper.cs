/*
 * Static conversions between power, voltage, current and resistance via P = V²/R and P = V·I, plus
 * voltage to and from dBu, referenced to 0.774597 V and shifted by an optional offset.
 */
using System;

namespace Mconsole.Commom.Helper
{
    public class PowerCovertHeper
    {
        public static double PowerToVeltage(float power, float resistance)
        {
            return Math.Sqrt(power * resistance);
        }

        public static float PowerToCurrent(float power, float voltage)
        {
            return power / voltage;
        }

        public static double PowerToCurrentForR(float power, float resistance)
        {
            return Math.Sqrt(power / resistance);
        }

        public static double VeltageTodBu(float Veltage, float offset = 0f)
        {
            // Example: 0.774597 V gives 0 dBu, and doubling the voltage adds about 6.02 dB;
            // dBuToVeltage below inverts this exactly.
            return offset + 20 * Math.Log10(Veltage / 0.774597);
        }

        public static double dBuToVeltage(float dBu, float offset = 0f)
        {
            return Math.Pow(10, (dBu - offset) / 20) * 0.774597;
        }
    }
}
