/*
 * Declares byte-layout models for device network settings, a remove-and-reset request, and meeting
 * EQ data; each property carries a ByteData index that numbers its place within its class.
 * MeetingEQ holds an array of Dev_EQ, and each Dev_EQ nests a list of EQ bands and two HLPF
 * filters, so the data forms a tree three levels deep. Several classes derive from Prism's
 * BindableBase, but every setter assigns its field directly, so changing a property raises no
 * PropertyChanged event.
 */
using Prism.Mvvm;
using System;
using AppHelper.Attributes;
using DevOperate.数据结构模型;

namespace DevOperate.数据结构模型.Meeting
{
    /// <summary>
    /// Network settings for one device: a type byte, three reserved bytes, a two-byte code, a DHCP
    /// switch, one more reserved byte, then four address byte arrays at indices 8 to 11.
    /// </summary>
    public class DevNetSet
    {
        private byte Dev_type;
        /// <summary>
        /// 设备类型
        /// </summary>
        [ByteData(1)]
        public byte Dev_Type
        {
            get{return Dev_type;}
            set{Dev_type=value;}
        }

        private byte reserved;
        [ByteData(2)]
        public byte Reserved
        {
            get{return reserved;}
            set{reserved=value;}
        }

        private byte reserved2;
        [ByteData(3)]
        public byte Reserved2
        {
            get{return reserved2;}
            set{reserved2=value;}
        }

        private byte reserved3;
        [ByteData(4)]
        public byte Reserved3
        {
            get{return reserved3;}
            set{reserved3=value;}
        }

        /// <summary>
        /// Code is a ushort, so it is two bytes wide, unlike the single-byte fields before it.
        /// </summary>
        private ushort code;
        [ByteData(5)]
        public ushort Code
        {
            get{return code;}
            set{code=value;}
        }

        /// <summary>
        /// The DHCP switch is a plain byte; nothing here limits it to 0 or 1.
        /// </summary>
        private byte aes_mdl_dhcp;
        /// <summary>
        /// DHCP开关
        /// </summary>
        [ByteData(6)]
        public byte Aes_mdl_dhcp
        {
            get{return aes_mdl_dhcp;}
            set{aes_mdl_dhcp=value;}
        }

        private byte reserved4;
        [ByteData(7)]
        public byte Reserved4
        {
            get{return reserved4;}
            set{reserved4=value;}
        }

        /// <summary>
        /// Nothing in this class fixes the length of the address arrays; each starts as null and
        /// holds whatever array is assigned.
        /// </summary>
        private byte[] aes_mdl_ip;
        /// <summary>
        /// 本地IP地址
        /// </summary>
        [ByteData(8)]
        public byte[] Aes_mdl_ip
        {
            get{return aes_mdl_ip;}
            set{aes_mdl_ip=value;}
        }

        /// <summary>
        /// The mask and the DNS array have no doc comments, but they follow the same pattern as the
        /// IP and gateway arrays.
        /// </summary>
        private byte[] aes_mdl_mask;
        [ByteData(9)]
        public byte[] Aes_mdl_mask
        {
            get{return aes_mdl_mask;}
            set{aes_mdl_mask=value;}
        }

        private byte[] aes_mdl_gw;
        /// <summary>
        /// 默认网关地址
        /// </summary>
        [ByteData(10)]
        public byte[] Aes_mdl_gw
        {
            get{return aes_mdl_gw;}
            set{aes_mdl_gw=value;}
        }

        private byte[] aes_mdl_dns;
        [ByteData(11)]
        public byte[] Aes_mdl_dns
        {
            get{return aes_mdl_dns;}
            set{aes_mdl_dns=value;}
        }

    }
    /// <summary>
    /// 网关掉线复位
    /// </summary>
    public class DevRemoveAndReset:BindableBase
    {
        private byte _dev_type;
        /// <summary>
        /// 设备类别
        /// </summary>
        [ByteData(1)]
        public byte Dev_Type
        {
            get { return _dev_type; }
            set { _dev_type = value; }
        }
        private byte _reserved;
        [ByteData(2)]
        public byte Reserved
        {
            get { return _reserved; }
            set { _reserved = value; }
        }
        private ushort _code;
        [ByteData(3)]
        public ushort Code
        {
            get { return _code; }
            set { _code = value; }
        }
    }
    public class MeetingEQ : BindableBase
    {
        private byte _dev_type;
        /// <summary>
        /// 设备类型
        /// </summary>
        [ByteData(1)]
        public byte Dev_Type
        {
            get { return _dev_type; }
            set { _dev_type = value; }
        }
        /// <summary>
        /// Reserved is a byte array with no Length attribute, while the Dev_EQ array next to it
        /// declares Length(56).
        /// </summary>
        private byte[] _reserved;
        [ByteData(2)]
        public byte[] Reserved
        {
            get { return _reserved; }
            set { _reserved = value; }
        }
        /// <summary>
        /// The property shares its name with the Dev_EQ class; it starts as null until an array is
        /// assigned.
        /// </summary>
        private Dev_EQ[] _dev_eq;
        [ByteData(3)] [Length(56)]
        public Dev_EQ[] Dev_EQ
        {
            get { return _dev_eq; }
            set { _dev_eq = value; }
        }
    }
    [Serializable]
    public class Dev_EQ : BindableBase
    {
        private ushort _code;
        /// <summary>
        /// 设备对应的编号1
        /// </summary>
        [ByteData(1)]
        public ushort Code
        {
            get { return _code; }
            set { _code = value; }
        }
        private EQ[] _eqlist;
        /// <summary>
        /// EQ列表
        /// </summary>
        [ByteData(2)] [ComputeLength(false)]
        public EQ[] EQList
        {
            get { return _eqlist; }
            set { _eqlist = value; }
        }
        private HLPF _hpf;
        [ByteData(3)]
        public HLPF HPF
        {
            get { return _hpf; }
            set { _hpf = value; }
        }
        private HLPF _lpf;
        [ByteData(4)]
        public HLPF LPF
        {
            get { return _lpf; }
            set { _lpf = value; }
        }

    }
    [Serializable]
    public class EQ:BindableBase
    {
        private float _fc;
        [ByteData(1)]
        public float Fc
        {
            get { return _fc; }
            set { _fc = value; }
        }
        private float _gain;
        [ByteData(2)]
        public float Gain
        {
            get { return _gain; }
            set { _gain = value; }
        }
        private float _q;
        [ByteData(3)]
        public float Q
        {
            get { return _q; }
            set { _q = value; }
        }
        /// <summary>
        /// Unlike the other backing fields, _type is public, so callers can change it directly
        /// without going through the Type property.
        /// </summary>
        public byte _type;
        /// <summary>
        /// 默认类型 0
        /// </summary>
        [ByteData(4)]
        public byte Type
        {
            get { return _type; }
            set { _type = value; }
        }
        /// <summary>
        /// A new band starts with Bypass at the byte default of 0, which its doc calls
        /// pass-through.
        /// </summary>
        private byte _bypass;
        /// <summary>
        /// 默认 0 ：通过
        /// </summary>
        [ByteData(5)]
        public byte Bypass
        {
            get { return _bypass; }
            set { _bypass = value; }
        }
    }
    [Serializable]
    public class HLPF:BindableBase
    {
        private float _fc;
        /// <summary>
        /// 单位 HZ
        /// </summary>
        [ByteData(1)]
        public float  Fc
        {
            get { return _fc; }
            set { _fc = value; }
        }
        /// <summary>
        /// _type is public here as well, so it can be written without going through the property.
        /// </summary>
        public byte _type;
        /// <summary>
        ///芯片默认是6babbers
        /// </summary>
        [ByteData(2)]
        public byte Type
        {
            get { return _type; }
            set { _type = value; }
        }
        private byte _bypass;
        [ByteData(3)]
        public byte Bypass
        {
            get { return _bypass; }
            set { _bypass = value; }
        }
    }
}
