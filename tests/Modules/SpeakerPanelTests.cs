using DevOperate;
using Mconsole.Modules.ViewModels;
using System;
using System.Linq;
using Xunit;

namespace Mconsole.Tests.Modules
{
    /// <summary>
    /// The speaker panel on the device the home screen builds, against the device stand-in on loopback.
    /// </summary>
    public class SpeakerPanelTests : HomeDeviceTest
    {
        [Fact]
        public void ASpeakersGainSetOnThePanelReachesTheDeviceOnce()
        {
            SpeakerViewModel panel = new SpeakerViewModel("Speaker" + TileKey("SpeakerProcessView", "OUT|1"));
            Assert.Equal(new[] { "Spk1", "Spk2" }, panel.SpeakerList.Select(r => r.Channal));
            panel.SpeakerList[1].GainValue.Gain.Value = -12.5f;
            panel.FunctionCommand.Execute(panel.SpeakerList[1]);

            Kept(CFunIndex.FUN_GAIN_SET, Mess.Gain_Spk_List["Spk2"], k => BitConverter.ToSingle(k, 4) == -12.5f);
            Assert.Equal(1, Frames(CFunIndex.FUN_GAIN_SET));
        }
    }
}
