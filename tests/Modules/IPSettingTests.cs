/*
 * Tests the IP setting path against a StandInDevice found by a UDP search on loopback, and against
 * an address where nothing answers. Both tests set static fields of ScanNetDevice and IPUpdateOpr
 * and register devices with DevManager. Each test then disconnects its device through DevManager
 * so the shared state does not reach other tests.
 */
using DevOperate;
using DeviceStandIn;
using Mconsole.Commom.Communication.NetworkModule;
using Mconsole.Modules.ViewModels;
using Prism.Events;
using Prism.Services.Dialogs;
using PeltaNix.Helper;
using PeltaNix.Model;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Xunit;

namespace Mconsole.Tests.Modules
{
    /// <summary>
    /// The IP setting dialog's address change against the device stand-in on loopback: the dialog
    /// lists the devices the search found; its OK (which first shows the WPF loading window) hands
    /// the chosen one's name and the typed address to IPUpdateOpr, which the test calls as OK does.
    /// </summary>
    public class IPSettingTests
    {
        [Fact]
        public void AddressSetForADeviceTheDialogListsReachesTheDevice()
        {
            using (StandInDevice device = new StandInDevice())
            {
                device.Start(0, 0, 0);
                // Binds to port 0 to get a free loopback port, then releases it at once so the
                // scanner can use it as its local port.
                using (UdpClient probe = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
                    ScanNetDevice.LocalPort = ((IPEndPoint)probe.Client.LocalEndPoint).Port;
                ScanNetDevice.SearchAddress = IPAddress.Loopback;
                ScanNetDevice.SearchPort = device.SearchPort;
                ManualResetEventSlim found = new ManualResetEventSlim();
                NetDev dev = null;
                ScanNetDevice scan = new ScanNetDevice();
                scan.GetNetDeviceParaEvents += d => { dev = d; found.Set(); };
                scan.Scan(ConnType.TCP);
                // The search has five seconds to report the device through the event.
                Assert.True(found.Wait(5000));
                scan.Dispose();
                IPSettingViewModel dialog = new IPSettingViewModel(null, new EventAggregator());
                dialog.OnDialogOpened(new DialogParameters());
                // Assert.Single chooses the one list entry whose value is the found device's name,
                // and fails if there are none or several.
                dialog.SelectMode = Assert.Single(dialog.CobList, c => c.Value == dev.DeviceName);
                dialog.DeviceInfo.IPAdrees = "127.0.0.2";
                dialog.DeviceInfo.Subnet = "255.255.0.0";
                dialog.DeviceInfo.Dgatway = "127.0.0.1";

                bool? reported = null;
                IPUpdateOpr opr = new IPUpdateOpr((ok, p) => reported = ok);
                // Calls UpdateIp the same way the dialog's OK does, with the name and the three
                // typed strings.
                IPUpdateResult result = opr.UpdateIp(dialog.SelectMode.Value, new IPParam { IPAdrees = dialog.DeviceInfo.IPAdrees, Subnet = dialog.DeviceInfo.Subnet, Dgatway = dialog.DeviceInfo.Dgatway }).Result;

                Assert.Equal(EnumErrorCode.Success, result.Result);
                Assert.True(reported);
                // The device holds the address and mask as four bytes each, in dotted order.
                Assert.Equal(new byte[] { 127, 0, 0, 2 }, device.NetIP);
                Assert.Equal(new byte[] { 255, 255, 0, 0 }, device.NetMask);
                // The scan registered the found instance itself with DevManager under its key.
                Assert.Same(dev, DevManager.GetDevice(dev.Key));
                DevManager.HanldDevConnect(EnumDevConnectState.Disconnect, dev);
            }
        }

        [Fact]
        public void AModuleThatDoesNotAnswerFailsTheSetting()
        {
            int silentPort;
            // A free port that is released again, so nothing answers there.
            using (UdpClient probe = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
                silentPort = ((IPEndPoint)probe.Client.LocalEndPoint).Port;
            ScanNetDevice.SearchAddress = IPAddress.Loopback;
            NetDev dev = new NetDev { IP = "127.0.0.3", LoactionIP = "127.0.0.1", RemotePort = silentPort };
            DevManager.AddDevice(dev);
            // The wait is shortened to 300 ms so the failing call returns quickly; finally puts
            // 5000 back because TimeOut is static.
            IPUpdateOpr.TimeOut = 300;
            bool? reported = null;
            try
            {
                IPUpdateResult result = new IPUpdateOpr((ok, p) => reported = ok).UpdateIp(dev.DeviceName, new IPParam { IPAdrees = "127.0.0.2", Subnet = "255.0.0.0", Dgatway = "127.0.0.1" }).Result;
                Assert.Equal(EnumErrorCode.Failed, result.Result);
                // The callback reports false on failure, just as it reports true on success.
                Assert.False(reported);
            }
            finally
            {
                IPUpdateOpr.TimeOut = 5000;
                DevManager.HanldDevConnect(EnumDevConnectState.Disconnect, dev);
            }
        }
    }
}
