using DevOperate;
using PeltaNix;
using PeltaNix.Model;
using System.Collections.Concurrent;
using TeltaRex.BLL;
using TeltaRex.Model;

namespace TeltaRex
{
    /// <summary>
    /// What the tool shares: its devices, its settings, the link to the devices and the dispatcher
    /// of what comes back.
    /// </summary>
    public static class Global
    {
        public static SysInfo Info { get; } = new SysInfo();

        public static SysParam SysParam { get; } = new SysParam();

        public static ConnManage DevConn { get; } = new ConnManage();

        public static DataProcessing ReceiveBLL { get; } = new DataProcessing();
    }

    /// <summary>
    /// The devices found, by connection key, and the one the screens work on.
    /// </summary>
    public class SysInfo
    {
        public ConcurrentDictionary<string, DeviceInfo> DeviceList { get; } = new ConcurrentDictionary<string, DeviceInfo>();

        public DeviceInfo CurrentDevice { get; set; }

        public SysBaseInfo SysBaseInfo { get; } = new SysBaseInfo();

        /// <summary>
        /// The device on this connection key, or null.
        /// </summary>
        public DeviceInfo GetDeviceInfoForGuid(string key)
        {
            DeviceInfo device;
            return key != null && DeviceList.TryGetValue(key, out device) ? device : null;
        }
    }

    /// <summary>
    /// The network module found for each connection key.
    /// </summary>
    public class SysBaseInfo
    {
        public ConcurrentDictionary<string, NetDev> DevNetList { get; } = new ConcurrentDictionary<string, NetDev>();

        public void DevNetListAdd(string key, NetDev dev)
        {
            DevNetList[key] = dev;
        }

        public void DevNetListReMove(string key)
        {
            NetDev dev;
            DevNetList.TryRemove(key, out dev);
        }
    }

    /// <summary>
    /// Connection settings: link kind, serial port and baud rate, device IP and port (AutoIP
    /// searches the network instead), the NIC address last chosen for UDP, and which program hosts
    /// the tool (2: opened from the console).
    /// </summary>
    public class SysParam
    {
        public int ExeType { get; set; }

        public ConnType connType { get; set; } = ConnType.Tcp;

        public string SerialPortName { get; set; } = "COM1";

        public int SerialPorteBaudRate { get; set; } = 115200;

        public string IP { get; set; } = "192.168.1.200";

        public uint PortNo { get; set; } = 8234;

        public bool AutoIP { get; set; } = true;

        public string UDPLastIP { get; set; }
    }
}
