/*
 * Finds CH9121 network modules over UDP. Scan binds one socket for each host address that
 * NetworkHelper.GetHostIP reports, paired with each port config. It starts a receive loop on each
 * socket, sends the search packet to SearchAddress:SearchPort, and arms a 3-second timer that
 * closes the sockets again. Replies reach CH9121_Recevi through each NetBroadcastModel's event: a
 * search answer is sent back as a 0x02 command, and a device-info reply becomes a NetDev that is
 * added to DevManager and raised through GetNetDeviceParaEvents. CreateData, the timer and Dispose
 * all empty NetBroadcasCfgList, so a new scan drops the previous scan's sockets.
 */
using AppHelper;
using DevOperate;
using PeltaNix.Model;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Threading.Tasks;
using System.Timers;

namespace PeltaNix.Helper;
/// <summary>
/// Pairs one bound UDP socket with the packet it sends and the addresses it was made for. Each
/// datagram is raised with this instance, so the handler knows which local socket the reply came
/// through.
/// </summary>
public class NetBroadcastModel
{
    public UDPHelper UDP
    {
        get; set;
    }
    public NetDevCofing NetcfgInfo
    {
        get; set;
    }
    public byte[] BroadcastData
    {
        get; set;
    }
    public bool IsOpen
    {
        get; set;
    } = false;

    public event Action<byte[], IPEndPoint, NetBroadcastModel> Recevi_Eveent;
    /// <summary>
    /// Loops until IsOpen is cleared or a receive throws. Any exception, including one thrown by a
    /// handler, ends the loop and clears IsOpen without reaching the caller. Handlers run on this
    /// loop, so the next datagram is read only after they return.
    /// </summary>
    public async void ThreadRecevi()
    {
        while (IsOpen)
        {
            try
            {
                UdpReceiveResult result = await UDP.ReceiveAsync();
                Recevi_Eveent?.Invoke(result.Buffer, result.RemoteEndPoint, this);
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
/// EndPointIP is where search packets go, built from SearchAddress and RemotePort. LoactionIP and
/// LoactionPort are the address and port the socket is bound to.
/// </summary>
public class NetDevCofing
{
    public IPEndPoint EndPointIP { get; set; }
    public string LoactionIP
    {
        get; set;
    }
    public int LoactionPort
    {
        get; set;
    }
    public string RemoteIP
    {
        get; set;
    }
    public int RemotePort
    {
        get; set;
    }
    public string LoactionMAC
    {
        get; set;
    }
}

/// <summary>
/// Describes one search protocol: the local port to bind, the module's search port, the packet to
/// send, and the module type that picks the reply handler.
/// </summary>
public class BroadcastPortCofig
{
    public BroadcastPortCofig(int location, int remote)
    {
        LoactionPort = location;
        RemotePort = remote;
    }
    public int LoactionPort { get; set; }
    public int RemotePort { get; set; }
    public byte[] BroadcastData { get; set; }
    public NetDev.NetModuleType ModulType { get; set; }
}

public class ScanNetDevice : IDisposable
{

    public List<NetBroadcastModel> NetBroadcasCfgList;
    public UDPHelper _UDP;
    public ConcurrentDictionary<string, UDPHelper> _UDPList;
    public event Action<DevOperate.NetDev> GetNetDeviceParaEvents;
    bool _isCloseRecevi;
    /// <summary>
    /// Decides whether the devices found are reported as TCP or UDP servers.
    /// </summary>
    private ConnType _connType;
    System.Timers.Timer timer;

    /// <summary>
    /// Where the search goes: the broadcast address unless set; a loopback address is searched
    /// from loopback. The ports are the module's search port and the local one replies come to.
    /// </summary>
    public static IPAddress SearchAddress { get; set; } = IPAddress.Broadcast;
    public static int SearchPort { get; set; } = 50000;
    public static int LocalPort { get; set; } = 60000;

    public ScanNetDevice()
    {
        // Bounds each scan. Scan restarts it after sending, and its handler closes all sockets 3
        // seconds later and stops it, so replies arriving after that are not read.
        timer = new System.Timers.Timer(3000);
        timer.Elapsed += Tiemr_event;
        NetBroadcasCfgList = new List<NetBroadcastModel>();
    }
    private void CreateData()
    {
        // Closes and forgets the previous scan's sockets before new ones are bound to the same
        // local addresses and ports.
        Dispose();

        List<BroadcastPortCofig> powntList = new List<BroadcastPortCofig>();

        BroadcastPortCofig portCofig1 = new BroadcastPortCofig(LocalPort, SearchPort);
        CH9121_NetDataBaseModel netDataModel1 = new CH9121_NetDataBaseModel();

        // The flag's bytes fill the start of ConnHeader, which must be at least that long. Cmd
        // 0x04 is the broadcast command; replies are told apart by their Cmd in CH9121_Recevi.
        byte[] rf_flag = System.Text.Encoding.ASCII.GetBytes("CH9121_CFG_FLAG");
        System.Buffer.BlockCopy(rf_flag, 0, netDataModel1.ConnHeader, 0, rf_flag.Length);
        netDataModel1.Cmd = 0x04;
        var data1 = AppHelper.ByteSerializeHelper.ObjectToByte(netDataModel1);

        portCofig1.BroadcastData = data1;
        portCofig1.ModulType = NetDev.NetModuleType.CH9121;

        powntList.Add(portCofig1);

        CreateNetConfigList(powntList);
        foreach (var item in NetBroadcasCfgList)
        {
            Task ts = new Task(item.ThreadRecevi);
            ts.Start();
        }

    }

    public void CreateNetConfigList(List<BroadcastPortCofig> ports)
    {
        AppHelper.NetworkInfo netInfo = null;
        AppHelper.NetworkHelper.GetHostIP(ref netInfo);
        if (IPAddress.IsLoopback(SearchAddress))
            netInfo.host_IP = new List<IPAddress> { SearchAddress };
        if (!(netInfo.host_IP is null))
        {
            // With two host addresses and the single CH9121 config, two sockets are bound, both on
            // LocalPort but on different addresses, and both send to SearchAddress:SearchPort.
            foreach (var ip in netInfo.host_IP)
            {
                foreach (var item in ports)
                {
                    NetDevCofing cofigfInfo = new NetDevCofing();
                    cofigfInfo.LoactionIP = ip.ToString();
                    cofigfInfo.LoactionPort = item.LoactionPort;
                    cofigfInfo.RemotePort = item.RemotePort;
                    cofigfInfo.EndPointIP = new IPEndPoint(SearchAddress, item.RemotePort);

                    NetBroadcastModel broadcast = new NetBroadcastModel()
                    {
                        BroadcastData = item.BroadcastData,
                        NetcfgInfo = cofigfInfo,
                        UDP = new UDPHelper(cofigfInfo.LoactionIP, cofigfInfo.LoactionPort)
                    };
                    broadcast.IsOpen = true;
                    // Only CH9121 gets a reply handler. A config of any other type still binds and
                    // sends, but its replies are read and dropped.
                    switch (item.ModulType)
                    {
                        case NetDev.NetModuleType.CH9121:
                            broadcast.Recevi_Eveent += CH9121_Recevi;
                            break;
                        default:

                            break;
                    }
                    NetBroadcasCfgList.Add(broadcast);
                }
            }
        }
    }

    /// <summary>
    /// CreateData runs first so every socket is bound before its search packet goes out, and the
    /// timer then counts 3 seconds from the sends.
    /// </summary>
    public void Scan(ConnType type)
    {
        _connType = type;
        timer.Stop();
        CreateData();

        foreach (var item in NetBroadcasCfgList)
        {
            item.UDP.Send(item.BroadcastData, item.NetcfgInfo.EndPointIP);
        }
        timer.Start();
    }
    /// <summary>
    /// Ends the scan: Dispose clears IsOpen and closes every socket, and Stop keeps the timer from
    /// firing again. Errors are logged rather than thrown, since this runs on a timer thread.
    /// </summary>
    private void Tiemr_event(object ele, ElapsedEventArgs args)
    {
        try
        {
            Dispose();
            timer.Stop();
        }
        catch (Exception e)
        {
            LogHelper.Info.AddLogStr(e);
        }
    }
    /// <summary>
    /// CH9121
    /// </summary>
    /// <param name="data"> 数据</param>
    /// <param name="IPandPoint"> 设备对应的IP和端口</param>
    /// <param name="NetModel">本机监听的IP和端口</param>
    private void CH9121_Recevi(byte[] data, IPEndPoint IPandPoint, NetBroadcastModel NetModel)
    {
        // Only 285-byte datagrams are parsed; any other size is ignored.
        if (data.Length == 285)
        {
            //解析帧头
            CH9121_NetDataBaseModel head = new CH9121_NetDataBaseModel();
            int len = 0;
            AppHelper.ByteSerializeHelper.BytesToObject(data, head, ref len);
            // A 0x84 reply answers the search. The received header and data are serialized again
            // with Cmd 0x02 and sent to the scan's search endpoint, not to the replying device's
            // own address.
            if (head.Cmd == 0x84)
            {
                //找到设备
                CH9121_SearchResponseModel serchMod = new CH9121_SearchResponseModel();
                int len2 = 0;
                AppHelper.ByteSerializeHelper.BytesToObject(head.Data, serchMod, ref len2);
                //发送设置IP地址帧头
                head.Cmd = 0x02;
                var data1 = AppHelper.ByteSerializeHelper.ObjectToByte(head);
                IPEndPoint endPoint = new IPEndPoint(NetModel.NetcfgInfo.EndPointIP.Address, NetModel.NetcfgInfo.EndPointIP.Port);
                // Sent from another task: Send waits for the next datagram, which this receive
                // loop can only read once the handler has returned.
                Task.Run(() => NetModel.UDP.Send(data1, endPoint));

                // Prints the sent packet to the console as text from CCommon.ByteToString.
                string str = CCommon.ByteToString(data1, data1.Length);
                Console.WriteLine(str);
            }
            else if (head.Cmd == 0x82)
            {
                // A 0x82 reply carries device information. The NetDev records the local address
                // and ports of the socket the reply came through, and the sender's address as the
                // device IP.
                CH9121_DeviceInfoModels info = new CH9121_DeviceInfoModels();
                int len1 = 0;
                AppHelper.ByteSerializeHelper.BytesToObject(head.Data, info, ref len1);

                NetDev dev = new NetDev();
                dev.LoactionIP = NetModel.NetcfgInfo.LoactionIP;
                dev.LoactionPort = NetModel.NetcfgInfo.LoactionPort;
                dev.RemotePort = NetModel.NetcfgInfo.RemotePort;

                dev.netModuleType = NetDev.NetModuleType.CH9121;
                dev.IP = IPandPoint.Address.ToString();
                dev.MAC = info.deviceHW.bDevMACText;
                dev.workType = NetDev.NetWorkType.TCPServer;
                dev.hwConfig = info.deviceHW;
                // A DHCP flag of 1 gives AUTO; any other value gives Static.
                if (info.deviceHW.bDhcpEnable == 1)
                    dev.ipType = NetDev.IPType.AUTO;
                else
                    dev.ipType = NetDev.IPType.Static;
                dev.Gateway = info.deviceHW.devGWIPText;
                dev.SubnetMask = info.deviceHW.devIPMaskText;
                dev.portConfig = info.devicePort1;
                dev.portConfig2 = info.devicePort2;
                // Overrides the TCPServer set above: a TCP scan reports TCPServer, and every other
                // ConnType reports UDPServer.
                dev.workType = _connType == ConnType.TCP ? NetDev.NetWorkType.TCPServer : NetDev.NetWorkType.UDPServer;
                dev.BaudRate = Convert.ToInt32(info.devicePort1.dBaudRate);
                dev.PortNo = (uint)info.devicePort1.NetPort;

                // Registers the device, then raises the event on the receive loop's thread.
                DevManager.AddDevice(dev);
                GetNetDeviceParaEvents?.Invoke(dev);
            }
        }

    }
    /// <summary>
    /// Clears IsOpen before closing each socket, so its loop does not start another receive. The
    /// list is then emptied, so a second call does nothing.
    /// </summary>
    public void Dispose()
    {
        foreach (var item in NetBroadcasCfgList)
        {
            item.IsOpen = false;
            item.UDP.Close();
            item.UDP.Dispose();
        }
        NetBroadcasCfgList.Clear();
    }

    /// <summary>
    /// Ping指令探测IP
    /// </summary>
    /// <param name="DoNameOrIP">IP地址</param>
    /// <returns>是否探测到</returns>
    public static bool PingIP(string DoNameOrIP)
    {
        // Sends one echo with an empty payload and a 150 ms timeout. Only an IPStatus of Success
        // gives true; any exception, such as an unresolvable name, gives false.
        try
        {
            //创建Ping对象
            Ping ping = new Ping();

            //Ping选项设置
            PingOptions options = new PingOptions();
            options.DontFragment = true;//使用数据包不要分段发送

            //测试数据
            string data = "";
            byte[] buf = System.Text.Encoding.UTF8.GetBytes(data); //转化字节类型
            int timeout = 150; //超时时间(ms)
            PingReply reply = ping.Send(DoNameOrIP, timeout, buf, options); //调用同步方法PingSend
            string result = reply.Status.ToString();
            if (result == "Success") //通过IPSatatus枚举类型判断Ping的执行结果 
            {
                return true;
            }
            else
            {
                return false;
            }

        }
        catch (Exception e)
        {
            return false;
        }
    }

    /// <summary>
    /// Ping指令探测IP,并且记录
    /// </summary>
    /// <param name="DoNameOrIP">IP地址</param>
    /// <param name="pingTimes">ping次数</param>
    public static void PingIPAndLog(string DoNameOrIP, int pingTimes)
    {
        // Sends pingTimes echoes one after another, each with a 1000 ms timeout, and logs every
        // reply numbered from 0. Zero or fewer sends nothing. An exception stops the remaining
        // pings and is logged as a warning.
        try
        {
            //创建Ping对象
            Ping ping = new Ping();

            //Ping选项设置
            PingOptions options = new PingOptions();
            options.DontFragment = true;//使用数据包不要分段发送

            //测试数据
            string data = "";
            byte[] buf = System.Text.Encoding.UTF8.GetBytes(data); //转化字节类型
            int timeout = 1000; //超时时间(ms)
            PingReply reply = null;
            for (int i = 0; i < pingTimes; i++)
            {
                reply = ping.Send(DoNameOrIP, timeout, buf, options);

                LogHelper.Info.AddLogStr($"时间：{DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")}  ping {DoNameOrIP} 的第 {i} 次回复耗时：{reply.RoundtripTime}ms，结果 {reply.Status}");

            }
        }
        catch (Exception e)
        {
            LogHelper.Info.AddLogStr($"时间：{DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")}  ping {DoNameOrIP} 时出现异常：{e.ToString()}", LogLevel.Warn);
        }
    }
}
