/*
 * Holds a local and remote port pair and the bytes to broadcast when scanning for network modules.
 */
using DevOperate;

namespace Calvonia.Commom.Communication.NetworkModule
{
    public class BroadcastPortCofig
    {
        public BroadcastPortCofig(int location, int remote)
        {
            this.LoactionPort = location;
            this.RemotePort = remote;
            // Always builds the NETM1126 scan command with MemCtr.W, whatever ModulType later
            // holds.
            this.BroadcastData = NetDevCommand.ScanCommand(NetDev.NetModuleType.NETM1126, MemCtr.W);
        }

        public int LoactionPort { get; set; }

        public int RemotePort { get; set; }

        public byte[] BroadcastData { get; set; }

        public NetDev.NetModuleType ModulType { get; set; }
    }
}
