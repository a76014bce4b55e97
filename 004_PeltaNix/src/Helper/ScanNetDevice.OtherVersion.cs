/*
 * Finds CH9121 network modules on the local networks by UDP broadcast and reports each one through
 * GetNetDeviceParaEvents. Scan releases any earlier sockets, creates one NetBroadcastModel per
 * host address and port config, starts a receive loop for each, broadcasts the search packet and
 * starts a 3-second timer whose handler closes every socket, which ends the scan. Replies reach
 * CH9121_Recevi: a search reply is answered by a broadcast with command 0x02, and a device-info
 * reply is turned into a NetDev. NetBroadcasCfgList is the state shared by Scan, the receive loops
 * and the timer thread.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Net;
using System.Threading.Tasks;
using DevOperate;
using System.Collections.Concurrent;
using System.Net.Sockets;
using AppHelper;
using System.Net.NetworkInformation;

namespace PeltaNix.Helper
{
    /// <summary>
    /// udp搜索设备
    /// </summary>
    public class ScanNetDevice : IDisposable
    {
        #region 成员
        //扫描的依据
        public List<NetBroadcastModel> NetBroadcasCfgList;
        public UDPHelper _UDP;
        public ConcurrentDictionary<string, UDPHelper> _UDPList;
        private bool _isCloseRecevi;
        /// <summary>
        /// Connection type from the last Scan call; picks the work type written into each reported
        /// NetDev.
        /// </summary>
        private PeltaNix.Model.ConnType _connType;
        System.Timers.Timer timer;
        #endregion

        /// <summary>
        /// 通知页面顶一设备信息
        /// </summary>
        public event Action<NetDev> GetNetDeviceParaEvents;


        public ScanNetDevice()
        {
            // System.Timers.Timer raises Elapsed on a thread-pool thread, so Tiemr_event runs
            // alongside the receive loops.
            timer = new System.Timers.Timer(3000);
            timer.Elapsed += Tiemr_event;
            NetBroadcasCfgList = new List<NetBroadcastModel>();
        }
        /// <summary>
        /// 将接收和广播格式进行包装
        /// </summary>
        void CreateData()
        {
            // Releases the sockets of an earlier scan and empties the list before new sockets are
            // made on the same local port.
            Dispose();
            List<BroadcastPortCofig> ports = new List<BroadcastPortCofig>();
            // First argument is the local port, second the remote one: listen on 60000, broadcast
            // to 50000.
            BroadcastPortCofig p2 = new BroadcastPortCofig(60000, 50000);

            CH9121_NetDataBaseModel model = new CH9121_NetDataBaseModel();
            // The 15 ASCII bytes go into the start of ConnHeader; BlockCopy throws if ConnHeader
            // is shorter.
            byte[] h = Encoding.ASCII.GetBytes("CH9121_CFG_FLAG");
            Buffer.BlockCopy(h, 0, model.ConnHeader, 0, h.Length);
            // Command 0x04 makes the serialized model the packet that Scan broadcasts.
            model.Cmd = 0x04;
            byte[] data1 = ByteSerializeHelper.ObjectToByte(model);
            p2.BroadcastData = data1;
            p2.ModulType = NetDev.NetModuleType.CH9121;
            ports.Add(p2);
            CreateNetConfigList(ports);
            foreach (var m in NetBroadcasCfgList)
            {
                // ThreadRecevi is async void, so this Task completes at its first await while the
                // receive loop keeps going on its own.
                Task t = new Task(m.ThreadRecevi);
                t.Start();
            }
        }

        /// <summary>
        /// 构建一个数据结构来存储数据
        /// </summary>
        /// <param name="ports"></param>
        public void CreateNetConfigList(List<BroadcastPortCofig> ports)
        {
           
           AppHelper.NetworkInfo ni = null;
            // GetHostIP fills ni through the ref parameter; when host_IP is null no model is
            // created and Scan sends nothing.
            AppHelper.NetworkHelper.GetHostIP(ref ni);
            if (ni.host_IP != null)
                foreach (Object o in ni.host_IP)
                {
                    // One model per host address and port config: two addresses and one config
                    // give two sockets, each bound to its own address on the local port.
                    foreach (var p in ports)
                    {
                        NetDevCofing cfg = new NetDevCofing();
                        cfg.LoactionIP = o.ToString();
                        cfg.LoactionPort = p.LoactionPort;
                        cfg.RemotePort = p.RemotePort;
                        // Send target is the limited broadcast address on the remote port;
                        // CH9121_Recevi reuses this port for its answer.
                        cfg.EndPointIP = new IPEndPoint(IPAddress.Broadcast, p.RemotePort);
                        var v = new NetBroadcastModel { BroadcastData = p.BroadcastData, NetcfgInfo = cfg, UDP = new UDPHelper(cfg.LoactionIP, cfg.LoactionPort) };
                        // Set before the receive loop starts, since ThreadRecevi exits at once
                        // while IsOpen is false.
                        v.IsOpen = true;
                        // Only CH9121 configs get a reply handler; other types are listened on,
                        // but their datagrams reach no handler.
                        switch (p.ModulType)
                        {
                            case NetDev.NetModuleType.CH9121:
                                v.Recevi_Eveent += CH9121_Recevi;
                                break;
                            default:
                                break;
                        }

                        NetBroadcasCfgList.Add(v);
                    }
                }

        }

        //每次调用都会重新构建数据结构
        /// <summary>
        /// 扫描在线设备
        /// </summary>
        public void Scan(PeltaNix.Model.ConnType type)
        {
            _connType = type;
            // Stop followed by Start restarts the 3-second window, so a scan repeated within it
            // still gets the full time.
            timer.Stop();
            CreateData();//创建监听和发送数据
            foreach (var model in NetBroadcasCfgList)
            {
                // Each model sends through its own socket, so the search goes out on every host
                // address.
                model.UDP.Send(model.BroadcastData, model.NetcfgInfo.EndPointIP);
            }
            timer.Start();
        }


#pragma warning disable IDE1006
        private void Tiemr_event(object sender, System.Timers.ElapsedEventArgs e)
#pragma warning restore IDE1006
        {
            try
            {
                // Closing the sockets ends the receive loops; an exception is logged instead of
                // escaping on the timer thread.
                Dispose();
                timer.Stop();
            }
            catch (Exception er)
            {
                LogHelper.Info.AddLogStr(er);
            }
        }
        /// <summary>
        /// 接收信息
        /// </summary>
        /// <param name="data"></param>
        /// <param name="IPandPoint"></param>
        /// <param name="NetModel"></param>
        private void CH9121_Recevi(byte[] data, IPEndPoint IPandPoint, NetBroadcastModel NetModel)
        {
            // Only datagrams of exactly 285 bytes are parsed; all others are dropped without
            // notice.
            if (data.Length == 285)
            {
                CH9121_NetDataBaseModel dataModel = new CH9121_NetDataBaseModel();

                int s = 0;
                ByteSerializeHelper.BytesToObject(data, dataModel, ref s);
                // Command 0x84 is answered by rebroadcasting the same model, header and data kept,
                // with the command changed to 0x02.
                if (dataModel.Cmd == 0x84)
                {
                    CH9121_SearchResponseModel search = new CH9121_SearchResponseModel();
                    int n = 0;
                    ByteSerializeHelper.BytesToObject(dataModel.Data, search, ref n);
                    dataModel.Cmd = 0x02;
                    byte[] d = ByteSerializeHelper.ObjectToByte(dataModel);
                    //需要查找获得端口
                    IPEndPoint sendIPANdPoint = new IPEndPoint(IPAddress.Broadcast, NetModel.NetcfgInfo.EndPointIP.Port);
                    NetModel.UDP.Send(d, sendIPANdPoint);

                    string strr = CCommon.ByteToString(d, d.Length);
                    Console.WriteLine(strr);
                   
                }
                else if (dataModel.Cmd == 0x82)
                {
                    //收到回执成功，通知上一级
                    CH9121_DeviceInfoModels info = new CH9121_DeviceInfoModels();
                    // Command 0x82 carries device info, copied into a NetDev together with the
                    // local socket details of the model that received it.
                    int v = 0;
                    ByteSerializeHelper.BytesToObject(dataModel.Data, info, ref v);
                    NetDev netDev = new NetDev();
                    netDev.LoactionIP = NetModel.NetcfgInfo.LoactionIP;
                    netDev.LoactionPort = NetModel.NetcfgInfo.LoactionPort;
                    netDev.RemotePort = NetModel.NetcfgInfo.RemotePort;
                    netDev.netModuleType = NetDev.NetModuleType.CH9121;
                    // The device IP is the source address of the reply, not a payload field.
                    netDev.IP = IPandPoint.Address.ToString();
                    netDev.MAC = info.deviceHW.bDevMACText;
                    netDev.workType = NetDev.NetWorkType.TcpClient;
                    netDev.hwConfig = info.deviceHW;
                    // A bDhcpEnable of 0x01 gives the dhcp type; any other value gives 手动.
                    if (info.deviceHW.bDhcpEnable == 0x01) netDev.ipType = NetDev.IPType.dhcp;
                    else netDev.ipType = NetDev.IPType.手动;
                    netDev.Gateway = info.deviceHW.devGWIPText;
                    netDev.SubnetMask = info.deviceHW.devIPMaskText;
                    netDev.portConfig = info.devicePort1;
                    netDev.portConfig2 = info.devicePort2;
                    // Overrides the TcpClient set above: a TCP scan reports TcpClient, every other
                    // ConnType reports UDP.
                    netDev.workType = _connType == PeltaNix.Model.ConnType.TCP ? NetDev.NetWorkType.TcpClient : NetDev.NetWorkType.UDP;
                    netDev.BaudRate = System.Convert.ToInt32(info.devicePort1.dBaudRate);
                    netDev.PortNo = (UInt32)info.devicePort1.NetPort;
                    // Raised on the receive loop's thread; a throwing handler ends that loop,
                    // because the call sits inside ThreadRecevi's try.
                    GetNetDeviceParaEvents?.Invoke(netDev);
                }
            }
        }

        public void Dispose()
        {
            // IsOpen is cleared before closing so each loop stops after its current receive; the
            // list is emptied so the next Scan starts from nothing.
            foreach (var model in NetBroadcasCfgList)
            {
                model.IsOpen = false;
                model.UDP.Close();
                model.UDP.Dispose();
            }
            NetBroadcasCfgList.Clear();
        }

        /// <summary>
        /// Returns true only when one echo with an empty payload and a 150 ms timeout comes back
        /// with status Success; any exception, such as a name that cannot be resolved, gives false.
        /// </summary>
        public static bool PingIP(string DoNameOrIP)
        {
            try
            {
                Ping p2 = new Ping();
                PingOptions options = new PingOptions();
                options.DontFragment = true;
                string data = "";
                byte[] buffer = Encoding.UTF8.GetBytes(data);
                //Ping 超时时间
                int a3 = 150;
                PingReply reply2 = p2.Send(DoNameOrIP, a3, buffer, options);
                string t = reply2.Status.ToString();
                if (t == "Success")
                {
                    return true;
                }
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Sends pingTimes echoes with a 1000 ms timeout each and logs the round-trip time and
        /// status of each, counting from 0; zero or fewer sends nothing, and an exception stops the
        /// rest and is logged as an error.
        /// </summary>
        public static void PingIPAndLog(string DoNameOrIP, int pingTimes)
        {
            try
            {
                Ping p2 = new Ping();
                PingOptions options = new PingOptions();
                options.DontFragment = true;
                string data = "";
                byte[] buffer = Encoding.UTF8.GetBytes(data);
                //Ping 超时时间
                int a3 = 1000;
                PingReply reply2 = null;
                for (int i = 0; i < pingTimes; i++)
                {
                    reply2 = p2.Send(DoNameOrIP, a3, buffer, options);
                    LogHelper.Info.AddLogStr($"时间：{ DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")}  ping {DoNameOrIP} 的第 {i} 次回复耗时：{reply2.RoundtripTime}ms，结果 {reply2.Status}");
                }

            }
            catch (Exception e)
            {
                LogHelper.Info.AddLogStr($"时间：{ DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")}  ping {DoNameOrIP} 时出现异常：{e.ToString()}", LogLevel.Error);
            }
        }
    }

    /// <summary>
    /// 用来存储一些需要监听的以及发送的数据
    /// </summary>
    public class NetBroadcastModel
    {
        public UDPHelper UDP { get; set; }

        /// <summary>
        /// 标志位确定跑不跑线程
        /// </summary>
        public bool IsOpen { get; set; } = false;
        public NetDevCofing NetcfgInfo { get; set; }
        public byte[] BroadcastData { get; set; }

        public event Action<byte[], IPEndPoint, NetBroadcastModel> Recevi_Eveent;
        /// <summary>
        /// Receives until IsOpen is false or a receive or handler throws; IsOpen is checked only
        /// between datagrams, and an exception also clears it.
        /// </summary>
        public async void ThreadRecevi()
        {
            while (IsOpen)
            {
                try
                {
                    UdpReceiveResult data = await UDP.ReceiveAsync();
                    Recevi_Eveent?.Invoke(data.Buffer, data.RemoteEndPoint, this);
                }
                catch (Exception)
                {
                    IsOpen = false;
                    break;
                }
            }
        }
    }

    /// <summary>
    /// 用来存储将来返回的数据
    /// </summary>
    public class NetDevCofing
    {
        /// <summary>
        /// Broadcast target, built from RemotePort.
        /// </summary>
        public IPEndPoint EndPointIP { get; set; }
        public string LoactionIP { get; set; }
        public int LoactionPort { get; set; }
        public string RemoteIP { get; set; }
        public int RemotePort { get; set; }
        public string LoactionMAC { get; set; }
    }

    //用来存储初始化的端口数据
    public class BroadcastPortCofig
    {
        /// <summary>
        /// location is the local port to bind, remote the port broadcast to.
        /// </summary>
        public BroadcastPortCofig(int location, int remote)
        {
            LoactionPort = location;
            RemotePort = remote;
        }
        public int LoactionPort { get; set; }

        public int RemotePort { get; set; }

        /// <summary>
        /// Packet that Scan broadcasts for this config.
        /// </summary>
        public byte[] BroadcastData { get; set; }
        public NetDev.NetModuleType ModulType { get; set; }
    }


}
