/*
 * Extends GPIOBase with five uint fields and overrides Clone with a shallow copy, adding no other
 * behaviour. All five fields carry the same ByteData number, 6, and together they take 20 bytes.
 */
using System;
using System.Runtime.CompilerServices;
using AppHelper.Attributes;
using AppHelper;

namespace DevOperate
{
    public class GPIOSys_Mute : GPIOBase, ICloneable
    {
        [ByteData(6)]
        public uint Reserved
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        [ByteData(6)]
        public uint Reserved1
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set; 
        }

        [ByteData(6)]
        public uint Reserved2
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set; 
        }

        [ByteData(6)]
        public uint Reserved3
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set; 
        }

        [ByteData(6)]
        public uint Reserved4
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set; 
        }
        /// <summary>
        /// All five properties are uint values, so MemberwiseClone yields a copy whose edits never
        /// reach the original. Fields inherited from GPIOBase are copied the same shallow way.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override object Clone()
        {
            return MemberwiseClone();
        }
    }
}
