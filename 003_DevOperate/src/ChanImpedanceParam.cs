/*
 * Holds one channel's impedance item: a display name and UI type, plus a selection flag, two
 * unused slots and four float limits that carry ByteData numbers 1 to 7. ItemName, UType and dBu
 * have no ByteData attribute, so they are left out of that numbering. Although the class derives
 * from BindableBase, every setter only stores its value and raises no PropertyChanged. Clone
 * builds a new instance property by property.
 */
using System.Diagnostics;
using AppHelper.Attributes;
using Prism.Mvvm;
using System;

namespace DevOperate
{
    public class ChanImpedanceParam : BindableBase, ICloneable
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _ItemName;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Enum_MaxUIType _UType;

        /// <summary>
        /// Unlike most backing fields here, this one and the float fields below it stay visible in
        /// the debugger.
        /// </summary>
        private byte _isSelect;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private byte _Unused1;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ushort _Unused2;

        private float _ImpedanceLimit;

        private float _VoltageUpper;

        private float _currentUpper;

        private float _dBu;

        private float _powerUpper;

        public string ItemName
        {
            get { return _ItemName; }
            set { _ItemName = value; }
        }

        public Enum_MaxUIType UType
        {
            get { return _UType; }
            set { _UType = value; }
        }

        [ByteData(MSB2LSB: 1)]
        public byte IsSelect
        {
            get { return _isSelect; }
            set { _isSelect = value; }
        }

        [ByteData(MSB2LSB: 2)]
        public byte Unused1
        {
            get { return _Unused1; }
            set { _Unused1 = value; }
        }

        [ByteData(MSB2LSB: 3)]
        public ushort Unused2
        {
            get { return _Unused2; }
            set { _Unused2 = value; }
        }

        [ByteData(MSB2LSB: 4)]
        public float ImpedanceLimit
        {
            get { return _ImpedanceLimit; }
            set
            {
                _ImpedanceLimit = value;
            }
        }

        [ByteData(MSB2LSB: 5)]
        public float VoltageUpper
        {
            get { return _VoltageUpper; }
            set { _VoltageUpper = value; }
        }

        /// <summary>
        /// dBu is declared between numbered properties but carries no ByteData attribute, so the
        /// numbering goes straight from VoltageUpper (5) to CurrentUpper (6).
        /// </summary>
        public float dBu
        {
            get { return _dBu; }
            set { _dBu = value; }
        }

        [ByteData(MSB2LSB: 6)]
        public float CurrentUpper
        {
            get { return _currentUpper; }
            set { _currentUpper = value; }
        }

        [ByteData(MSB2LSB: 7)]
        public float PowerUpper
        {
            get { return _powerUpper; }
            set { _powerUpper = value; }
        }

        public object Clone()
        {
            // All ten properties are copied, and each is a value type or a string, so the copy
            // shares nothing mutable with the source.
            return new ChanImpedanceParam()
            {
                ItemName = ItemName,
                UType = UType,
                IsSelect = IsSelect,
                Unused1 = Unused1,
                Unused2 = Unused2,
                ImpedanceLimit = ImpedanceLimit,
                VoltageUpper = VoltageUpper,
                dBu = dBu,
                CurrentUpper = CurrentUpper,
                PowerUpper = PowerUpper,
            };
        }
    }
}
