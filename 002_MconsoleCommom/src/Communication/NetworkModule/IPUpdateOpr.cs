using AppHelper;
using DevOperate;
using PeltaNix;
using PeltaNix.Helper;
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace Mconsole.Commom.Communication.NetworkModule
{
    /// <summary>
    /// Sets a found network module's address over the CH9121 configuration exchange: search (0x04),
    /// read its configuration (0x02), write it back with the new address (0x01), acknowledged 0x81.
    /// </summary>
    public partial class IPUpdateOpr : IDisposable
    {
        private NetDev _netDev;
        private bool _sendResult;
        private int _ch9121;

        private System.Threading.ManualResetEvent manual;
        private IPParam _param;
        private byte[] _ip, _mask, _gateway;

        /// <summary>How long the exchange may take before it counts as failed (ms).</summary>
        public static int TimeOut { get; set; } = 5000;

        public IPUpdateOpr(NetDev netDev)
        {
        }

        public IPUpdateOpr(Action<bool, IPParam> settingResult)
        {
            SettingResult_Event += settingResult;
        }

        public void Dispose()
        {
            IsOpen = false;
            UDP?.Dispose();
            UDP = null;
        }

        /// <summary>
        /// Sets the address of the found device of that name; the result and the address go to
        /// SettingResult_Event as well.
        /// </summary>
        public async Task<IPUpdateResult> UpdateIp(string deviceName, IPParam param)
        {
            NetDev netDev = DevManager.GetDevices().FirstOrDefault(d => d.DeviceName == deviceName);
            if (netDev == null)
                return new IPUpdateResult { Result = EnumErrorCode.Failed };
            _param = param;
            await UpdateIPInfo(netDev);
            return new IPUpdateResult { Result = _sendResult ? EnumErrorCode.Success : EnumErrorCode.Failed };
        }

        public async Task UpdateIPInfo(NetDev netDev)
        {
            // Read before the exchange, so a malformed address fails here and not in the receive loop.
            _ip = IPAddress.Parse(_param.IPAdrees).GetAddressBytes();
            _mask = IPAddress.Parse(_param.Subnet).GetAddressBytes();
            _gateway = IPAddress.Parse(_param.Dgatway).GetAddressBytes();
            _netDev = netDev;
            _sendResult = false;
            manual = new System.Threading.ManualResetEvent(false);
            ModulType = netDev.netModuleType;
            UDP = new UDPHelper(netDev.LoactionIP, 0);
            IsOpen = true;
            ThreadRecevi();
            CH9121_NetDataBaseModel search = new CH9121_NetDataBaseModel { Cmd = 0x04 };
            byte[] flag = Encoding.ASCII.GetBytes("CH9121_CFG_FLAG");
            Buffer.BlockCopy(flag, 0, search.ConnHeader, 0, flag.Length);
            byte[] data = ByteSerializeHelper.ObjectToByte(search);
            _ = Task.Run(() => UDP?.Send(data, Target));
            bool answered = await Task.Run(() => manual.WaitOne(TimeOut));
            Dispose();
            if (!answered)
                SettingResult_Event?.Invoke(false, _param);
        }

        /// <summary>
        /// The module's configuration port, at the search address (a setting; loopback in tests).
        /// </summary>
        private IPEndPoint Target => new IPEndPoint(ScanNetDevice.SearchAddress, _netDev.RemotePort > 0 ? _netDev.RemotePort : ScanNetDevice.SearchPort);

#if NET_DEV_COMMAND
        // The module command builder (NetDevCommand) and the NetDev members these read exist
        // nowhere in this version; the exchange above builds its packets from the CH9121 models.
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
            // Returns the settings array, so the bytes set above are passed back to the caller.
            return netInfoSettingCommand;
        }
#endif

        public UDPHelper UDP { get; set; }

        public event Action<byte[], IPEndPoint> Recevi_Event;

        public event Action<bool, IPParam> SettingResult_Event;

        public bool IsOpen { get; set; }

        public NetDev.NetModuleType ModulType { get; set; }

        /// <summary>
        /// Answers from the module being set (by its address): found -> read its configuration;
        /// configuration -> write it back with the new address; written -> done.
        /// </summary>
        private void CH9121_Recevi(byte[] data, IPEndPoint IPandPoint)
        {
            Recevi_Event?.Invoke(data, IPandPoint);
            if (data.Length != 285 || IPandPoint.Address.ToString() != _netDev.IP)
                return;
            CH9121_NetDataBaseModel head = new CH9121_NetDataBaseModel();
            int len = 0;
            ByteSerializeHelper.BytesToObject(data, head, ref len);
            if (head.Cmd == 0x84)
            {
                head.Cmd = 0x02;
                head.DataLen = 0;
                Array.Clear(head.Data);
            }
            else if (head.Cmd == 0x82)
            {
                // The address arrays take their size from what they hold before the read.
                CH9121_DeviceInfoModels info = new CH9121_DeviceInfoModels { deviceHW = new Devicehw_Config { bDevMAC = new byte[6], devIP = new byte[4], devGWIP = new byte[4], devIPMask = new byte[4] } };
                int len1 = 0;
                ByteSerializeHelper.BytesToObject(head.Data, info, ref len1);
                info.deviceHW.devIP = _ip;
                info.deviceHW.devIPMask = _mask;
                info.deviceHW.devGWIP = _gateway;
                byte[] body = ByteSerializeHelper.ObjectToByte(info);
                head.Cmd = 0x01;
                head.DataLen = (byte)Math.Min(body.Length, head.Data.Length);
                Array.Clear(head.Data);
                Array.Copy(body, head.Data, head.DataLen);
            }
            else
            {
                if (head.Cmd == 0x81)
                {
                    _sendResult = true;
                    IsOpen = false;
                    SettingResult_Event?.Invoke(true, _param);
                    manual.Set();
                }
                return;
            }
            byte[] reply = ByteSerializeHelper.ObjectToByte(head);
            // Sent from another task: Send waits for the next datagram, which this receive loop
            // reads only once the handler has returned.
            Task.Run(() => UDP?.Send(reply, Target));
        }

        /// <summary>
        /// Each call awaits one datagram, handles it, then starts the next receive only while
        /// IsOpen is true. Closing the client ends the loop (ObjectDisposedException, or the
        /// pending receive aborted).
        /// </summary>
        public async void ThreadRecevi()
        {
            try
            {
                // UDP must already be set before this is called.
                UdpReceiveResult udpReceiveResult = await this.UDP.ReceiveAsync();
                this.CH9121_Recevi(udpReceiveResult.Buffer, udpReceiveResult.RemoteEndPoint);
                if (!this.IsOpen)
                    return;
                this.ThreadRecevi();
            }
            catch (Exception ex) when (ex is ObjectDisposedException || ex is SocketException && !IsOpen)
            {

            }
        }

        private void DanteOpr_SetDanteCallbackEvnet()
        {

        }
    }

    /// <summary>
    /// Outcome of an address change.
    /// </summary>
    public class IPUpdateResult
    {
        public EnumErrorCode Result { get; set; }
    }
}
