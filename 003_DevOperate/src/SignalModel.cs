/*
 * Holds data models for device settings and status that the UI binds to. Most of them derive from
 * Prism's BindableBase, and each setter stores its value without raising PropertyChanged.
 * Properties marked with AppHelper ByteData attributes carry a numbered order. Some arrays also
 * carry a Length value, which ties each property to a fixed position in a byte layout.
 * ChannelLinkParameterReaderAndWrite is the only class with copy logic. DeviceStatus is the only
 * one that signals a change, and it does so through a plain Action event.
 */
using Prism.Mvvm;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DevOperate
{
    /// <summary>
    /// 通道链接配置参数读写
    /// </summary>
    [Serializable]
    public class ChannelLinkParameterReaderAndWrite : BindableBase, ICloneable
    {
        /// <summary>
        /// 方案号
        /// </summary>
        [AppHelper.Attributes.ByteData(1)]
        public byte PresetNO
        {
            get { return preSetNO; }
            set { preSetNO = value; }
        }

        /// <summary>
        /// 分组号
        /// </summary>
        [AppHelper.Attributes.ByteData(2)]
        public byte GroupNo
        {
            get { return groupNo; }
            set { groupNo = value; }
        }
        /// <summary>
        /// 通道类型
        /// </summary>
        [AppHelper.Attributes.ByteData(3)]
        public byte ChannelType
        {
            get { return channelType; }
            set { channelType = value; }
        }
        /// <summary>
        /// 开关
        /// </summary>
        [AppHelper.Attributes.ByteData(4)]
        public byte OnOff
        {
            get { return _onoff; }
            set { _onoff = value; }
        }
        /// <summary>
        /// 配置列表
        /// </summary>
        [AppHelper.Attributes.ByteData(5)]
        public byte[] Grouplist
        {
            get { return _grouplist; }
            set { _grouplist = value; }
        }

        /// <summary>
        /// 配置列表
        /// </summary>
        [AppHelper.Attributes.ByteData(6)]
        public byte[] Paramlist
        {
            get { return paramlist; }
            set { paramlist = value; }
        }

        /// <summary>
        /// 预留
        /// </summary>
        [AppHelper.Attributes.ByteData(7)]
        public byte Unused4
        {
            get { return unused4; }
            set { unused4 = value; }
        }
        /// <summary>
        /// 预留
        /// </summary>
        [AppHelper.Attributes.ByteData(8)]
        public byte Unused5
        {
            get { return unused5; }
            set { unused5 = value; }
        }

        /// <summary>
        /// The handler takes no arguments, so a subscriber must read the properties itself when it
        /// is called.
        /// </summary>
        public event Action ResetEvent;

        private void Reset()
        {
            // The handler is copied to a local first, so a subscriber that unsubscribes between
            // the null check and the call cannot cause a null invocation.
            var actionoc = ResetEvent;
            if (actionoc != null)
                actionoc();
        }




        /// <summary>
        /// Builds a new instance, copying the scalar fields and Grouplist. Paramlist is not copied:
        /// it becomes a new array of zeros with the same length as the source. For example, with
        /// the default 20-byte paramlist the clone gets 20 zero bytes, whatever the source held.
        /// The result is typed object, so callers must cast it.
        /// </summary>
        public object Clone()
        {
            ChannelLinkParameterReaderAndWrite configInfo = new ChannelLinkParameterReaderAndWrite();
            configInfo.PresetNO = PresetNO;
            configInfo.GroupNo = GroupNo;
            configInfo.ChannelType = ChannelType;
            configInfo.unused4 = unused4;
            configInfo.unused5 = unused5;
            List<byte> paramList = new List<byte>();
            List<byte> onOffList = new List<byte>();
            List<byte> emptyList = new List<byte>();
            // Only the length of paramlist is used for the clone; paramList collects the values
            // but is never assigned to configInfo. LINQ's ToList throws ArgumentNullException if
            // paramlist was set to null.
            paramlist.ToList().ForEach(e =>
            {
                paramList.Add(e);
                emptyList.Add(0);
            });
            // Copies each group byte into a fresh list, so the clone's Grouplist array is
            // independent of this instance's array; with the default field that is 256 entries.
            _grouplist.ToList().ForEach(e =>
            {
                onOffList.Add(e);
            });

            // Assigning through the properties replaces the clone's own default 256- and 20-byte
            // arrays with the arrays built above.
            configInfo.Grouplist = onOffList.ToArray();
            configInfo.Paramlist = emptyList.ToArray();
            configInfo.OnOff = OnOff;
            return configInfo;
        }

        byte preSetNO;

        byte groupNo;

        byte channelType;

        byte _onoff;

        /// <summary>
        /// Starts at 20 bytes. The Paramlist setter accepts an array of any length, or null,
        /// without checking.
        /// </summary>
        byte[] paramlist = new byte[20];

        byte unused4;

        byte unused5;

        /// <summary>
        /// Starts at 256 bytes. Like paramlist, it can be replaced through Grouplist with an array
        /// of any size.
        /// </summary>
        byte[] _grouplist = new byte[256];
    }

    /// <summary>
    /// Dante信号类
    /// </summary>
    public class DanteSignalModel
    {
        /// <summary>
        /// 信号类型
        /// </summary>
        public Enum_InputSignalType SignalType { get; set; }
        /// <summary>
        ///信号数量
        /// </summary>
        public int Count { get; set; }
    }

    /// <summary>
    /// Tracks whether a device is online. Subscribers learn of changes through OnlineChangedEvent,
    /// not through PropertyChanged.
    /// </summary>
    public class DeviceStatus : BindableBase
    {
        bool _online;

        public bool Online
        {
            get { return _online; }
            set
            {
                // The event fires on every assignment, even when the new value equals the old one,
                // so subscribers may be called repeatedly with no real change.
                _online = value;
                OnlineChanged();
            }
        }

        public event Action OnlineChangedEvent;

        /// <summary>
        /// Uses the same copy-then-check pattern as ResetEvent before invoking the handler.
        /// </summary>
        private void OnlineChanged()
        {
            var actionoc = OnlineChangedEvent;
            if (actionoc != null)
                actionoc();
        }
    }

    /// <summary>
    /// Holds limit, compensation and state readings as plain fields. Its setters raise no
    /// notifications, so bound views see a new value only when the object itself is replaced or
    /// refreshed elsewhere.
    /// </summary>
    public class LimitVU : BindableBase
    {
        private float _limit;
        private float _Comp;
        private ushort _state;
        public float Limit
        {
            get { return _limit; }
            set
            {
                _limit = value;
            }
        }

        public float Comp
        {
            get { return _Comp; }
            set { _Comp = value; }
        }

        public void LimitChange()
        {
           
        }


        public ushort State
        {
            get { return _state; }
            set
            {
                _state = value;
            }
        }

    }
    /// <summary>
    /// A plain data holder with auto-properties and no byte-order attributes, so it takes no part
    /// in the numbered byte layout. Several flags and values, such as isenable and defvalue, are
    /// kept as strings rather than typed values.
    /// </summary>
    public class MeetingParameters
    {
        public int proid { get; set; }
        public int id { get; set; }
        public string module { get; set; }
        public string titlelang { get; set; }
        public string tipslang { get; set; }
        public int parentid { get; set; }
        public string isenable { get; set; }
        public int enableProgressBar { get; set; }
        public string progressBarText { get; set; }
        public int index { get; set; }
        public string remark { get; set; }
        public string defvalue { get; set; }

    }

    /// <summary>
    /// Groups a device type byte, a reserved array and a set of DeviceDetail entries in ByteData
    /// order 1 to 3.
    /// </summary>
    public class AESModuleInfo : BindableBase
    {
        private byte _dev_type;
        /// <summary>
        /// No default size is given, so reserved stays null until a caller assigns it.
        /// </summary>
        private byte[] _reserved;

        [AppHelper.Attributes.ByteData(1)]
        public byte dev_type
        {
            get { return _dev_type; }
            set
            {
                _dev_type = value;
            }
        }

        [AppHelper.Attributes.ByteData(2)]
        public byte[] reserved
        {
            get { return _reserved; }
            set
            {
                _reserved = value;
            }
        }

        private DeviceDetail[] _dev;
        /// <summary>
        /// The attribute sets a Length of 24 for this array, but the setter stores whatever array
        /// it is given, with no size check.
        /// </summary>
        [AppHelper.Attributes.Length(24), AppHelper.Attributes.ByteData(3)]
        public DeviceDetail[] Dev
        {
            get { return _dev; }
            set
            {
                _dev = value;
            }
        }

    }
    /// <summary>
    /// Describes one module's network settings and firmware bytes. Each array field starts null and
    /// keeps whatever length is assigned.
    /// </summary>
    [Serializable]
    public class DeviceDetail : BindableBase
    {

        /// <summary>
        /// The address fields are raw byte arrays rather than IPAddress or string values, so any
        /// formatting is left to the code that uses them.
        /// </summary>
        private byte[] _aes_mdl_ip;
        [AppHelper.Attributes.ByteData(1)]
        public byte[] aes_mdl_ip
        {
            get { return _aes_mdl_ip; }
            set
            {
                _aes_mdl_ip = value;
            }
        }

        private byte[] _aes_mdl_mask;
        [AppHelper.Attributes.ByteData(2)]
        public byte[] aes_mdl_mask
        {
            get { return _aes_mdl_mask; }
            set
            {
                _aes_mdl_mask = value;
            }
        }


        private byte[] _aes_mdl_gw;
        [AppHelper.Attributes.ByteData(3)]
        public byte[] aes_mdl_gw
        {
            get { return _aes_mdl_gw; }
            set
            {
                _aes_mdl_gw = value;
            }
        }

        private byte[] _aes_mdl_mac;
        [AppHelper.Attributes.ByteData(4)]
        public byte[] aes_mdl_mac
        {
            get { return _aes_mdl_mac; }
            set
            {
                _aes_mdl_mac = value;
            }
        }

        private byte _web_dhcp;
        [AppHelper.Attributes.ByteData(5)]
        public byte web_dhcp
        {
            get { return _web_dhcp; }
            set
            {
                _web_dhcp = value;
            }
        }

        private byte _reserved;
        [AppHelper.Attributes.ByteData(6)]
        public byte reserved
        {
            get { return _reserved; }
            set
            {
                _reserved = value;
            }
        }


        private byte[] _aes_mdl_fw_ver;
        [AppHelper.Attributes.ByteData(7)]
        public byte[] aes_mdl_fw_ver
        {
            get { return _aes_mdl_fw_ver; }
            set
            {
                _aes_mdl_fw_ver = value;
            }
        }
    }
    /// <summary>
    /// Pairs a device type and three reserved bytes with an array of devcode entries, in ByteData
    /// order 1 to 5.
    /// </summary>
    public class DevID : BindableBase
    {
        private byte _dev_type;

        [AppHelper.Attributes.ByteData(1)]
        public byte Dev_Type
        {
            get { return _dev_type; }
            set
            {
                _dev_type = value;
            }
        }

        private byte _reserved;
        [AppHelper.Attributes.ByteData(2)]
        public byte reserved
        {
            get { return _reserved; }
            set
            {
                _reserved = value;
            }
        }

        private byte _reserved2;
        [AppHelper.Attributes.ByteData(3)]
        public byte reserved2
        {
            get { return _reserved2; }
            set
            {
                _reserved2 = value;
            }
        }

        private byte _reserved3;
        [AppHelper.Attributes.ByteData(4)]
        public byte reserved3
        {
            get { return _reserved3; }
            set
            {
                _reserved3 = value;
            }
        }


        private devcode[] _dev;
        /// <summary>
        /// Carries a Length of 8. As with AESModuleInfo.Dev, the setter itself does not enforce
        /// that length.
        /// </summary>
        [AppHelper.Attributes.Length(8), AppHelper.Attributes.ByteData(5)]
        public devcode[] Dev
        {
            get { return _dev; }
            set
            {
                _dev = value;
            }
        }
    }
    [Serializable]
    public partial class devcode : BindableBase
    {
        /// <summary>The code of the central controller (the host itself, 主机).</summary>
        public const ushort Center_Ctrl = 0;

        private byte[] _mac;

        [AppHelper.Attributes.ByteData(1)]
        public byte[] Mac
        {
            get { return _mac; }
            set
            {
                _mac = value;
            }
        }


        /// <summary>
        /// The Center_Ctrl constant above gives the value 0 meaning as a code; the setter does not
        /// limit the range.
        /// </summary>
        private ushort _code;
        [AppHelper.Attributes.ByteData(2)]
        public ushort Code
        {
            get { return _code; }
            set
            {
                _code = value;
            }
        }
    }

    /// <summary>
    /// Bundles an action byte, a device type and a ushort code in ByteData order 1 to 3. Its code
    /// field uses the same ushort type as devcode.Code.
    /// </summary>
    public class DevIdentify : BindableBase
    {
        private byte _action;

        [AppHelper.Attributes.ByteData(1)]
        public byte action
        {
            get { return _action; }
            set
            {
                _action = value;
            }
        }

        private byte _dev_type;
        [AppHelper.Attributes.ByteData(2)]
        public byte dev_type
        {
            get { return _dev_type; }
            set
            {
                _dev_type = value;
            }
        }

        private ushort _code;
        [AppHelper.Attributes.ByteData(3)]
        public ushort code
        {
            get { return _code; }
            set
            {
                _code = value;
            }
        }
    }
}
