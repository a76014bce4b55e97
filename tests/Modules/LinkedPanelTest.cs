using DevOperate;
using DeviceStandIn;
using Mconsole.Services;
using System;
using Xunit;

namespace Mconsole.Tests.Modules
{
    /// <summary>
    /// A panel test against the device stand-in on loopback: the program's link connected to it
    /// over TCP and the stand-in made the current device, as the device menu does.
    /// </summary>
    public abstract class LinkedPanelTest : IDisposable
    {
        protected readonly StandInDevice _device = new StandInDevice();

        /// <param name="productId">The device's product id (the stand-in's own when not given).</param>
        protected LinkedPanelTest(uint? productId = null)
        {
            _device.ProductID = productId ?? _device.ProductID;
            _device.Start(0, 0, 0);
            DevOperateRelevantMethod.DevicePort = _device.TcpPort;
            DevOperateRelevantMethod link = DevOperateRelevantMethod.Instance = new DevOperateRelevantMethod("127.0.0.1");
            link.StartTCP("127.0.0.1");
            Assert.NotNull(link.GetConnection("127.0.0.1").Result);
            CSysMess.CurDevRel = new DevRelatedInfo { ip = "127.0.0.1", guid = "dsp", proid = _device.ProductID, addr = _device.DevAddr };
        }

        public virtual void Dispose()
        {
            CSysMess.CurDevRel = null;
            CSysMess.CurMess = null;
            DevOperateRelevantMethod.Instance.Dispose();
            _device.Dispose();
        }
    }
}
