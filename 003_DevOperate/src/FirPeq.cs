/*
 * Holds one set of filter-band settings as plain properties over private fields, tagged ByteData 1
 * to 7 in declaration order. Every getter and setter reads or writes its field with no checks, so
 * any uint, float or byte value is accepted as is. Clone uses MemberwiseClone, and because every
 * field here is a value type, the copy is fully independent of the source.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using AppHelper.Attributes;

namespace DevOperate
{
	public class FirPeq : ICloneable
	{
		/// <summary>
		/// Backing fields are hidden from the debugger so only the public properties show when an
		/// instance is inspected.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private uint _fc;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private float _gain;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private float _q;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private byte _type;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private byte _bypass;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private byte _unused1;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private byte _unused2;

		[ByteData(1)]
		public uint Fc
		{
			// NoInlining keeps each accessor as a real method call that the JIT will not inline;
			// the same applies to every accessor in these files.
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _fc; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _fc = value; }
		}

		[ByteData(2)]
		public float Gain
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _gain; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _gain = value; }
		}

		[ByteData(3)]
		public float Q
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _q; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _q = value; }
		}

		[ByteData(4)]
		public byte Type
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _type; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _type = value; }
		}

		[ByteData(5)]
		public byte Bypass
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _bypass; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _bypass = value; }
		}

		[ByteData(6)]
		public byte Unused1
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _unused1; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _unused1 = value; }
		}

		[ByteData(7)]
		public byte Unused2
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _unused2; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _unused2 = value; }
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public object Clone()
		{
			// Copies all seven fields, so later changes to the copy leave the source unchanged.
			return MemberwiseClone();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void CompareAndLinkObj(FirPeq oldObj, FirPeq linkObj, string param)
		{
		}

		/// <summary>
		/// Leaves every field at its default, so Fc, Gain, Q and the four bytes all read as zero
		/// until they are set.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public FirPeq()
		{
		}
	}
}
