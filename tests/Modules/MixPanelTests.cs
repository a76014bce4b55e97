using Calvonia.Modules.ViewModels;
using DevOperate;
using Mconsole.Modules.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace Mconsole.Tests.Modules
{
    /// <summary>
    /// The matrix panels (input/output matrix, output mask) and the conference panels (echo
    /// canceller, feedback, automatic mixer) on the device the home screen builds (two inputs by two
    /// outputs), against the device stand-in on loopback. Values set on the device's blocks before a
    /// panel opens are the state the device holds.
    /// </summary>
    public class MixPanelTests : HomeDeviceTest
    {
        /// <summary>The block's data as the stand-in keeps it (after its module index and length).</summary>
        byte[] Data(CFunIndex fun, ProBase block, Func<byte[], bool> awaited) => Kept(fun, block, k => awaited(k.Skip(4).ToArray())).Skip(4).ToArray();

        /// <summary>The device's crosspoints, input by input: crosspoint n is input n / 2 to output n % 2.</summary>
        static List<ProMixer> Crosspoints(params byte[] mutes)
        {
            List<ProMixer> points = Mess.MixerList.Values.ToList();
            // The mutes are taken by position, so the call needs one entry per crosspoint (four on
            // this device); a shorter array throws.
            for (int n = 0; n < points.Count; n++) points[n].Mixer.Mute = mutes[n];
            return points;
        }

        [Fact]
        public void CrosspointsShowTheDeviceStateAndClearReachesTheDevice()
        {
            // Only input 1 to output 2 (crosspoint 1) is routed.
            List<ProMixer> points = Crosspoints(1, 0, 1, 1);
            Mess.In_ChannelNames["In1"].channel_name = "Mic1";
            Mess.Out_ChannelNames["Out2"].channel_name = "Spk2";

            In_Out_MatrixMixViewModel panel = new In_Out_MatrixMixViewModel();
            // A mute byte of 0 shows as "On" and 1 as "Off", so crosspoint 1 (input 1 to output 2)
            // is the only routed cell.
            Assert.Equal(new[] { "Off", "On", "Off", "Off" }, panel.In_MatrixMixList.SelectMany(r => r.MixerChannelCollection).Select(c => c.Mute));
            Assert.Equal("Mic1", panel.In_MatrixMixList[0].Title);
            Assert.Equal("Spk2", panel.Out_ColumnTitleList[1].Title);

            panel.ClearCommand.Execute();

            Assert.All(points, p => Assert.Equal(1, p.Mixer.Mute));
            Assert.All(panel.In_MatrixMixList.SelectMany(r => r.MixerChannelCollection), c => Assert.Equal("Off", c.Mute));
            // Byte 4 of the mixer data holds the mute. Crosspoint 1 is the only one the clear
            // changed (0 to 1), so its frame is the one awaited.
            Assert.Equal(1, Data(CFunIndex.FUN_MIXER_SET, points[1], d => d[4] == 1)[4]);
        }

        [Fact]
        public void AMatrixCellClickSendsThatCrosspointOnce()
        {
            List<ProMixer> points = Crosspoints(1, 1, 1, 1);

            In_Out_MatrixMixViewModel panel = new In_Out_MatrixMixViewModel();
            // The output grid's row of output 1, column of input 2: crosspoint 2.
            panel.MuteCommand.Execute(panel.Out_MatrixMixList[0].MixerChannelCollection[1]);

            // By the n / 2, n % 2 rule, crosspoint 2 is input 2 (2 / 2 = 1) to output 1 (2 % 2 =
            // 0). The click moves its mute from 1 to 0.
            Assert.Equal(0, points[2].Mixer.Mute);
            // The input grid reads input by input, so the cell the output grid clicked is the
            // third one here.
            Assert.Equal(new[] { "Off", "Off", "On", "Off" }, panel.In_MatrixMixList.SelectMany(r => r.MixerChannelCollection).Select(c => c.Mute));
            Data(CFunIndex.FUN_MIXER_SET, points[2], d => d[4] == 0);
            Assert.Equal(1, Frames(CFunIndex.FUN_MIXER_SET));
        }

        [Fact]
        public void MaskSlotsShowTheDeviceMaskAndAClickSendsIt()
        {
            ProMixerMask mask = Mess.MixerMaskList.Values.Single();
            mask.Mask.Mark = new byte[] { 0, 1 };

            MixerMaskViewModel panel = new MixerMaskViewModel();
            Assert.Equal(new[] { "Off", "On" }, panel.MixerList.Select(m => m.Mute));

            panel.MuteCommand.Execute(panel.MixerList[0]);
            // Slot 0 went from 0 to 1 and slot 1 was already 1. Take(2) keeps just the two slot
            // bytes.
            Assert.Equal(new byte[] { 1, 1 }, Data(CFunIndex.FUN_MIXER_MASK_SET, mask, d => d[0] == 1).Take(2));

            panel.ClearCommand.Execute();
            Assert.All(panel.MixerList, m => Assert.Equal("Off", m.Mute));
            // new byte[2] is the two zeros the clear leaves.
            Assert.Equal(new byte[2], Data(CFunIndex.FUN_MIXER_MASK_SET, mask, d => d[1] == 0).Take(2));

            // The device's mask read again: a new panel shows it.
            mask.Mask.Mark = new byte[] { 1, 0 };
            // Each new panel reads Mark from the block, so it shows the changed slots.
            Assert.Equal(new[] { "On", "Off" }, new MixerMaskViewModel().MixerList.Select(m => m.Mute));
        }

        [Fact]
        public void AecLevelSetOnThePanelReachesTheDevice()
        {
            AECViewModel panel = new AECViewModel();
            panel.Level_Set.Level.Level = 3;
            panel.AECLevelSelectionChanged.Execute();

            Data(CFunIndex.FUN_AEC_LEVEL_SET, Mess.AEC_Level_Set, d => d[0] == 3);
        }

        [Fact]
        public void AnAecOutputClickSwitchesThatMixersMuteOnTheDevice()
        {
            ProMixer out2 = Mess.AEC_MixerList["Out2"];

            AECViewModel panel = new AECViewModel();
            panel.OutClick.Execute(panel.Aec_Out_List.Single(m => m.Channal == "Out2").Mixer);

            // Only the clicked output's mixer changes: Out2 goes to 1 while Out1 stays at 0.
            Assert.Equal(1, out2.Mixer.Mute);
            Data(CFunIndex.FUN_MIXER_SET, out2, d => d[4] == 1);
            Assert.Equal(0, Mess.AEC_MixerList["Out1"].Mixer.Mute);
        }

        [Fact]
        public void AnAncAfcSwitchReachesTheDeviceOnce()
        {
            Mess.AI_AFC.AI_AFCANS.Level = 5;

            new ANCViewModel().AI_AFC_Click.Execute();

            // Byte 0 is the switch, now 1; byte 1 carries the level of 5 set before the click.
            Data(CFunIndex.FUN_AI_SET, Mess.AI_AFC, d => d[0] == 1 && d[1] == 5);
            Assert.Equal(1, Frames(CFunIndex.FUN_AI_SET));
        }

        [Fact]
        public void AnAutoMixGainEditReachesTheDeviceOnce()
        {
            AutoMix_Out_Set out_Set = Mess.AutoMixOut.Mixer;
            out_Set.Slope = 2;

            // A panel that was disposed and a live one both exist. A single frame below shows that
            // only the live one sends.
            new AutoMixViewModel().Dispose(); // a panel opened and closed before
            new AutoMixViewModel();
            out_Set.Out_Gain = -12;
            out_Set.ValueChangedCommand.Execute(null);

            byte[] data = Data(CFunIndex.FUN_AUTOMIX_OUT_SET, Mess.AutoMixOut, d => BitConverter.ToSingle(d, 4) == -12);
            // The output data holds the slope as a float at offset 0 and the gain at offset 4.
            Assert.Equal(2f, BitConverter.ToSingle(data, 0));
            Assert.Equal(1, Frames(CFunIndex.FUN_AUTOMIX_OUT_SET));
        }

        [Fact]
        public void FeedbackLevelGoesToTheChannelSelectedOnThePanel()
        {
            AFCViewModel panel = new AFCViewModel();
            panel.SelectModel = panel.AFCList[1];
            panel.Level2Command.Execute();

            // Level 2 went to the channel of the selected row, In2, not to In1.
            Assert.Equal(0u, Mess.FeedBackLevelList["In1"].FeedBackLevel.Level);
            Assert.True(panel.AFCList[1].IsLevel2Selected);
            Data(CFunIndex.FUN_FEEDBACK_LEVEL_SET, Mess.FeedBackLevelList["In2"], d => BitConverter.ToUInt32(d, 0) == 2);
        }
    }
}
