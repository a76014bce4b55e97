using DevOperate;
using Mconsole.Modules.ViewModels;
using System;
using Xunit;

namespace Mconsole.Tests.Modules
{
    /// <summary>
    /// The noise gate panel on the device the home screen builds, against the device stand-in on loopback.
    /// The gate tile draws a WPF curve, so the channel key is the one its bar's gain tile hands.
    /// </summary>
    public class NoiseGateTests : HomeDeviceTest
    {
        [Fact]
        public void AChartMoveSendsTheClampedGateInOneFrame()
        {
            NoiseGateViewModel panel = new NoiseGateViewModel("NoiseGate" + TileKey("GainProcessView", "IN|2"));
            // A move of the chart's point sets both pins, attack then release.
            panel.ChangeAttackThrd = -300;
            panel.ChangeReleaseThrd = -60;

            ProRmsDrc in2 = Mess.NoiseGateList["In2"];
            Assert.Equal(-100f, in2.RmsDrc.Thrd);
            byte[] kept = Kept(CFunIndex.FUN_NOISEGATE_SET, in2, k => true);
            Assert.Equal(-100f, BitConverter.ToSingle(kept, 4));
            Assert.Equal(1, Frames(CFunIndex.FUN_NOISEGATE_SET));
        }

        [Fact]
        public void AChannelPickedInTheListShowsItsNameAndThreshold()
        {
            Mess.NoiseGateList["In1"].RmsDrc.Thrd = -40;
            NoiseGateViewModel panel = new NoiseGateViewModel("NoiseGate" + TileKey("GainProcessView", "IN|2"));
            panel.SelectModel = panel.NoiseGateList[0];
            Assert.Equal("In1", panel.ChannelName);
            Assert.Equal(-40, panel.AttackThrd);
        }
    }
}
