/*
 * Extends GPIOBase with a channel type and number, a float step size, a tune-effect byte and five
 * reserved fields, and overrides Clone with a shallow copy. The fields are tagged ByteData 6
 * through 14 in declaration order. The declared types add up to 20 bytes: four bytes, two ushorts,
 * one float and two uints.
 */
using System;
using System.Runtime.CompilerServices;
using AppHelper.Attributes;
using AppHelper;

namespace DevOperate
{
    public class GPIOVolume_Set : GPIOBase, ICloneable
    {
        [ByteData(6)]
        public byte ChType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        [ByteData(7)]
        public byte ChNo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        [ByteData(8)]
        public ushort Reserved
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        /// <summary>
        /// StepSize is the only float, so it can hold fractional or negative steps while every
        /// other property is an unsigned integer.
        /// </summary>
        [ByteData(9)]
        public float StepSize
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        /// <summary>
        /// TuneEffect is a byte, so it ranges from 0 through 255.
        /// </summary>
        [ByteData(10)]
        public byte TuneEffect
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        [ByteData(11)]
        public byte Reserved1
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        [ByteData(12)]
        public ushort Reserved2
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        [ByteData(13)]
        public uint Reserved3
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        [ByteData(14)]
        public uint Reserved4
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set; 
        }
        /// <summary>
        /// Every property declared here is a value type, so the shallow MemberwiseClone leaves the
        /// copy independent of the original for these fields.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override object Clone()
        {
            return MemberwiseClone();
        }
}
}
