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
    /// The echo canceller panel against the device stand-in on loopback.
    /// </summary>
    public class AECTests : IDisposable
    {
        readonly StandInDevice _device = new StandInDevice();

        public AECTests()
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
    }
}
