using DevOperate;
using DevOperate.Interfaces;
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
        class Refused : IResult { public bool Success { get; set; } public string Message { get; set; } = "refused"; }

        /// <summary>A verifier that accepts no ID.</summary>
        class RefusingVerifier : ICustomerVerify
        {
            public IResult VerifyForDialogWindow(string softwareId, string deviceId) => new Refused();
            public IResult FileVerifyForDialogWindow(string deviceId, string path) => new Refused();
            public IResult FileVerify(INetDev NetDev, string path) => new Refused();
            public IResult FileVerifyForDialogWindow(INetDev NetDev, string path) => new Refused();
            public IResult Verify(string softwareId, string deviceId) => new Refused();
            public IResult Verify(INetDev NetDev, string deviceId) => new Refused();
        }

        [Fact]
        public void DeviceIdRefusedByTheServiceIsNotKept()
        {
            var port = new TcpListener(IPAddress.Loopback, 0);
            port.Start();
            WebClientTools.Url = $"http://127.0.0.1:{((IPEndPoint)port.LocalEndpoint).Port}/api";
            port.Stop();
            global::DevOperate.Global.DevicesCustomerID = "";

            var vm = new CustomerVerifyViewModel(null, new RefusingVerifier(), new SystemConfigDAL());
            vm.OnNavigatedTo(null);
            Assert.True(vm.IsDeviceCodeVisible);
            vm.DeviceCustomerId = "4711";
            vm.UpdateDeviceIdCommand.Execute();

            Assert.True(SpinWait.SpinUntil(() => vm.Tips != null, 10000));
            Assert.Contains("DeviceID", vm.Tips);
            Assert.Equal("", global::DevOperate.Global.DevicesCustomerID);
            Assert.False(vm.CanResetDeviceId);
        }
    }
}
