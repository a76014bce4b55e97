/*
 * Extends GPIOBase with a channel type and a channel number, tagged ByteData 6 and 7 so they
 * follow the base's 1 to 5. It also adds a ushort and four uint reserved values. Clone overrides
 * the base's virtual method, so a copy requested through a GPIOBase reference dispatches here.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using AppHelper.Attributes;

namespace DevOperate
{
	public class GPIOCh_Mute : GPIOBase, ICloneable
	{
		/// <summary>
		/// ChType and ChNo are single bytes, so each can hold only values from 0 to 255.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private byte _chType;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private byte _chNo;

		/// <summary>
		/// These reserved fields are stored and copied like the others, but nothing in this class
		/// reads them.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private ushort _reserved;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private uint _reserved1;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private uint _reserved2;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private uint _reserved3;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private uint _reserved4;

		[ByteData(6)]
		public byte ChType
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _chType; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _chType = value; }
		}

		[ByteData(7)]
		public byte ChNo
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _chNo; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _chNo = value; }
		}

		[ByteData(8)]
		public ushort Reserved
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _reserved; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _reserved = value; }
		}

		[ByteData(8)]
		public uint Reserved1
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _reserved1; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _reserved1 = value; }
		}

		[ByteData(8)]
		public uint Reserved2
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _reserved2; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _reserved2 = value; }
		}

		[ByteData(8)]
		public uint Reserved3
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _reserved3; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _reserved3 = value; }
		}

		[ByteData(8)]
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
			// The copy includes the inherited GPIOBase fields as well as the seven declared here.
			// Name is the only field the copy shares by reference.
			return MemberwiseClone();
		}

		/// <summary>
		/// Runs the parameterless GPIOBase constructor first, so all numeric fields start at zero
		/// and Name starts at null.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public GPIOCh_Mute()
		{
		}
	}
}
