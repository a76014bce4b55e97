/*
 * Base class for the GPIO setting records. It holds a pin number and four byte-sized settings
 * tagged ByteData 1 to 5, plus a Name string that carries no ByteData tag. Subclasses add their
 * own fields, with numbering continuing from 6, and override the virtual Clone. Every accessor
 * stores or returns its field directly, without validation.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using AppHelper.Attributes;

namespace DevOperate
{
	public partial class GPIOBase : ICloneable
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private uint _gpioNo;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private byte _gpioDir;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private byte _triggerSwitch;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private byte _actType;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private byte _triggerType;

		/// <summary>
		/// Name is the only reference-type field, and it stays null until it is set.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _name;

		[ByteData(1)]
		public uint GpioNo
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _gpioNo; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _gpioNo = value; }
		}

		[ByteData(2)]
		public byte GpioDir
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _gpioDir; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _gpioDir = value; }
		}

		[ByteData(3)]
		public byte TriggerSwitch
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _triggerSwitch; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _triggerSwitch = value; }
		}

		[ByteData(4)]
		public byte ActType
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _actType; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _actType = value; }
		}

		[ByteData(5)]
		public byte TriggerType
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _triggerType; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _triggerType = value; }
		}

		public string Name
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _name; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _name = value; }
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public GPIOBase()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public GPIOBase(ushort valDir, ushort valActType)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual object Clone()
		{
			// MemberwiseClone copies the object at its runtime type, so a subclass instance cloned
			// here keeps its own fields too. The clone shares the same Name string reference.
			return MemberwiseClone();
		}
	}
}
