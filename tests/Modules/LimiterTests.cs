using Charts;
using DevOperat;
using DevOperate;
using Mconsole.Modules.ViewModels;
using System;
using System.Linq;
using Xunit;

namespace Mconsole.Tests.Modules
{
    /// <summary>
    /// The limiter panel on the device the home screen builds: a channel picked in its list takes the
    /// threshold of a chart move. The limiter tile draws a WPF curve, so the channel key is the one its bar's gain tile hands.
    /// </summary>
    public class LimiterTests : HomeDeviceTest
    {
        [Fact]
        public void AChannelPickedInTheListTakesTheThresholdInOneFrame()
        {
            LimiterViewModel panel = new LimiterViewModel("Limiter" + TileKey("GainProcessView", "OUT|2"));
            panel.SelectModel = panel.LimiterList.Single(m => m.Channal == "Out1");
            // LimiterView's chart spans the block's threshold range along X: a drag to X = 100 of its
            // 200 is the threshold the view hands Chart_PointMoved, which takes a WPF point, so the
            // move's threshold setter takes it here.
            PeakDrc range = Mess.ClipList["Out1"].PeakDrc;
            panel.ChangeAttack = (int)DrcRange.Value(100, 200, range.MinThreshold, range.MaxThreshold);

            ProPeakDrc out1 = Mess.ClipList["Out1"];
            byte[] kept = Kept(CFunIndex.FUN_LIMITER_SET, out1, k => true);
            Assert.Equal(-49f, BitConverter.ToSingle(kept, 4));
            Assert.Equal(0f, Mess.ClipList["Out2"].PeakDrc.Thrd);
            Assert.Equal(1, Frames(CFunIndex.FUN_LIMITER_SET));
        }

    }
}
