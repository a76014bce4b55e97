using DevOperate;
using DeviceStandIn;
using PeltaNix.Helper;
using PeltaNix.Model;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Xunit;

namespace Mconsole.Tests.PeltaNix
{
    public class DiscoveryTests
    {
        [Fact]
        public void SearchOnLoopbackFindsTheStandIn()
        {
            using (StandInDevice device = new StandInDevice())
            {
                device.Start(0, 0, 0);
                int localPort;
                // Binding port 0 and then disposing the client leaves a free port number for the
                // scan's local port.
                using (UdpClient probe = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
                    localPort = ((IPEndPoint)probe.Client.LocalEndPoint).Port;
                ScanNetDevice.SearchAddress = IPAddress.Loopback;
                ScanNetDevice.SearchPort = device.SearchPort;
                ScanNetDevice.LocalPort = localPort;

                NetDev found = null;
                ManualResetEventSlim done = new ManualResetEventSlim();
                ScanNetDevice scan = new ScanNetDevice();
                // The handler stores the device before setting the event, so found is filled once
                // Wait returns true.
                scan.GetNetDeviceParaEvents += dev => { found = dev; done.Set(); };
                scan.Scan(ConnType.TCP);

                // Bounded at five seconds, so a silent device fails the test instead of hanging
                // it.
                Assert.True(done.Wait(5000));
                Assert.Equal("127.0.0.1", found.IP);
                Assert.Equal(NetDev.NetWorkType.TCPServer, found.workType);
                Assert.Equal("020000000001", found.MAC);
                Assert.Equal((uint)device.TcpPort, found.PortNo);
                Assert.Equal("255.0.0.0", found.SubnetMask);
            }
        }
    }
}
