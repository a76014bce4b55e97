/*
 * Wraps a single unsigned error-type code in a property that stores and returns it unchanged, and
 * Clone produces an independent copy of that one value.
 */
using Newtonsoft.Json;
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;

namespace DevOperate
{
    public class FIRError: ICloneable
    {
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private uint errType;

		public uint ErrType
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return errType;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				errType = value;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public object Clone()
		{
			return MemberwiseClone();
		}
	}
}
