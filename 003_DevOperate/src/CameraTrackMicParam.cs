/*
 * Describes a record made of a device type byte, a reserved byte array and a list of Dev entries.
 * Every property carries a ByteData attribute whose MSB2LSB number rises with declaration order,
 * starting again at 1 in each class. No constructor sets the arrays, so Reserved, DevList,
 * Custom_CMD and MAC stay null until something assigns them.
 */
using AppHelper.Attributes;
using System.Diagnostics;

namespace DevOperate
{
    public class CameraTrackMicParam
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private byte _Dev_Type;

        /// <summary>
        /// Unlike DevList, this array has no length attribute, so its size is whatever array the
        /// setter receives.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private byte[] _Reserved;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Dev[] _DevList;

        [ByteData(MSB2LSB: 1)]
        public byte Dev_Type
        {
            get { return _Dev_Type; }
            set { _Dev_Type = value; }
        }

        [ByteData(MSB2LSB: 2)]
        public byte[] Reserved
        {
            get { return _Reserved; }
            set { _Reserved = value; }
        }

        /// <summary>
        /// DevList is the only property in this file tagged with Length(36) and
        /// ComputeLength(true).
        /// </summary>
        [ByteData(MSB2LSB: 3)]
        [Length(36)]
        [ComputeLength(true)]
        public Dev[] DevList
        {
            get { return _DevList; }
            set { _DevList = value; }
        }
    }

    /// <summary>
    /// One DevList entry; its ByteData numbers run 1 to 11, with the eight single bytes first, then
    /// Custom_CMD, then MAC, and finally the ushort Code.
    /// </summary>
    public class Dev
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private byte _OnOff;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private byte _MicNo;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private byte _Priority;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private byte _SerialType;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private byte _CameraAddr;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private byte _Protocal;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private byte _PresetNo;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private byte _Reserved;

        /// <summary>
        /// Custom_CMD and MAC are byte arrays with no length attribute, so their sizes come from
        /// whatever arrays are assigned.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private byte[] _Custom_CMD;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private byte[] _MAC;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ushort _Code;

        [ByteData(MSB2LSB: 1)]
        public byte OnOff
        {
            get { return _OnOff; }
            set { _OnOff = value; }
        }

        [ByteData(MSB2LSB: 2)]
        public byte MicNo
        {
            get { return _MicNo; }
            set { _MicNo = value; }
        }

        [ByteData(MSB2LSB: 3)]
        public byte Priority
        {
            get { return _Priority; }
            set { _Priority = value; }
        }

        [ByteData(MSB2LSB: 4)]
        public byte SerialType
        {
            get { return _SerialType; }
            set { _SerialType = value; }
        }

        [ByteData(MSB2LSB: 5)]
        public byte CameraAddr
        {
            get { return _CameraAddr; }
            set { _CameraAddr = value; }
        }

        [ByteData(MSB2LSB: 6)]
        public byte Protocal
        {
            get { return _Protocal; }
            set { _Protocal = value; }
        }

        [ByteData(MSB2LSB: 7)]
        public byte PresetNo
        {
            get { return _PresetNo; }
            set { _PresetNo = value; }
        }

        [ByteData(MSB2LSB: 8)]
        public byte Reserved
        {
            get { return _Reserved; }
            set { _Reserved = value; }
        }

        [ByteData(MSB2LSB: 9)]
        public byte[] Custom_CMD
        {
            get { return _Custom_CMD; }
            set { _Custom_CMD = value; }
        }

        [ByteData(MSB2LSB: 10)]
        public byte[] MAC
        {
            get { return _MAC; }
            set { _MAC = value; }
        }

        /// <summary>
        /// Code is the only multi-byte scalar in Dev and comes last in the numbering.
        /// </summary>
        [ByteData(MSB2LSB: 11)]
        public ushort Code
        {
            get { return _Code; }
            set { _Code = value; }
        }
    }
}
