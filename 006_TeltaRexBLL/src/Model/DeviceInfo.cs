using DevOperate;
using PeltaNix.Model;

namespace TeltaRex.Model
{
    /// <summary>
    /// A device of the tool: its connection key, number and name in the tree, frame header, link
    /// and AMP settings.
    /// </summary>
    public class DeviceInfo
    {
        public string Key { get; set; }

        public int No { get; set; }

        public string DevName { get; set; }

        public BaseMode BaseMode { get; set; }

        public DevConnInfo DevConnInfo { get; set; } = new DevConnInfo();

        public AMPConfigModel AMP { get; set; } = new AMPConfigModel();

        public string GetDevName()
        {
            return DevName;
        }
    }

    /// <summary>
    /// How a device is reached.
    /// </summary>
    public class DevConnInfo
    {
        public ConnType connType { get; set; }

        public string IP { get; set; }

        public uint PortNo { get; set; }
    }
}
