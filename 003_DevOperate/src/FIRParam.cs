/*
 * Holds ten numeric settings as auto-properties and copies itself through Clone. Each property is
 * tagged with a ByteData number from 1 to 10 that matches its declaration order. The declared
 * types add up to 20 bytes: four bytes, four ushorts and two uints.
 */
using System;
using System.Runtime.CompilerServices;
using AppHelper.Attributes;

namespace DevOperate
{
    public class FIRParam : ICloneable
    {
        [ByteData(1)]
        public byte PresetNo
        {
            // Every accessor in the class carries NoInlining, so the JIT keeps each get and set as
            // a separate call rather than folding it into the caller.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        [ByteData(2)]
        public byte Channel
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        [ByteData(3)]
        public byte Unused1
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        [ByteData(4)]
        public byte Unused2
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        /// <summary>
        /// Order is the only property here that also carries PresetData, with the key "orders"; its
        /// ByteData number still follows the 1 to 10 sequence.
        /// </summary>
        [ByteData(5)]
        [PresetData("orders")]
        public ushort Order
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        [ByteData(6)]
        public ushort FilterTypeS
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        [ByteData(7)]
        public ushort WinType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        [ByteData(8)]
        public ushort BandStopAS
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        /// <summary>
        /// LowFreq and HighFreq are uint, so each ranges from 0 to 4,294,967,295 and neither can be
        /// negative.
        /// </summary>
        [ByteData(9)]
        public uint LowFreq
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        [ByteData(10)]
        public uint HighFreq
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        /// <summary>
        /// Virtual, so a subclass can override it. Every property is a value type, so the shallow
        /// MemberwiseClone gives a copy whose later edits never reach the original.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual object Clone()
        {
            return MemberwiseClone();
        }
    }
}
