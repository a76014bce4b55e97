using DevOperate;
using Mconsole.Modules.ViewModels;
using System;
using System.Linq;
using Xunit;

namespace Mconsole.Tests.Modules
{
    /// <summary>
    /// The compressor panel (the RMS dynamics panel the expander shares) on the device the home screen
    /// builds: a channel picked in the list shows and takes the threshold set, in one frame. The
    /// dynamics tiles draw a WPF curve, so the channel key is the one its bar's gain tile hands.
    /// </summary>
    public class CompressorTests : HomeDeviceTest
    {
        [Fact]
        public void ACompressorPickedInTheListTakesTheThresholdInOneFrame()
        {
            ExtenderViewModel panel = new ExtenderViewModel("Compressor" + TileKey("GainProcessView", "OUT|2"), Enum_Channel_Type.Out);
            panel.SelectModel = panel.ExtenderList.Single(m => m.Channal == "Out1");
            Assert.Equal("Out1", panel.ChannelName);
            panel.Threshold = -30;

            ProRmsDrc out1 = Mess.Comp_Out_List["Out1"];
            byte[] kept = Kept(CFunIndex.FUN_COMPRESSOR_SET, out1, k => true);
            Assert.Equal(-30f, BitConverter.ToSingle(kept, 4));
            Assert.Equal(1, Frames(CFunIndex.FUN_COMPRESSOR_SET));
            Assert.False(_device.SetCount.ContainsKey(CFunIndex.FUN_EXTENDER_SET));
        }
    }
}
