using DevOperate;
using Calvonia.Commom.Communication.ToolsConn;
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;

namespace Calvonia.Commom.Communication.NetworkModule
{
    public class IPUpdateOpr : IDisposable
    {
        private NetDev _netDev;
        private bool _sendResult;
        private int _ch9121;

        private System.Threading.ManualResetEvent manual;
        public IPUpdateOpr(NetDev netDev)
        {
        }

        public void Dispose()
        {
        }

        public async Task UpdateIPInfo(NetDev netDev)
        {

           

        }

        private byte[] ScanNetData()
        {
            // Same scan command that BroadcastPortCofig builds, then passed through ChageCMD with
            // 85 and 170.
            byte[] numArray = NetDevCommand.ScanCommand(NetDev.NetModuleType.NETM1126, MemCtr.W);
            NetDevCommand.ChageCMD((char)85, (char)170, numArray);
            return numArray;
        }

        private byte[] ScanNetData(string mac)
        {
            // Twenty-byte fixed template; bytes 8 to 13 are overwritten below with the target MAC.
            byte[] numArray = new byte[20]
            {
        (byte) 0,
        (byte) 1,
        (byte) 58,
        (byte) 136,
        (byte) 1,
        (byte) 173,
        (byte) 149,
        (byte) 28,
        (byte) 246,
        (byte) 255,
        (byte) 85,
        (byte) 51,
        (byte) 51,
        (byte) 238,
        (byte) byte.MaxValue,
        (byte) 102,
        (byte) 102,
        (byte) 102,
        (byte) 102,
        (byte) 153
            };
            // Expects at least 12 hex characters with no separators, e.g. "A1B2C3D4E5F6"; a
            // shorter string throws ArgumentOutOfRangeException and non-hex text throws
            // FormatException.
            string[] strArray = new string[6]
            {
        mac.Substring(0, 2),
        mac.Substring(2, 2),
        mac.Substring(4, 2),
        mac.Substring(6, 2),
        mac.Substring(8, 2),
        mac.Substring(10, 2)
            };
            numArray[8] = Convert.ToByte(strArray[0], 16);
            numArray[9] = Convert.ToByte(strArray[1], 16);
            numArray[10] = Convert.ToByte(strArray[2], 16);
            numArray[11] = Convert.ToByte(strArray[3], 16);
            numArray[12] = Convert.ToByte(strArray[4], 16);
            numArray[13] = Convert.ToByte(strArray[5], 16);
            // Passes the first two MAC bytes to ChageCMD, so its arguments depend on the target
            // device.
            NetDevCommand.ChageCMD(numArray[8], numArray[9], numArray);
            return numArray;
        }

        private byte[] CH9121_NetInfoSettingData(NetDev netDev, CH9121_NetDataBaseModel ch9121)
        {
            byte[] netInfoSettingCommand = NetDevCommand.CreatCH9121_NetInfoSettingCommand(netDev.DeviceMAC, netDev.DevIP, netDev.DevPort);
            NetDevCommand.ChageCMD((char)198, (char)108, netInfoSettingCommand);
            NetDevCommand.ChageCMD((char)15, (char)176, netInfoSettingCommand);
            byte[] numArray = NetDevCommand.CreatWriteMAC(netDev.DeviceMAC);
            NetDevCommand.ChageCMD((char)2, (char)253, numArray);
            // Overwrites the last byte with the MAC command length plus 2, and the third-from-last
            // byte with the whole array length minus 2, before the final ChageCMD call runs on the
            // updated array.
            netInfoSettingCommand[netInfoSettingCommand.Length - 1] = (byte)(2 + numArray.Length);
            netInfoSettingCommand[netInfoSettingCommand.Length - 3] = (byte)(netInfoSettingCommand.Length - 2);
            NetDevCommand.ChageCMD((char)15, (char)176, netInfoSettingCommand);
            // Returns the MAC write command, not the settings array, so the bytes set above are
            // not passed back to the caller.
            return numArray;
        }

        public UDPHelper UDP { get; set; }

        public event Action<byte[], IPEndPoint> Recevi_Event;

        public event Action<bool, IPParam> SettingResult_Event;

        public bool IsOpen { get; set; }

        public NetDev.NetModuleType ModulType { get; set; }

        private void CH9121_Recevi(byte[] data, IPEndPoint IPandPoint)
        {
            
        }

        /// <summary>
        /// Each call awaits one datagram, handles it, then starts the next receive only while
        /// IsOpen is true. Closing the client ends the loop through ObjectDisposedException; other
        /// exceptions are not caught and escape the async void method.
        /// </summary>
        public async void ThreadRecevi()
        {
            try
            {
                // UDP must already be set before this is called.
                UdpReceiveResult udpReceiveResult = await this.UDP.UdpClient.ReceiveAsync();
                this.CH9121_Recevi(udpReceiveResult.Buffer, udpReceiveResult.RemoteEndPoint);
                if (!this.IsOpen)
                    return;
                this.ThreadRecevi();
            }
            catch (ObjectDisposedException ex)
            {

            }
        }

        private void DanteOpr_SetDanteCallbackEvnet()
        {

        }
    }
}
