using DevOperate;
using DeviceStandIn;
using Mconsole.Modules.ViewModels;
using Mconsole.Services;
using System;
using System.Collections.Generic;
using System.Threading;
using Xunit;

namespace Mconsole.Tests.Modules
{
    /// <summary>
    /// The compressor panel (the RMS dynamics panel the expander shares) against the device stand-in on loopback.
    /// </summary>
    public class CompressorTests : LinkedPanelTest
    {
        [Fact]
        public void ThresholdSetOnThePanelReachesTheDevice()
        {
            ProRmsDrc out1 = new ProRmsDrc { RmsDrc = new RmsDrc() }, out2 = new ProRmsDrc { RmsDrc = new RmsDrc() };
            CSysMess.CurMess = new DevMess
            {
                Comp_Out_List = new Dictionary<string, ProRmsDrc> { ["Out1"] = out1, ["Out2"] = out2 },
                ExtendList = new Dictionary<string, ProRmsDrc> { ["Out2"] = new ProRmsDrc { RmsDrc = new RmsDrc() } },
            };

            ExtenderViewModel panel = new ExtenderViewModel("CompressorOut2", Enum_Channel_Type.Out);
            panel.Threshold = -30;

            Assert.Equal(-30f, out2.RmsDrc.Thrd);
            Assert.Equal(0f, out1.RmsDrc.Thrd);
            byte[] kept = null;
            for (int i = 0; i < 100 && !_device.Kept.TryGetValue(CFunIndex.FUN_COMPRESSOR_SET, out kept); i++)
                Thread.Sleep(50);
            Assert.NotNull(kept);
            Assert.Equal(-30f, BitConverter.ToSingle(kept, 0));
            Assert.False(_device.Kept.ContainsKey(CFunIndex.FUN_EXTENDER_SET));
        }
    }
}
