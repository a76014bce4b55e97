/*
 * Holds settings for one filter: a 32-bit cutoff frequency, a type byte, a bypass byte and two
 * spare bytes. Each is behind a property tagged with ByteData numbered 1 to 5 in declaration
 * order. Setters store values without validation, so any frequency or type code is accepted. Clone
 * returns an independent copy because every field is a value type.
 */
using AppHelper.Attributes;
using Newtonsoft.Json;
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;

namespace DevOperate
{
    public class FirHlpf: ICloneable
    {
		/// <summary>
		/// The cutoff is an unsigned integer, so it cannot hold fractional or negative frequencies;
		/// for example, 1000 is stored exactly as 1000.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private uint fc;

		/// <summary>
		/// Type and bypass are raw bytes, and this class attaches no meaning to particular values.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private byte type;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private byte bypass;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private byte unused1;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private byte unused2;

		/// <summary>
		/// 截止频率
		/// </summary>
		[ByteData(1)]
		public uint Fc
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return fc;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				fc = value;
			}
		}

		/// <summary>
		/// 滤波器类型
		/// </summary>
		[ByteData(2)]
		public byte Type
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return type;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				type = value;
			}
		}

		/// <summary>
		/// 滤波器状态
		/// </summary>
		[ByteData(3)]
		public byte Bypass
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return bypass;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				bypass = value;
			}
		}

		/// <summary>
		/// 备用字段
		/// </summary>
		[ByteData(4)]
		public byte Unused1
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return unused1;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				unused1 = value;
			}
		}

		/// <summary>
		/// 备用字段
		/// </summary>
		[ByteData(5)]
		public byte Unused2
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return unused2;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				unused2 = value;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public object Clone()
		{
			// Callers must cast the returned object back to FirHlpf, and changes to the copy do
			// not reach the original.
			return MemberwiseClone();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void CompareAndLinkObj(FirHlpf oldObj, FirHlpf linkObj, string param)
		{
		}
	}
}
