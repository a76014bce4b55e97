using DevOperate;
using DeviceStandIn;
using Mconsole.Modules.ViewModels;
using Mconsole.Services;
using Prism.Events;
using System;
using System.Threading;
using Xunit;

namespace Mconsole.Tests.Modules
{
    /// <summary>
    /// The pairing dialog's request against the device stand-in on loopback.
    /// </summary>
    public class WirelessMicPairingTests : IDisposable
    {
        readonly StandInDevice _device = new StandInDevice();
        /// <summary>
        /// Saved at construction so Dispose can put the static current device back.
        /// </summary>
        readonly DevRelatedInfo _cur = CSysMess.CurDevRel;

        public WirelessMicPairingTests()
        {
            _device.Start(0, 0, 0);
            // Set before the link below is created and started.
            DevOperateRelevantMethod.DevicePort = _device.TcpPort;
        }

        public void Dispose()
        {
            DevOperateRelevantMethod.Instance.Dispose();
            CSysMess.CurDevRel = _cur;
            _device.Dispose();
        }

        [Fact]
        public void PairingRequestReachesTheDeviceWithItsAct()
        {
            DevOperateRelevantMethod link = DevOperateRelevantMethod.Instance = new DevOperateRelevantMethod("127.0.0.1");
            link.StartTCP("127.0.0.1");
            // Waits for the connection so the command has a link to send on.
            Assert.NotNull(link.GetConnection("127.0.0.1").Result);
            CSysMess.CurDevRel = new DevRelatedInfo { ip = "127.0.0.1", guid = "host", proid = _device.ProductID, addr = _device.DevAddr };
            var vm = new WirelessMicPairingViewModel(new EventAggregator());

            vm.PairingCommand.Execute("1");
            // Closing the dialog follows the command, as it would in use.
            vm.OnDialogClosed();

            byte[] kept = null;
            for (int i = 0; i < 100 && !_device.Kept.TryGetValue(CFunIndex.FUN_WIRELESS_MIC_PAIR_SET, out kept); i++)
                Thread.Sleep(50);
            Assert.NotNull(kept);
            // The act "1" arrives as first byte 1.
            Assert.Equal(1, kept[0]);
        }
    }
}
