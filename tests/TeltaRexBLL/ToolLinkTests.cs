using DevOperate;
using DeviceStandIn;
using PeltaNix.Model;
using System;
using System.Collections.Concurrent;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using TeltaRex;
using TeltaRex.Helper;
using TeltaRex.Model;
using Xunit;

namespace Mconsole.Tests.TeltaRexBLL
{
    /// <summary>
    /// The tool's UDP route to a device stand-in on loopback, joined as the tool's device tree joins
    /// it: Global.DevConn feeds Global.ReceiveBLL, ScanHelper connects and broadcasts (the TCP route
    /// and the AMP settings are ToolModuleTests').
    /// </summary>
    public class ToolLinkTests : IDisposable
    {
        readonly StandInDevice _device = new StandInDevice();

        public ToolLinkTests()
        {
            _device.Start(0, 0, 0);
            Global.DevConn.StartThread();
            // Without this hook, replies never reach ReceiveBLL and its events never fire.
            Global.DevConn.AddDataReceiveProEvent(Global.ReceiveBLL.Receive);
        }

        public void Dispose()
        {
            // Undone in reverse order of setup: the handler first, then the thread.
            Global.DevConn.RemoveDataEvent(Global.ReceiveBLL.Receive);
            Global.DevConn.CloseThread();
            Global.Info.DeviceList.Clear();
            Global.Info.SysBaseInfo.DevNetList.Clear();
            _device.Dispose();
        }

        /// <summary>
        /// Scans the set address over UDP and waits for the device's info; adds the device as the
        /// device tree does.
        /// </summary>
        DeviceInfo ScanOne(int port)
        {
            // The scan reads these globals, so they are set before ViodScan.
            Global.SysParam.connType = ConnType.DataReturn;
            Global.SysParam.AutoIP = false;
            Global.SysParam.IP = "127.0.0.1";
            Global.SysParam.UDPLastIP = "127.0.0.1";
            Global.SysParam.PortNo = (uint)port;
            DeviceInfo found = null;
            ManualResetEventSlim done = new ManualResetEventSlim();
            Action<string, object, object> onInfo = (key, bas, info) =>
            {
                found = new DeviceInfo { Key = key, BaseMode = (BaseMode)bas };
                Assert.Equal(_device.ProductID, ((ProDevInf)info).ProId);
                done.Set();
            };
            Global.ReceiveBLL.Broadcast_Event += onInfo;
            try
            {
                ScanHelper.Info.ViodScan();
                Assert.True(done.Wait(10000));
            }
            finally
            {
                // Unhooked in finally so a failed wait leaves no handler on the shared ReceiveBLL.
                Global.ReceiveBLL.Broadcast_Event -= onInfo;
            }
            // TryAdd keeps any entry already under this key.
            Global.Info.DeviceList.TryAdd(found.Key, found);
            return found;
        }

        [Fact]
        public void ScanOverUdpThenNameRequestNamesTheDevice()
        {
            DeviceInfo dev = ScanOne(_device.UdpPort);
            string name = null;
            ManualResetEventSlim named = new ManualResetEventSlim();
            Action<string, string, BaseMode> onName = (key, devName, bas) => { name = devName; named.Set(); };
            // Hooked before the request is sent, so a fast reply is not missed.
            Global.ReceiveBLL.AddDevice_Event += onName;
            try
            {
                // The request the device tree sends for each device it adds.
                Global.DevConn.SendFrameAdd(dev.Key, DataAnalysis.BuildFrame(dev.BaseMode, new char[24], CFunIndex.SendEgDevInf, false));
                Assert.True(named.Wait(5000));
            }
            finally
            {
                Global.ReceiveBLL.AddDevice_Event -= onName;
            }
            Assert.Equal(_device.Name, name);
        }

        [Fact]
        public void UdpLinkKeepsReceivingWhenDataComesBeforeItsHandler()
        {
            int port;
            // A free port is found by binding port 0 and releasing it.
            using (UdpClient probe = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
                port = ((IPEndPoint)probe.Client.LocalEndPoint).Port;
            var frames = new ConcurrentDictionary<string, ConcurrentQueue<byte[]>>();
            // The queue is created before the link opens and is where the test reads the link's
            // data.
            frames["udp"] = new ConcurrentQueue<byte[]>();
            var conn = new global::PeltaNix.ConnHelper("udp", frames) { _IP = "127.0.0.1", _locationIP = "127.0.0.1", _locationPort = port };
            using (UdpClient peer = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
            {
                // The peer already sends while the link opens, before its handler is attached.
                bool sending = true;
                Thread sender = new Thread(() => { while (Volatile.Read(ref sending)) { peer.Send(new byte[] { 1 }, 1, new IPEndPoint(IPAddress.Loopback, port)); Thread.Sleep(2); } });
                sender.Start();
                // A 20 ms head start makes sure datagrams are already arriving when OpenConn binds
                // the port.
                Thread.Sleep(20);
                Assert.True(conn.OpenConn(ConnType.UDP));
                Volatile.Write(ref sending, false);
                // The sender is stopped and joined before the marker, so byte 2 goes out after
                // every byte-1 datagram.
                sender.Join();
                peer.Send(new byte[] { 2 }, 1, new IPEndPoint(IPAddress.Loopback, port));
                // Byte-1 datagrams are dequeued and skipped until the byte-2 one turns up, for up
                // to two seconds.
                bool received = SpinWait.SpinUntil(() => frames["udp"].TryDequeue(out byte[] data) && data[0] == 2, 2000);
                // Closed before the assertion, so the port is released even when it fails.
                conn.CloseConn();
                Assert.True(received);
            }
        }
    }
}
