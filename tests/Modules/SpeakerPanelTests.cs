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
    /// The speaker panel against the device stand-in on loopback.
    /// </summary>
    public class SpeakerPanelTests : LinkedPanelTest
    {
        [Fact]
        public void ASpeakersGainSetOnThePanelReachesTheDevice()
        {
            ProGain spk1 = new ProGain { Gain = new Gain { Value = -3 } }, spk2 = new ProGain { Gain = new Gain() };
            CSysMess.CurMess = new DevMess { Gain_Spk_List = new Dictionary<string, ProGain> { ["Spk1"] = spk1, ["Spk2"] = spk2 } };

            SpeakerViewModel panel = new SpeakerViewModel("SpeakerSpk1");
            Assert.Equal(new[] { "Spk1", "Spk2" }, new[] { panel.SpeakerList[0].Channal, panel.SpeakerList[1].Channal });
            panel.SpeakerList[1].GainValue.Gain.Value = -12.5f;
            panel.FunctionCommand.Execute(panel.SpeakerList[1]);

            byte[] kept = null;
            for (int i = 0; i < 100 && !_device.Kept.TryGetValue(CFunIndex.FUN_GAIN_SET, out kept); i++)
                Thread.Sleep(50);
            Assert.NotNull(kept);
            Assert.Equal(-12.5f, BitConverter.ToSingle(kept, 0));
        }
    }
}
