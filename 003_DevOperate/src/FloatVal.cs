/*
 * Wraps a single byte field behind the val property, tagged ByteData(1), and offers a shallow-copy
 * Clone.
 */
using System.Diagnostics;
using System.Runtime.CompilerServices;
using AppHelper.Attributes;

namespace DevOperate
{
	public class FloatVal
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private byte _val;

		[ByteData(1)]
		public byte val
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _val; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _val = value; }
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public object Clone()
		{
			// Clone is public, but the class does not list ICloneable, so callers reach it only
			// through the FloatVal type.
			return MemberwiseClone();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public FloatVal()
		{
		}
	}
}
