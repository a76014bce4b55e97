/*
 * Models wireless mic electricity as an array of DevInfo entries, each pairing a ushort code with
 * a ushort battery level; members in both classes carry ByteData indexes.
 */
using AppHelper.Attributes;
using Prism.Mvvm;
using System;

namespace DevOperate.数据结构模型.Meeting
{
    public class WirelessMicElectricity : BindableBase
    {
        private DevInfo[] _dev;
        /// <summary>
        /// Dev is tagged Length(4) beside its ByteData index, and the array stays null until it is
        /// assigned.
        /// </summary>
        [Length(4)]
        [ByteData(1)]
        public DevInfo[] Dev { get => _dev; set => _dev = value; }
    }

    [Serializable]
    public class DevInfo : BindableBase
    {
        private ushort _code;
        [ByteData(1)]
        public ushort Code { get => _code; set => _code = value; }

        private ushort _btery_lvl;
        [ByteData(2)]
        public ushort Btery_lvl { get => _btery_lvl; set => _btery_lvl = value; }
    }
}
