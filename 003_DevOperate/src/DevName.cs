/*
 * Defines bindable data records for device properties such as names, online state, type, volume,
 * group code, seat role, version, hotspot name and manual pairing. Most container classes share
 * one shape: a Dev_Type byte and three reserved bytes at ByteData ordinals 1 to 4, then an array
 * of per-device entries at ordinal 5, each entry starting with a ushort Code. In every class the
 * ByteData ordinals start at 1 and rise by one in declaration order. Setters go through Prism's
 * SetProperty, which stores the value and raises PropertyChanged only when it differs from the
 * current one, so bound views refresh on real edits.
 */
using System;
using System.Collections.Generic;
using AppHelper.Attributes;
using Prism.Mvvm;

namespace DevOperate
{
    /// <summary>
    /// 设备名
    /// </summary>
    public class DevName : BindableBase
    {
        /// <summary>
        /// Backing field for the leading type byte, which holds 0 to 255; the same layout repeats
        /// in DevStatus, DevType, DevVol, MicRole, MicVersion and ManualPair.
        /// </summary>
        private byte _dev_type;

        /// <summary>
        /// > 类型
        /// </summary>
        [ByteData(1)]
        public byte Dev_Type
        {
            get => _dev_type;
            // SetProperty compares old and new with the default equality comparer. Assigning 3
            // when the field already holds 3 raises no PropertyChanged, while assigning 4 stores
            // it and notifies.
            set => SetProperty(ref _dev_type, value);
        }

        /// <summary>
        /// The three reserved bytes sit between the type byte and the entry array, keeping the
        /// array at ordinal 5. None of this file's code reads them.
        /// </summary>
        private byte _reserved;

        /// <summary>
        /// > 预留
        /// </summary>
        [ByteData(2)]
        public byte Reserved
        {
            get => _reserved;
            set => SetProperty(ref _reserved, value);
        }

        private byte _reserved2;

        /// <summary>
        /// > 预留
        /// </summary>
        [ByteData(3)]
        public byte Reserved2
        {
            get => _reserved2;
            set => SetProperty(ref _reserved2, value);
        }

        private byte _reserved3;

        /// <summary>
        /// > 预留
        /// </summary>
        [ByteData(4)]
        public byte Reserved3
        {
            get => _reserved3;
            set => SetProperty(ref _reserved3, value);
        }

        /// <summary>
        /// Starts as null until a caller assigns an array. Unlike the other containers, this array
        /// carries ComputeLength(true) instead of a fixed Length value.
        /// </summary>
        private dev_name_detail[] _dev;

        /// <summary>
        /// 预留
        /// </summary>
        [ByteData(5)][ComputeLength(true)]
        public dev_name_detail[] Dev
        {
            get => _dev;
            // Arrays compare by reference, so changing an element in place and assigning the same
            // instance back raises no PropertyChanged. Only a new array instance notifies
            // bindings.
            set => SetProperty(ref _dev, value);
        }
    }

    /// <summary>
    /// Entry type for DevName.Dev. Each array element type in this file is marked Serializable,
    /// while none of the container classes are.
    /// </summary>
    [Serializable]
    public class dev_name_detail
    {
        /// <summary>
        /// Unlike the other entry types, this class does not derive from BindableBase, so its
        /// setters store values without raising change notifications.
        /// </summary>
        private ushort _code;

        /// <summary>
        /// > 标识设备属性类型的32bit编码
        /// </summary>
        [ByteData(1)]
        public ushort Code
        {
            get => _code;
            set => _code = value;
        }

        /// <summary>
        /// Holds the name as raw bytes with no text encoding applied here. It stays null until set,
        /// and a list with no items is a distinct, empty name.
        /// </summary>
        private List<byte> _dev_name;

        /// <summary>
        /// > 设备名称
        /// </summary>
        [ByteData(2)]
        public List<byte> DevName
        {
            get => _dev_name;
            set => _dev_name = value;
        }
    }

    /// <summary>
    ///  设备状态
    /// </summary>
    public class DevStatus : BindableBase
    {
        private byte _dev_type;

        /// <summary>
        /// > 设备类型
        /// </summary>
        [ByteData(1)]
        public byte Dev_Type
        {
            get => _dev_type;
            set => SetProperty(ref _dev_type, value);
        }

        private byte _reserved;

        /// <summary>
        /// > 预留
        /// </summary>
        [ByteData(2)]
        public byte Reserved
        {
            get => _reserved;
            set => SetProperty(ref _reserved, value);
        }

        private byte _reserved2;

        /// <summary>
        /// > 预留
        /// </summary>
        [ByteData(3)]
        public byte Reserved2
        {
            get => _reserved2;
            set => SetProperty(ref _reserved2, value);
        }

        private byte _reserved3;

        /// <summary>
        /// > 预留
        /// </summary>
        [ByteData(4)]
        public byte Reserved3
        {
            get => _reserved3;
            set => SetProperty(ref _reserved3, value);
        }

        /// <summary>
        /// Its element type tracks per-device online state. The array is tagged Length(4), the same
        /// value used by DevType and MicRole.
        /// </summary>
        private dev_status[] _dev;

        /// <summary>
        /// 预留
        /// </summary>
        [ByteData(5)][Length(4)]
        public dev_status[] Dev
        {
            get => _dev;
            set => SetProperty(ref _dev, value);
        }
    }

    [Serializable]
    public class dev_status : BindableBase
    {
        /// <summary>
        /// The same ushort Code leads every entry type, so a Code value here matches entries in the
        /// other arrays.
        /// </summary>
        private ushort _code;

        /// <summary>
        /// > 标识设备属性类型的32bit编码,即属性 
        /// </summary>
        [ByteData(1)]
        public ushort Code
        {
            get => _code;
            set => SetProperty(ref _code, value);
        }

        /// <summary>
        /// Any value from 1 to 255 counts as online; only 0 means offline.
        /// </summary>
        private byte _online;

        /// <summary>
        /// 是否在线:非0表示在线，0表示不在线
        /// </summary>
        [ByteData(2)]
        public byte Online
        {
            get => _online;
            set => SetProperty(ref _online, value);
        }

        private byte _reserved;

        /// <summary>
        /// 预留
        /// </summary>
        [ByteData(3)]
        public byte Reserved
        {
            get => _reserved;
            set => SetProperty(ref _reserved, value);
        }
    }

    /// <summary>
    /// 设备类型
    /// </summary>
    public partial class DevType : BindableBase
    {
        private byte _dev_type;

        /// <summary>
        /// > 类型
        /// </summary>
        [ByteData(1)]
        public byte Dev_Type
        {
            get => _dev_type;
            set => SetProperty(ref _dev_type, value);
        }

        private byte _reserved;

        /// <summary>
        /// > 预留
        /// </summary>
        [ByteData(2)]
        public byte Reserved
        {
            get => _reserved;
            set => SetProperty(ref _reserved, value);
        }

        private byte _reserved2;

        /// <summary>
        /// > 预留
        /// </summary>
        [ByteData(3)]
        public byte Reserved2
        {
            get => _reserved2;
            set => SetProperty(ref _reserved2, value);
        }

        private byte _reserved3;

        /// <summary>
        /// > 预留
        /// </summary>
        [ByteData(4)]
        public byte Reserved3
        {
            get => _reserved3;
            set => SetProperty(ref _reserved3, value);
        }

        /// <summary>
        /// Each element pairs a device Code with its DetailType. This array is tagged Length(4),
        /// like DevStatus and MicRole.
        /// </summary>
        private dev[] _dev;

        /// <summary>
        /// 预留
        /// </summary>
        [ByteData(5)][Length(4)]
        public dev[] Dev
        {
            get => _dev;
            set => SetProperty(ref _dev, value);
        }
    }

    [Serializable]
    public class dev : BindableBase
    {
        private ushort _code;

        /// <summary>
        /// 设备唯一编码:该设备(类型)属性,所对应一个对象的32bit编码
        /// </summary>
        [ByteData(1)]
        public ushort Code
        {
            get => _code;
            set => SetProperty(ref _code, value);
        }

        /// <summary>
        /// A ushort that holds 0 to 65535. Its comment gives the documented range as 0 to 1, with 0
        /// as the highest level, but nothing in this file enforces that.
        /// </summary>
        private ushort _detail_type;

        /// <summary>
        /// > 设备类型：对应类型属性中的职level，由高到低[取值0~1]，级别位0为等级最高
        /// </summary>
        [ByteData(2)]
        public ushort DetailType
        {
            get => _detail_type;
            set => SetProperty(ref _detail_type, value);
        }
    }

    /// <summary>
    /// 音量
    /// </summary>
    public class DevVol : BindableBase
    {
        private byte _dev_type;

        /// <summary>
        /// > 类型
        /// </summary>
        [ByteData(1)]
        public byte Dev_Type
        {
            get => _dev_type;
            set => SetProperty(ref _dev_type, value);
        }

        private byte _reserved;

        /// <summary>
        /// > 预留
        /// </summary>
        [ByteData(2)]
        public byte Reserved
        {
            get => _reserved;
            set => SetProperty(ref _reserved, value);
        }

        private byte _reserved2;

        /// <summary>
        /// > 预留
        /// </summary>
        [ByteData(3)]
        public byte Reserved2
        {
            get => _reserved2;
            set => SetProperty(ref _reserved2, value);
        }

        private byte _reserved3;

        /// <summary>
        /// > 预留
        /// </summary>
        [ByteData(4)]
        public byte Reserved3
        {
            get => _reserved3;
            set => SetProperty(ref _reserved3, value);
        }

        /// <summary>
        /// Volume entries use Length(8), the same value as MicVersion, while the status, type and
        /// role arrays use 4.
        /// </summary>
        private Dev_Vol[] _dev;

        /// <summary>
        /// 预留
        /// </summary>
        [ByteData(5)][Length(8)]
        public Dev_Vol[] Dev
        {
            get => _dev;
            set => SetProperty(ref _dev, value);
        }
    }

    [Serializable]
    public class Dev_Vol : BindableBase
    {
        private ushort _code;

        /// <summary>
        /// > 标识设备属性类型 
        /// 的32bit编码,即属性
        /// </summary>
        [ByteData(1)]
        public ushort Code
        {
            get => _code;
            set => SetProperty(ref _code, value);
        }

        /// <summary>
        /// Mute is a single byte; this file gives no meaning to particular values.
        /// </summary>
        private byte _mute;

        /// <summary>
        /// > 静音
        /// </summary>
        [ByteData(2)]
        public byte Mute
        {
            get => _mute;
            set => SetProperty(ref _mute, value);
        }

        private byte _reserved;

        /// <summary>
        /// 预留
        /// </summary>
        [ByteData(3)]
        public byte Reserved
        {
            get => _reserved;
            set => SetProperty(ref _reserved, value);
        }

        /// <summary>
        /// The only floating-point field in the file. SetProperty compares floats by value, so
        /// storing the same number again raises no notification, and because NaN equals NaN under
        /// Equals, repeated NaN writes stay silent too.
        /// </summary>
        private float _volume;

        /// <summary>
        /// 音量 
        /// </summary>
        [ByteData(4)]
        public float Volume
        {
            get => _volume;
            set => SetProperty(ref _volume, value);
        }
    }

    /// <summary>
    /// Unlike the others, this class has no type byte or entry array: just two one-byte codes and a
    /// byte array, numbered ByteData 1 to 3.
    /// </summary>
    public class GroupCode : BindableBase
    {
        private byte _code1;

        /// <summary>
        /// > 1字节编号
        /// </summary>
        [ByteData(1)]
        public byte Code1
        {
            get => _code1;
            set => SetProperty(ref _code1, value);
        }

        private byte _code2;

        /// <summary>
        /// > 1字节编号
        /// </summary>
        [ByteData(2)]
        public byte Code2
        {
            get => _code2;
            set => SetProperty(ref _code2, value);
        }

        /// <summary>
        /// Null until assigned. Its size is not fixed anywhere in this class, and no Length
        /// attribute is applied.
        /// </summary>
        private byte[] _unused;

        /// <summary>
        /// > 预留
        /// </summary>
        [ByteData(3)]
        public byte[] Unused
        {
            get => _unused;
            set => SetProperty(ref _unused, value);
        }
    }

    /// <summary>
    /// 座次
    /// </summary>
    public class MicRole : BindableBase
    {
        private byte _dev_type;

        /// <summary>
        /// > 类型
        /// </summary>
        [ByteData(1)]
        public byte Dev_Type
        {
            get => _dev_type;
            set => SetProperty(ref _dev_type, value);
        }

        private byte _reserved;

        /// <summary>
        /// > 预留
        /// </summary>
        [ByteData(2)]
        public byte Reserved
        {
            get => _reserved;
            set => SetProperty(ref _reserved, value);
        }

        private byte _reserved2;

        /// <summary>
        /// > 预留
        /// </summary>
        [ByteData(3)]
        public byte Reserved2
        {
            get => _reserved2;
            set => SetProperty(ref _reserved2, value);
        }

        private byte _reserved3;

        /// <summary>
        /// > 预留
        /// </summary>
        [ByteData(4)]
        public byte Reserved3
        {
            get => _reserved3;
            set => SetProperty(ref _reserved3, value);
        }

        /// <summary>
        /// Role entries with a fixed Length(4), the same tag as DevStatus and DevType.
        /// </summary>
        private MicRoleType[] _dev;

        /// <summary>
        /// 预留
        /// </summary>
        [ByteData(5)][Length(4)]
        public MicRoleType[] Dev
        {
            get => _dev;
            set => SetProperty(ref _dev, value);
        }
    }

    /// <summary>
    /// 座次
    /// </summary>
    [Serializable]
    public class MicRoleType : BindableBase
    {
        private ushort _code;

        /// <summary>
        /// 设备唯一编码:该设备(类型)属性,所对应一个对象的32bit编码
        /// </summary>
        [ByteData(1)]
        public ushort Code
        {
            get => _code;
            set => SetProperty(ref _code, value);
        }

        /// <summary>
        /// This ushort sits at ordinal 2 of each role entry and holds 0 to 65535. The file assigns
        /// no specific values to it.
        /// </summary>
        private ushort _type;

        /// <summary>
        /// 预留
        /// </summary>
        [ByteData(2)]
        public ushort Type
        {
            get => _type;
            set => SetProperty(ref _type, value);
        }
    }

    /// <summary>
    /// 版本号
    /// </summary>
    public class MicVersion : BindableBase
    {
        /// <summary>
        /// MicVersion has a different header: the type byte is followed by one reserved byte array
        /// at ordinal 2, so the entry array moves to ordinal 3 instead of 5.
        /// </summary>
        private byte _dev_type;

        /// <summary>
        /// > 类型
        /// </summary>
        [ByteData(1)]
        public byte Dev_Type
        {
            get => _dev_type;
            set => SetProperty(ref _dev_type, value);
        }

        /// <summary>
        /// Replaces the three separate reserved bytes used elsewhere. It is null until set, and it
        /// notifies only when a different array instance is assigned.
        /// </summary>
        private byte[] _reserved;

        /// <summary>
        /// > 预留
        /// </summary>
        [ByteData(2)]
        public byte[] Reserved
        {
            get => _reserved;
            set => SetProperty(ref _reserved, value);
        }

        /// <summary>
        /// Tagged Length(8), the same value as the volume entries. Each element holds a Code plus
        /// two version byte arrays.
        /// </summary>
        private Mic_Ver[] _dev;

        /// <summary>
        /// 预留
        /// </summary>
        [ByteData(3)][Length(8)]
        public Mic_Ver[] Dev
        {
            get => _dev;
            set => SetProperty(ref _dev, value);
        }
    }

    /// <summary>
    /// 版本号
    /// </summary>
    [Serializable]
    public class Mic_Ver : BindableBase
    {
        private ushort _code;

        /// <summary>
        /// > 标识设备属性类型的32bit编码，即属性
        /// </summary>
        [ByteData(1)]
        public ushort Code
        {
            get => _code;
            set => SetProperty(ref _code, value);
        }

        /// <summary>
        /// The firmware and hardware versions are raw byte arrays with no fixed size declared here.
        /// They compare by reference in SetProperty, as the other arrays do.
        /// </summary>
        private byte[] _fw_ver;

        /// <summary>
        /// 固件版本
        /// </summary>
        [ByteData(2)]
        public byte[] FwVer
        {
            get => _fw_ver;
            set => SetProperty(ref _fw_ver, value);
        }

        private byte[] _hw_ver;

        /// <summary>
        /// 硬件版本
        /// </summary>
        [ByteData(3)]
        public byte[] HwVer
        {
            get => _hw_ver;
            set => SetProperty(ref _hw_ver, value);
        }
    }

    /// <summary>
    /// 无线WIFI热点名称
    /// </summary>
    public class WirelessHostName : BindableBase
    {
        /// <summary>
        /// The only member of its class, at ByteData ordinal 1. The existing comment caps it at 32
        /// bytes, but the setter accepts a list of any length or null.
        /// </summary>
        private List<byte> _name;

        /// <summary>
        /// > 热点名称，最多为 32 字节(个英文字符)
        /// </summary>
        [ByteData(1)]
        public List<byte> Name
        {
            get => _name;
            // Assigning a different List instance notifies bindings, but Add or Remove on the
            // current list raises no PropertyChanged from this class.
            set => SetProperty(ref _name, value);
        }
    }

    /// <summary>
    /// 手工配对信息
    /// </summary>
    public class ManualPair : BindableBase
    {
        /// <summary>
        /// Pairing request: a type byte, an action code and trailing unused bytes, with no
        /// per-device array.
        /// </summary>
        private byte _dev_type;

        /// <summary>
        /// > 类型
        /// </summary>
        [ByteData(1)]
        public byte Dev_Type
        {
            get => _dev_type;
            set => SetProperty(ref _dev_type, value);
        }

        /// <summary>
        /// The setter accepts any byte value, not just the listed action codes 0, 1 and 2.
        /// </summary>
        private byte _act;

        /// <summary>
        /// > 配对活动  
        /// 0 立即退出匹配,保存当前阵退出
        /// 1 与同一阵的设备进行有线↔︎无线配对
        /// 2 与同一阵的设备进行无线↔︎无线配对
        /// </summary>
        [ByteData(2)]
        public byte Act
        {
            get => _act;
            set => SetProperty(ref _act, value);
        }

        /// <summary>
        /// Trailing bytes at ordinal 3. They are null until assigned, and nothing here sets their
        /// length.
        /// </summary>
        private byte[] _unused;

        /// <summary>
        /// > UNUSED
        /// </summary>
        [ByteData(3)]
        public byte[] Unused
        {
            get => _unused;
            set => SetProperty(ref _unused, value);
        }
    }
}
