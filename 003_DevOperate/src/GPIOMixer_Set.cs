/*
 * Extends GPIOBase with input and output channel numbers, a mixer type and reserved values,
 * numbered from ByteData 6 onward after the base's 1 to 5. Like the other GPIO records, it keeps
 * each value in a private field behind plain accessors and copies itself with MemberwiseClone. The
 * constructor assigns nothing, so on a new instance every numeric property reads zero and Name
 * reads null until set.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using AppHelper.Attributes;

namespace DevOperate
{
	public class GPIOMixer_Set : GPIOBase, ICloneable
	{
		/// <summary>
		/// InChNo and OutChNo are bytes, so channel numbers above 255 cannot be stored; an
		/// unchecked cast of 300 to byte would store 44.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private byte _inChNo;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private byte _outChNo;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private byte _mixerType;

		/// <summary>
		/// The byte Reserved and the four uint reserved fields are held and copied but never read
		/// in this class.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private byte _reserved;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private uint _reserved1;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private uint _reserved2;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private uint _reserved3;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private uint _reserved4;

		[ByteData(6)]
		public byte InChNo
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _inChNo; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _inChNo = value; }
		}

		[ByteData(7)]
		public byte OutChNo
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _outChNo; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _outChNo = value; }
		}

		[ByteData(8)]
		public byte MixerType
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _mixerType; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _mixerType = value; }
		}

		[ByteData(9)]
		public byte Reserved
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _reserved; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _reserved = value; }
		}

		[ByteData(9)]
		public uint Reserved1
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _reserved1; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _reserved1 = value; }
		}

		[ByteData(10)]
		public uint Reserved2
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _reserved2; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _reserved2 = value; }
		}

		[ByteData(11)]
		public uint Reserved3
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _reserved3; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _reserved3 = value; }
		}

		[ByteData(12)]
		public uint Reserved4
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _reserved4; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _reserved4 = value; }
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override object Clone()
		{
			// Overrides the GPIOBase virtual, so cloning through a base reference returns a
			// GPIOMixer_Set that carries both its own fields and the inherited ones.
			return MemberwiseClone();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public GPIOMixer_Set()
		{
		}
	}
}
