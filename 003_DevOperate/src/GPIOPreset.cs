/*
 * Extends GPIOBase with a preset number and six reserved fields, and overrides Clone with a
 * shallow copy. The fields are tagged ByteData 6 through 12 in declaration order. The declared
 * types add up to 20 bytes: two bytes, one ushort and four uints.
 */
using System;
using System.Runtime.CompilerServices;
using AppHelper.Attributes;

namespace DevOperate
{
    public class GPIOPreset : GPIOBase, ICloneable
	{
		[ByteData(6)]
		public byte PresetNo
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set;
		}

		[ByteData(7)]
		public byte Reserved
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set;
		}

		[ByteData(8)]
		public ushort Reserved1
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set; 
		}

		[ByteData(9)]
		public uint Reserved2
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set; 
		}

		[ByteData(10)]
		public uint Reserved3
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set; 
		}

		[ByteData(11)]
		public uint Reserved4
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set; 
		}

		[ByteData(12)]
		public uint Reserved5
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set; 
		}

        /// <summary>
        /// MemberwiseClone also copies the fields inherited from GPIOBase. Every value declared
        /// here is a value type, so none of them is shared with the original.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override object Clone()
        {
            return MemberwiseClone();
        }

    }
}
