/*
 * Describes a network module found by a search: its kind, work mode, addressing, serial rate, and
 * hardware and port configs, plus the local endpoint that received its reply.
 */
namespace DevOperate
{
    /// <summary>
    /// 搜索到的网络模块
    /// </summary>
    public partial class NetDev
    {
        public enum NetModuleType
        {
            CH9121,
            NETM1126
        }

        /// <summary>
        /// TcpClient, TCPServer, UDP and UDPServer take the values 0 to 3 in declaration order.
        /// </summary>
        public enum NetWorkType
        {
            TcpClient,
            TCPServer,
            UDP,
            UDPServer
        }

        public enum IPType
        {
            dhcp,
            手动,
            AUTO,
            Static
        }

        /// <summary>
        /// 收到应答的本机地址和端口
        /// </summary>
        public string LoactionIP { get; set; }
        public int LoactionPort { get; set; }
        public int RemotePort { get; set; }

        public NetModuleType netModuleType { get; set; }
        public NetWorkType workType { get; set; }
        public IPType ipType { get; set; }

        public string IP { get; set; }
        public string MAC { get; set; }
        public string Gateway { get; set; }
        public string SubnetMask { get; set; }
        public int BaudRate { get; set; }
        public uint PortNo { get; set; }

        public Devicehw_Config hwConfig { get; set; }
        public DevicePort_Config portConfig { get; set; }
        public DevicePort_Config portConfig2 { get; set; }
    }
}
