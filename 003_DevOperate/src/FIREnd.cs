/*
 * Holds a preset number, a channel number, two spare bytes and a 32-bit checksum. Each is exposed
 * through a plain property tagged with a ByteData attribute numbered 1 to 5 in declaration order.
 * Setters store values unchanged, and Clone returns a copy that shares no state because every
 * field is a value type.
 */
using AppHelper.Attributes;
using Newtonsoft.Json;
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;

namespace DevOperate
{
    public class FIREnd: ICloneable
    {
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private byte presetNo;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private byte channel;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private byte unused1;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private byte unused2;

		/// <summary>
		/// Unlike the other four fields, this is a uint, so it holds four bytes. The class never
		/// computes it, so whatever a caller assigns is what the getter returns.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private uint checkSum;

		/// <summary>
		/// 预设号
		/// </summary>
		[ByteData(1)]
		public byte PresetNo
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return presetNo;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				presetNo = value;
			}
		}

		/// <summary>
		/// 通道号
		/// </summary>
		[ByteData(2)]
		public byte Channel
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return channel;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				channel = value;
			}
		}

		/// <summary>
		/// 备用字段
		/// </summary>
		[ByteData(3)]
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
		[ByteData(4)]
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

		/// <summary>
		/// 校验码
		/// </summary>
		[ByteData(5)]
		public uint CheckSum
		{
			// The getter only returns the stored field, so a new instance reports 0 until a caller
			// sets a value.
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return checkSum;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				checkSum = value;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public object Clone()
		{
			// Callers must cast the returned object back to FIREnd.
			return MemberwiseClone();
		}
	}
}
