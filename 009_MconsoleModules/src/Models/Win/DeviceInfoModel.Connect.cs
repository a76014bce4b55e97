namespace Mconsole.Modules.Models.Win
{
    /// <summary>
    /// What the add-device dialog connects with: the link, the port, the serial number and the device data.
    /// </summary>
    public partial class DeviceInfoModel
    {
        public bool IsConnected { get; set; }

        /// <summary>
        /// The link type's name (an Enum_ConnectType name).
        /// </summary>
        public string TrafficWay { get; set; }

        public uint Port { get; set; }

        public string SerialNumber { get; set; }

        /// <summary>
        /// The device's data once it is connected.
        /// </summary>
        public object DeviceObject { get; set; }
    }
}
