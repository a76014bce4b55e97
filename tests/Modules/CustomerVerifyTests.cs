/*
 * Points WebClientTools.Url at a loopback port that has just been closed, so the customer-ID call
 * is refused. The test then checks that the refusal's tip is shown, that the device customer ID
 * stays empty and that reset stays off.
 */
using DevOperate;
using Mconsole.Commom.DAL;
using Mconsole.Commom.Interface;
using Mconsole.Commom.Model;
using Mconsole.Modules.ViewModels.Wins.AMP;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Xunit;

namespace Mconsole.Tests.Modules
{
    public class CustomerVerifyTests
    {
        [Fact]
        public void DeviceIdRefusedByTheServiceIsNotKept()
        {
            // Port 0 lets the system pick a free port, which is read back from the endpoint.
            var port = new TcpListener(IPAddress.Loopback, 0);
            port.Start();
            int closed = ((IPEndPoint)port.LocalEndpoint).Port;
            WebClientTools.Url = $"http://127.0.0.1:{closed}/api";
            // The listener stops, so nothing answers on that port when the request is made.
            port.Stop();
            // The static customer ID starts empty, so a kept value would show up in the check
            // below.
            global::DevOperate.Global.DevicesCustomerID = "";

            var vm = new CustomerVerifyViewModel(null, new VerificationStandIn.CustomerVerifyStandIn(), new SystemConfigDAL());
            vm.OnNavigatedTo(null);
            Assert.True(vm.IsDeviceCodeVisible);
            vm.DeviceCustomerId = "4711";
            // The update runs asynchronously, so the test polls for up to 10 seconds until Tips is
            // set.
            vm.UpdateDeviceIdCommand.Execute();

            Assert.True(SpinWait.SpinUntil(() => vm.Tips != null, 10000));
            // The refusal's own tip: the connection refused at the service's address.
            Assert.Contains($"127.0.0.1:{closed}", vm.Tips);
            Assert.Equal("", global::DevOperate.Global.DevicesCustomerID);
            Assert.False(vm.CanResetDeviceId);
        }
    }
}
