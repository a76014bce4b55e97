/*
 * Extends GPIOBase with a channel type and number, a float threshold and four reserved fields, and
 * overrides Clone with a shallow copy. None of its properties carries a ByteData attribute. The
 * declared types add up to 20 bytes: two bytes, one ushort, one float and three uints.
 */
using System;
using System.Runtime.CompilerServices;
using AppHelper;
using AppHelper.Attributes;

namespace DevOperate
{
    public class GPIOSignal_Level_Disp : GPIOBase, ICloneable
    {
        public byte ChType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        public byte ChNo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        public ushort Reserved
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        /// <summary>
        /// Thrd is the only float here, so it can hold fractional or negative values while every
        /// other property is an unsigned integer.
        /// </summary>
        public float Thrd
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        public uint Reserved1
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        public uint Reserved2
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        public uint Reserved3
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }
        /// <summary>
        /// Every property declared here is a value type, so the copy shares no data with the
        /// original through them; inherited fields are copied the same shallow way.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override object Clone()
        {
            return MemberwiseClone();
        }
    }
}
