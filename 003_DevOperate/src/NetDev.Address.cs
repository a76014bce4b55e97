namespace DevOperate
{
    /// <summary>
    /// The address, mask and gateway under the short names the device settings dialog uses.
    /// </summary>
    public partial class NetDev
    {
        public string ip { get => IP; set => IP = value; }
        public string mask { get => SubnetMask; set => SubnetMask = value; }
        public string gw { get => Gateway; set => Gateway = value; }
    }
}
