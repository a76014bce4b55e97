/*
 * Holds one float impedance value at ByteData position 1, with no check on the value, and copies
 * it through Clone.
 */
using AppHelper;
using AppHelper.Attributes;
using System;

namespace DevOperate
{
    public class AMPImpedance : ICloneable
    {
        [ByteData(1)]
        public float Impedance { get; set; }

        public object Clone()
        {
            AMPImpedance o = this.MemberwiseClone() as AMPImpedance;
            return o;
        }
    }
}
