/*
 * Checks the output gain panel against the device that HomeDeviceTest builds. A typed gain and a
 * Reset on the clicked strip each send one gain frame for that strip's module, and the other strip
 * gets none.
 */
using DevOperate;
using Mconsole.Commom.Enums;
using Mconsole.Modules.ViewModels;
using System;
using System.Linq;
using Xunit;

namespace Mconsole.Tests.Modules
{
    /// <summary>
    /// The output gain view's strips (OutGainView) on the device the home screen builds,
    /// against the device stand-in on loopback.
    /// </summary>
    public class OutGainTests : HomeDeviceTest
    {
        [Fact]
        public void ResetSendsZeroDecibelsForTheStripClicked()
        {
            ProGain out1 = Mess.Gain_Out_List["Out1"], out2 = Mess.Gain_Out_List["Out2"];
            OutGainViewModel panel = new OutGainViewModel();
            Assert.Equal(new[] { "Out1", "Out2" }, panel.OutPutGainList.Select(p => p.channel));
            out2.Gain.Value = -9;
            panel.TypedGainCommand.Execute(out2);
            // The gain frame holds the value as a float at offset 4.
            Kept(CFunIndex.FUN_GAIN_SET, out2, k => BitConverter.ToSingle(k, 4) == -9);

            // Selecting a strip marks only that one, so Reset acts on it alone.
            panel.SelectChannelCommand.Execute("Out2"); // the strip's click
            Assert.Equal(new[] { false, true }, panel.OutPutGainList.Select(p => p.IsSelected));
            panel.FuncCommand.Execute(EnumFunction.Reset);
            Kept(CFunIndex.FUN_GAIN_SET, out2, k => BitConverter.ToSingle(k, 4) == 0);
            Assert.Equal(0f, out2.Gain.Value);
            // Two gain frames in all: the typed -9 and the reset to 0.
            Assert.Equal(2, Frames(CFunIndex.FUN_GAIN_SET));
            // The device keeps blocks by function and module index, and Out1's module never
            // received one.
            Assert.False(_device.Blocks.ContainsKey((CFunIndex.FUN_GAIN_SET, out1.DevModule.Index)));
        }
    }
}
