/*
 * Adds an upper and a lower gain limit to GainModel, each tagged with a ByteData order and a
 * PresetData key. The setters store any float, including NaN, without comparing the two limits.
 */
using System;
using System.Runtime.CompilerServices;
using AppHelper;
using AppHelper.Attributes;

namespace DevOperate
{
	public class Gain_Limit : GainModel, ICloneable
	{
		private float _maxgainlimit;

		private float _mingainlimit;

		[PresetData("upper_limit")]
		[ByteData(1)]
		public float MaxGainLimit
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _maxgainlimit; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _maxgainlimit = value; }
		}

		[ByteData(2)]
		[PresetData("lower_limit")]
		public float MinGainLimit
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _mingainlimit; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _mingainlimit = value; }
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public object Clone()
		{
			// The shallow copy also takes every field inherited from GainModel.
			return MemberwiseClone();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Gain_Limit()
		{
		}
	}
}
