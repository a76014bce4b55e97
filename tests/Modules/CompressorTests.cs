using Charts;
using DevOperate;
using Mconsole.Modules.ViewModels;
using System;
using System.Linq;
using Xunit;

namespace Mconsole.Tests.Modules
{
    /// <summary>
    /// The compressor panel (the RMS dynamics panel the expander shares) on the device the home screen
    /// builds: a channel picked in the list shows and takes the threshold of a chart move, in one
    /// frame. The dynamics tiles draw a WPF curve, so the channel key is the one its bar's gain tile
    /// hands.
    /// </summary>
    public class CompressorTests : HomeDeviceTest
    {
        [Fact]
        public void ACompressorPickedInTheListTakesTheThresholdInOneFrame()
        {
            ExtenderViewModel panel = new ExtenderViewModel("Compressor" + TileKey("GainProcessView", "OUT|2"), Enum_Channel_Type.Out);
            panel.SelectModel = panel.ExtenderList.Single(m => m.Channal == "Out1");
            Assert.Equal("Out1", panel.ChannelName);
            // CompressorView's chart spans the block's threshold range along X: a drag to X = 50 of its
            // 200 is the threshold the view hands Chart_PointMoved (a WPF point), which sets Threshold.
            RmsDrc range = Mess.Comp_Out_List["Out1"].RmsDrc;
            panel.Threshold = (float)DrcRange.Value(50, 200, range.MinThreshold, range.MaxThreshold);

            ProRmsDrc out1 = Mess.Comp_Out_List["Out1"];
            byte[] kept = Kept(CFunIndex.FUN_COMPRESSOR_SET, out1, k => true);
            Assert.Equal(-69.5f, BitConverter.ToSingle(kept, 4));
            Assert.Equal(1, Frames(CFunIndex.FUN_COMPRESSOR_SET));
            Assert.False(_device.SetCount.ContainsKey(CFunIndex.FUN_EXTENDER_SET));
        }
    }
}
