/*
 * Holds gain, mute and phase settings for four input and four output channels. Each channel is a
 * group of a float gain, a byte mute value, a byte phase value and a ushort named unused. Every
 * value sits in a private field that a public property reads and writes directly. There is no
 * range check or conversion, so any value is stored exactly as given. Clone returns a copy made
 * with MemberwiseClone, and because every field is a value type the copy shares no state with the
 * original. The backing fields are hidden from debugger windows, so only the properties appear
 * there.
 */
using AppHelper.Attributes;
using Newtonsoft.Json;
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;

namespace DevOperate
{
    /// <summary>
    /// Implementing ICloneable means Clone returns object, so callers must cast the result back to
    /// AllChanGain before using the channel properties.
    /// </summary>
    public class AllChanGain: ICloneable
    {
		/// <summary>
		/// This is the first of 32 fields. The gain, mute, phase, unused pattern repeats for inputs
		/// 0 to 3 and then outputs 0 to 3, so a new channel needs all four fields plus four
		/// matching properties.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private float gainIn0;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private byte muteIn0;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private byte phaseIn0;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private ushort unusedIn0;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private float gainIn1;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private byte muteIn1;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private byte phaseIn1;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private ushort unusedIn1;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private float gainIn2;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private byte muteIn2;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private byte phaseIn2;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private ushort unusedIn2;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private float gainIn3;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private byte muteIn3;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private byte phaseIn3;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private ushort unusedIn3;

		/// <summary>
		/// The output channel fields start here and mirror the input layout, using the same four
		/// field types in the same order.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private float gainOut0;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private byte muteOut0;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private byte phaseOut0;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private ushort unusedOut0;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private float gainOut1;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private byte muteOut1;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private byte phaseOut1;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private ushort unusedOut1;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private float gainOut2;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private byte muteOut2;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private byte phaseOut2;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private ushort unusedOut2;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private float gainOut3;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private byte muteOut3;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private byte phaseOut3;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private ushort unusedOut3;

		/// <summary>
		/// 通道 0 输入增益
		/// </summary>
		public float Gain_In0
		{
			// Every accessor in these classes is marked NoInlining, so the JIT keeps each get and
			// set as a real method call instead of folding the field access into the caller.
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return gainIn0;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				// Assignment is unchecked, so negative, NaN or infinite floats are stored as given
				// and returned unchanged by the getter.
				gainIn0 = value;
			}
		}

		/// <summary>
		/// 0通道_输入静音
		/// </summary>
		public byte Mute_In0
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return muteIn0;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				// The setter accepts any byte and does not touch the matching phase or gain
				// fields, so setting a mute value leaves the rest of the channel as it was.
				muteIn0 = value;
			}
		}

		/// <summary>
		/// 0通道_输入反相
		/// </summary>
		public byte Phase_In0
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return phaseIn0;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				phaseIn0 = value;
			}
		}

		/// <summary>
		/// 0通道_未使用
		/// </summary>
		public ushort Unused_In0
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return unusedIn0;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				// This setter writes only unusedIn0, so values stored here survive Clone but
				// affect no other property.
				unusedIn0 = value;
			}
		}

		/// <summary>
		/// 通道1 输入增益
		/// </summary>
		public float Gain_In1
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return gainIn1;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				gainIn1 = value;
			}
		}

		/// <summary>
		/// 1通道_输入静音
		/// </summary>
		public byte Mute_In1
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return muteIn1;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				muteIn1 = value;
			}
		}

		/// <summary>
		/// 1通道_输入反相
		/// </summary>
		public byte Phase_In1
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return phaseIn1;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				phaseIn1 = value;
			}
		}

		/// <summary>
		/// 1通道_未使用
		/// </summary>
		public ushort Unused_In1
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return unusedIn1;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				unusedIn1 = value;
			}
		}

		/// <summary>
		/// 通道2 输入增益
		/// </summary>
		public float Gain_In2
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return gainIn2;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				gainIn2 = value;
			}
		}

		/// <summary>
		/// 2通道_输入静音
		/// </summary>
		public byte Mute_In2
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return muteIn2;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				muteIn2 = value;
			}
		}

		/// <summary>
		/// 2通道_输入反相
		/// </summary>
		public byte Phase_In2
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return phaseIn2;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				phaseIn2 = value;
			}
		}

		/// <summary>
		/// 2通道_未使用
		/// </summary>
		public ushort Unused_In2
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return unusedIn2;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				unusedIn2 = value;
			}
		}

		/// <summary>
		/// 通道3 输入增益
		/// </summary>
		public float Gain_In3
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return gainIn3;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				gainIn3 = value;
			}
		}

		/// <summary>
		/// 3通道_输入静音
		/// </summary>
		public byte Mute_In3
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return muteIn3;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				muteIn3 = value;
			}
		}

		/// <summary>
		/// 3通道_输入反相
		/// </summary>
		public byte Phase_In3
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return phaseIn3;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				phaseIn3 = value;
			}
		}

		/// <summary>
		/// 3通道_未使用
		/// </summary>
		public ushort Unused_In3
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return unusedIn3;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				unusedIn3 = value;
			}
		}

		/// <summary>
		/// 通道0 输出增益
		/// </summary>
		public float Gain_Out0
		{
			// Output gains are stored separately from input gains, and nothing here combines,
			// scales or clamps one against the other.
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return gainOut0;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				gainOut0 = value;
			}
		}

		/// <summary>
		/// 0通道_输出静音
		/// </summary>
		public byte Mute_Out0
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return muteOut0;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				muteOut0 = value;
			}
		}

		/// <summary>
		/// 0通道_输出反相
		/// </summary>
		public byte Phase_Out0
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return phaseOut0;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				phaseOut0 = value;
			}
		}

		/// <summary>
		/// 0通道_未使用
		/// </summary>
		public ushort Unused_Out0
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return unusedOut0;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				unusedOut0 = value;
			}
		}

		/// <summary>
		/// 通道1 输出增益
		/// </summary>
		public float Gain_Out1
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return gainOut1;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				gainOut1 = value;
			}
		}

		/// <summary>
		/// 1通道_输出静音
		/// </summary>
		public byte Mute_Out1
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return muteOut1;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				muteOut1 = value;
			}
		}

		/// <summary>
		/// 1通道_输出反相
		/// </summary>
		public byte Phase_Out1
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return phaseOut1;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				phaseOut1 = value;
			}
		}

		/// <summary>
		/// 1通道_未使用
		/// </summary>
		public ushort Unused_Out1
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return unusedOut1;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				unusedOut1 = value;
			}
		}

		/// <summary>
		/// 通道2 输出增益
		/// </summary>
		public float Gain_Out2
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return gainOut2;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				gainOut2 = value;
			}
		}

		/// <summary>
		/// 2通道_输出静音
		/// </summary>
		public byte Mute_Out2
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return muteOut2;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				muteOut2 = value;
			}
		}

		/// <summary>
		/// 2通道_输出反相
		/// </summary>
		public byte Phase_Out2
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return phaseOut2;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				phaseOut2 = value;
			}
		}

		/// <summary>
		/// 2通道_未使用
		/// </summary>
		public ushort Unused_Out2
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return unusedOut2;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				unusedOut2 = value;
			}
		}

		/// <summary>
		/// 通道3 输出增益
		/// </summary>
		public float Gain_Out3
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return gainOut3;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				gainOut3 = value;
			}
		}

		/// <summary>
		/// 3通道_输出静音
		/// </summary>
		public byte Mute_Out3
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return muteOut3;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				muteOut3 = value;
			}
		}

		/// <summary>
		/// 3通道_输出反相
		/// </summary>
		public byte Phase_Out3
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return phaseOut3;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				phaseOut3 = value;
			}
		}

		/// <summary>
		/// 3通道_未使用
		/// </summary>
		public ushort Unused_Out3
		{
			// This is the last of the 32 properties. Each one maps to exactly one field, so
			// reading a property right after setting it returns the same value.
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return unusedOut3;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				unusedOut3 = value;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public object Clone()
		{
			// MemberwiseClone copies all 32 value-type fields. Changing a gain, mute, phase or
			// unused value on the clone therefore leaves the source object unchanged.
			return MemberwiseClone();
		}
	}
}
