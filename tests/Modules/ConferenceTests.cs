using Calvonia.Modules.ViewModels;
using DevOperate;
using DeviceStandIn;
using Mconsole.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Xunit;

namespace Mconsole.Tests.Modules
{
    /// <summary>
    /// The conference panels (echo canceller, feedback) against the device stand-in on loopback.
    /// </summary>
    public class ConferenceTests : IDisposable
    {
        readonly StandInDevice _device = new StandInDevice();

        public ConferenceTests()
        {
            _device.Start(0, 0, 0);
            DevOperateRelevantMethod.DevicePort = _device.TcpPort;
            DevOperateRelevantMethod link = DevOperateRelevantMethod.Instance = new DevOperateRelevantMethod("127.0.0.1");
            link.StartTCP("127.0.0.1");
            Assert.NotNull(link.GetConnection("127.0.0.1").Result);
            CSysMess.CurDevRel = new DevRelatedInfo { ip = "127.0.0.1", guid = "dsp", proid = _device.ProductID, addr = _device.DevAddr };
        }

        public void Dispose()
        {
            CSysMess.CurDevRel = null;
            CSysMess.CurMess = null;
            DevOperateRelevantMethod.Instance.Dispose();
            _device.Dispose();
        }

        byte[] Kept(CFunIndex fun)
        {
            byte[] kept = null;
            for (int i = 0; i < 100 && !_device.Kept.TryGetValue(fun, out kept); i++)
                Thread.Sleep(50);
            return kept;
        }

        [Fact]
        public void LevelSetOnThePanelReachesTheDevice()
        {
            CSysMess.CurMess = new DevMess { AEC_Level_Set = new ProAEC_Level_Set { Level = new AEC_Level_Set { Level = 1 } } };

            AECViewModel panel = new AECViewModel();
            panel.Level_Set.Level.Level = 3;
            panel.AECLevelSelectionChanged.Execute();

            Assert.Equal((byte?)3, Kept(CFunIndex.FUN_AEC_LEVEL_SET)?[0]);
        }

        [Fact]
        public void AnOutputClickSwitchesThatMixersMuteOnTheDevice()
        {
            ProMixer out2 = new ProMixer { DevModule = new DevModule { Index = 7 }, Mixer = new Mixer { Mute = 1 } };
            CSysMess.CurMess = new DevMess { AEC_MixerList = new Dictionary<string, ProMixer> { ["Out1"] = new ProMixer { Mixer = new Mixer() }, ["Out2"] = out2 } };

            AECViewModel panel = new AECViewModel();
            panel.OutClick.Execute(panel.Aec_Out_List.Single(m => m.Channal == "Out2").Mixer);

            Assert.Equal(0, out2.Mixer.Mute);
            byte[] kept = Kept(CFunIndex.FUN_MIXER_SET);
            Assert.Equal(7, BitConverter.ToUInt16(kept, 0));
            Assert.Equal(0, kept[8]);
        }

        [Fact]
        public void FeedbackLevelGoesToTheChannelSelectedOnThePanel()
        {
            Dictionary<string, ProFeedBackLevel> levels = new[] { "In1", "In2" }.ToDictionary(k => k, k => new ProFeedBackLevel { FeedBackLevel = new FeedBackLevel { Level = 1 } });
            CSysMess.CurMess = new DevMess { FeedBackList = levels.ToDictionary(l => l.Key, l => new ProFeedBack { FeedBack = new FeedBack() }), FeedBackLevelList = levels };

            AFCViewModel panel = new AFCViewModel();
            panel.SelectModel = panel.AFCList[1];
            panel.Level2Command.Execute();

            Assert.Equal(1u, levels["In1"].FeedBackLevel.Level);
            Assert.True(panel.AFCList[1].IsLevel2Selected);
            Assert.Equal(2u, BitConverter.ToUInt32(Kept(CFunIndex.FUN_FEEDBACK_LEVEL_SET), 0));
        }
    }
}
