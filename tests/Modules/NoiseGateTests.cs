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
    /// The noise gate panel against the device stand-in on loopback.
    /// </summary>
    public class NoiseGateTests : LinkedPanelTest
    {
        [Fact]
        public void ThresholdSetOnThePanelReachesTheDevice()
        {
            ProRmsDrc in1 = new ProRmsDrc { RmsDrc = new RmsDrc() }, in2 = new ProRmsDrc { RmsDrc = new RmsDrc() };
            CSysMess.CurMess = new DevMess { NoiseGateList = new Dictionary<string, ProRmsDrc> { ["In1"] = in1, ["In2"] = in2 } };

            NoiseGateViewModel panel = new NoiseGateViewModel("NoiseGateIn2");
            panel.AttackThrd = -40;
            panel.ChangeAttackThrd = -300;

            Assert.Equal(-100f, in2.RmsDrc.Thrd);
            Assert.Equal(0f, in1.RmsDrc.Thrd);
            byte[] kept = null;
            // Both changes send a frame; wait for the second (clamped) one.
            for (int i = 0; i < 100 && !(_device.Kept.TryGetValue(CFunIndex.FUN_NOISEGATE_SET, out kept) && BitConverter.ToSingle(kept, 0) == -100f); i++)
                Thread.Sleep(50);
            Assert.NotNull(kept);
            Assert.Equal(-100f, BitConverter.ToSingle(kept, 0));
        }
    }
}
