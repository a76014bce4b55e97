using DevOperate;
using DeviceStandIn;
using Mconsole.Commom;
using Mconsole.Modules.ViewModels.AL;
using Mconsole.Services;
using System;
using System.Threading;
using Xunit;

namespace Mconsole.Tests.Modules
{
    /// <summary>
    /// The amplifier's main gain panel against the device stand-in on loopback.
    /// </summary>
    public class AmpPanelTests : IDisposable
    {
        readonly StandInDevice _device = new StandInDevice();

        public AmpPanelTests()
        {
            _device.Start(0, 0, 0);
            DevOperateRelevantMethod.DevicePort = _device.TcpPort;
        }

        public void Dispose()
        {
            DevOperateRelevantMethod.Instance.Dispose();
            _device.Dispose();
        }

        [Fact]
        public void TypedMainGainReachesTheDevice()
        {
            DevOperateRelevantMethod link = DevOperateRelevantMethod.Instance = new DevOperateRelevantMethod("127.0.0.1");
            link.StartTCP("127.0.0.1");
            Assert.NotNull(link.GetConnection("127.0.0.1").Result);
            DevRelatedInfo rel = new DevRelatedInfo { ip = "127.0.0.1", guid = "amp", proid = _device.ProductID, addr = _device.DevAddr };
            Dictionaries.curDevRelatedInfo["amp"] = rel;
            Dictionaries.curDevMess = new DevMess { DevGuid = "amp", MainGain = new ProGain { Gain = new Gain() } };

            ALMainGainViewModel panel = new ALMainGainViewModel();
            panel.GainValue.Gain.TextChangedCommand.Execute("-6.5");

            byte[] kept = null;
            for (int i = 0; i < 100 && !_device.Kept.TryGetValue(CFunIndex.AMP_DEVICE_GAIN, out kept); i++)
                Thread.Sleep(50);
            Assert.NotNull(kept);
            Assert.Equal(-6.5f, BitConverter.ToSingle(kept, 0));
        }
    }
}
