using Charts;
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
        public void AChartMoveSendsThePointedThresholdInOneFrame()
        {
            NoiseGateViewModel panel = new NoiseGateViewModel("NoiseGate" + TileKey("GainProcessView", "IN|2"));
            // NoiseGateView's chart (200 high, here 200 wide) spans the gate block's threshold range
            // on both axes; a drag to (150, 50) hands the view the point in dB, which sets both pins,
            // attack then release (the chart itself is a WPF canvas: its mapping step, DrcRange, runs here).
            RmsDrc range = Mess.NoiseGateList["In2"].RmsDrc;
            panel.ChangeAttackThrd = (int)DrcRange.Value(150, 200, range.MinThreshold, range.MaxThreshold);
            panel.ChangeReleaseThrd = (int)DrcRange.Value(200 - 50, 200, range.MinThreshold, range.MaxThreshold);

            ProRmsDrc in2 = Mess.NoiseGateList["In2"];
            byte[] kept = Kept(CFunIndex.FUN_NOISEGATE_SET, in2, k => true);
            Assert.Equal(-25f, BitConverter.ToSingle(kept, 4));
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
