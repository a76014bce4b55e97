using Calvonia.Modules.ViewModels;
using DevOperate;
using DeviceStandIn;
using Mconsole.Modules.ViewModels;
using Mconsole.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Xunit;

namespace Mconsole.Tests.Modules
{
    /// <summary>
    /// The matrix panels (input/output matrix, output mask) and the conference panels (echo
    /// canceller, feedback) against the device stand-in on loopback.
    /// </summary>
    public class MixPanelTests : LinkedPanelTest
    {
        /// <summary>The last block the device kept under fun, once done says it is the awaited one.</summary>
        byte[] Kept(CFunIndex fun, Func<byte[], bool> done = null)
        {
            byte[] kept = null;
            for (int i = 0; i < 100 && !(_device.Kept.TryGetValue(fun, out kept) && (done == null || done(kept))); i++)
                Thread.Sleep(50);
            return kept;
        }

        static Dictionary<string, ProChanel_Name_Set> Names(params string[] names) =>
            names.ToDictionary(n => n, n => new ProChanel_Name_Set { Chanel_Name_Set = new Chanel_Name_Set { NameText = n } });

        [Fact]
        public void CrosspointsShowTheDeviceStateAndClearReachesTheDevice()
        {
            // Two inputs by two outputs; only input 1 to output 2 (crosspoint 1) is routed.
            Dictionary<string, ProMixer> points = Enumerable.Range(0, 4).ToDictionary(n => "M" + n, n =>
                new ProMixer { DevModule = new DevModule { Index = (ushort)(10 + n) }, Mixer = new Mixer { Gain = -6, Mute = (byte)(n == 1 ? 0 : 1) } });
            CSysMess.CurMess = new DevMess { DevGuid = "dsp", MixerList = points, In_ChannelNames = Names("Mic1", "Mic2"), Out_ChannelNames = Names("Spk1", "Spk2") };

            In_Out_MatrixMixViewModel panel = new In_Out_MatrixMixViewModel();
            Assert.Equal(new[] { "Off", "On", "Off", "Off" }, panel.In_MatrixMixList.SelectMany(r => r.MixerChannelCollection).Select(c => c.Mute));
            Assert.Equal(new[] { "Mic1", "Mic2" }, panel.In_MatrixMixList.Select(r => r.Title));
            Assert.Equal(new[] { "Spk1", "Spk2" }, panel.Out_ColumnTitleList.Select(t => t.Title));

            panel.ClearCommand.Execute();

            Assert.All(points.Values, p => Assert.Equal(1, p.Mixer.Mute));
            Assert.All(panel.In_MatrixMixList.SelectMany(r => r.MixerChannelCollection), c => Assert.Equal("Off", c.Mute));
            byte[] kept = Kept(CFunIndex.FUN_MIXER_SET, k => BitConverter.ToUInt16(k, 0) == 13);
            Assert.Equal(13, BitConverter.ToUInt16(kept, 0));
            Assert.Equal(-6f, BitConverter.ToSingle(kept, 4));
            Assert.Equal(1, kept[8]);
        }

        [Fact]
        public void AMatrixCellClickSendsThatCrosspoint()
        {
            // Two inputs by two outputs, none routed; crosspoint n is input n / 2 to output n % 2.
            Dictionary<string, ProMixer> points = Enumerable.Range(0, 4).ToDictionary(n => "M" + n, n =>
                new ProMixer { DevModule = new DevModule { Index = (ushort)(10 + n) }, Mixer = new Mixer { Mute = 1 } });
            CSysMess.CurMess = new DevMess { DevGuid = "dsp", MixerList = points, In_ChannelNames = Names("Mic1", "Mic2"), Out_ChannelNames = Names("Spk1", "Spk2") };

            In_Out_MatrixMixViewModel panel = new In_Out_MatrixMixViewModel();
            // The output grid's row Spk1, column Mic2: input 2 to output 1.
            panel.MuteCommand.Execute(panel.Out_MatrixMixList[0].MixerChannelCollection[1]);

            Assert.Equal(0, points["M2"].Mixer.Mute);
            Assert.Equal(new[] { "Off", "Off", "On", "Off" }, panel.In_MatrixMixList.SelectMany(r => r.MixerChannelCollection).Select(c => c.Mute));
            byte[] kept = null;
            for (int i = 0; i < 100 && !_device.Blocks.TryGetValue((CFunIndex.FUN_MIXER_SET, 12), out kept); i++)
                Thread.Sleep(50);
            Assert.NotNull(kept);
            Assert.Equal(0, kept[8]);
        }

        [Fact]
        public void MaskSlotsShowTheDeviceMaskAndAClickSendsIt()
        {
            ProMixerMask mask = new ProMixerMask { Mask = new MixerMask { Mark = new byte[] { 0, 1, 0, 0 } } };
            CSysMess.CurMess = new DevMess { DevGuid = "dsp-mask", MixerList = new Dictionary<string, ProMixer>(), MixerMaskList = new Dictionary<string, ProMixerMask> { ["M"] = mask } };

            MixerMaskViewModel panel = new MixerMaskViewModel();
            Assert.Equal(new[] { "Off", "On", "Off", "Off" }, panel.MixerList.Select(m => m.Mute));

            panel.MuteCommand.Execute(panel.MixerList[2]);
            Assert.Equal(new byte[] { 0, 1, 1, 0 }, Kept(CFunIndex.FUN_MIXER_MASK_SET, k => k[2] == 1).Take(4));

            panel.ClearCommand.Execute();
            Assert.All(panel.MixerList, m => Assert.Equal("Off", m.Mute));
            Assert.Equal(new byte[4], Kept(CFunIndex.FUN_MIXER_MASK_SET, k => k[1] == 0).Take(4));

            // The device read again (same device, new mask block): a new panel shows the new mask.
            CSysMess.CurMess = new DevMess { DevGuid = "dsp-mask", MixerList = new Dictionary<string, ProMixer>(), MixerMaskList = new Dictionary<string, ProMixerMask> { ["M"] = new ProMixerMask { Mask = new MixerMask { Mark = new byte[] { 1, 0 } } } } };
            Assert.Equal(new[] { "On", "Off" }, new MixerMaskViewModel().MixerList.Select(m => m.Mute));
        }

        [Fact]
        public void AecLevelSetOnThePanelReachesTheDevice()
        {
            CSysMess.CurMess = new DevMess { AEC_Level_Set = new ProAEC_Level_Set { Level = new AEC_Level_Set { Level = 1 } } };

            AECViewModel panel = new AECViewModel();
            panel.Level_Set.Level.Level = 3;
            panel.AECLevelSelectionChanged.Execute();

            Assert.Equal((byte?)3, Kept(CFunIndex.FUN_AEC_LEVEL_SET)?[0]);
        }

        [Fact]
        public void AnAecOutputClickSwitchesThatMixersMuteOnTheDevice()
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
        public void AnAncAfcSwitchReachesTheDeviceOnce()
        {
            ProAI_AFCANS afc = new ProAI_AFCANS { AI_AFCANS = new AI_AFCANS { Level = 5 } };
            CSysMess.CurMess = new DevMess { AI_AFC = afc };

            new ANCViewModel().AI_AFC_Click.Execute();

            Assert.Equal(new byte[] { 1, 5 }, Kept(CFunIndex.FUN_AI_SET)?.Take(2));
            Thread.Sleep(300);
            Assert.Equal(1, _device.SetCount[CFunIndex.FUN_AI_SET]);
        }

        [Fact]
        public void AnAutoMixGainEditReachesTheDeviceOnce()
        {
            AutoMix_Out_Set out_Set = new AutoMix_Out_Set { Slope = 2 };
            CSysMess.CurMess = new DevMess { AutoMixOut = new ProAutoMix_Out_Set { Mixer = out_Set } };

            new AutoMixViewModel().Dispose(); // a panel opened and closed before
            new AutoMixViewModel();
            out_Set.Out_Gain = -12;
            out_Set.ValueChangedCommand.Execute(null);

            byte[] kept = Kept(CFunIndex.FUN_AUTOMIX_OUT_SET);
            Assert.Equal(2f, BitConverter.ToSingle(kept, 0));
            Assert.Equal(-12f, BitConverter.ToSingle(kept, 4));
            Thread.Sleep(300);
            Assert.Equal(1, _device.SetCount[CFunIndex.FUN_AUTOMIX_OUT_SET]);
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
