/*
 * Panels are built directly for the channel key that TileKey gives for a view and tile. Kept(fun,
 * block, predicate) waits until the device holds a payload for that block that matches the
 * predicate and returns it. Frames(fun) counts the frames received for a function. Several tests
 * open a second panel on the same channel and then check that a single edit still sends exactly
 * one frame.
 */
using DevOperate;
using Mconsole.Modules.Models.FunctionModule;
using Mconsole.Modules.ViewModels;
using System;
using System.Linq;
using System.Threading;
using Xunit;

namespace Mconsole.Tests.Modules
{
    /// <summary>
    /// The input and output panels' gains, modes and test signal on the device the home screen
    /// builds, against the device stand-in on loopback.
    /// </summary>
    public class ChannelIoTests : HomeDeviceTest
    {
        /// <summary>An opened panel asks the device for its gains; its answers land within moments, and an
        /// edit typed before then would be overwritten by them (a user types long after).</summary>
        static void ReadsSettle() => Thread.Sleep(300);

        /// <summary>
        /// A gain payload starts with a 4-byte prefix, and the gain follows at byte 4 as a float.
        /// </summary>
        static float Gain(byte[] kept) => BitConverter.ToSingle(kept, 4);

        [Fact]
        public void AGainTypedIntoTheInputPanelReachesTheDeviceOnceWithinItsLimit()
        {
            // TileKey resolves the "IN|2" tile of the gain view to its key in Gain_In_List.
            string key = TileKey("GainProcessView", "IN|2");
            ProGain in2 = Mess.Gain_In_List[key];
            InPutViewModel panel = new InPutViewModel("InputGain" + key);
            // A second panel on In2, so that a frame sent once per open panel would show up in the
            // count.
            new InputSourceViewModel(key); // another panel open on the same channel
            ReadsSettle();

            InPutModel row = panel.InGainList.Single(r => r.GainValue == in2);
            // The row for the tile's channel opens already selected.
            Assert.True(row.IsSelect);
            row.GainValue.Gain.Value = -6.5f;
            panel.TypedGainCommand.Execute(in2);
            Assert.Equal(-6.5f, Gain(Kept(CFunIndex.FUN_GAIN_SET, in2, k => Gain(k) == -6.5f)));
            // Two panels are open, but only one gain frame has arrived.
            Assert.Equal(1, Frames(CFunIndex.FUN_GAIN_SET));

            // 20 dB is above the channel's limit.
            row.GainValue.Gain.Value = 20;
            panel.TypedGainCommand.Execute(in2);
            // The value is clamped to 12 dB both on the wire and in the block itself.
            Assert.Equal(12f, Gain(Kept(CFunIndex.FUN_GAIN_SET, in2, k => Gain(k) == 12)));
            Assert.Equal(12f, in2.Gain.Value);
        }

        [Fact]
        public void AnOutputGainTypedWithTheBarsPanelAndATilesPanelOpenIsOneFrame()
        {
            string key = TileKey("GainProcessView", "OUT|2");
            ProGain out2 = Mess.Gain_Out_List[key];
            // The panel for the OUT bar, opened with an empty key.
            new OutPutViewModel(string.Empty); // the OUT bar's panel
            OutPutViewModel panel = new OutPutViewModel(key);
            ReadsSettle();

            OutPutModel row = panel.OutPutList.Single(r => r.GainValue == out2);
            // The rows run Out1, Out2, and only Out2, the tile's channel, opens selected.
            Assert.Equal(new[] { false, true }, panel.OutPutList.Select(r => r.IsSelect)); // the tile's row
            // FunctionCommand on a row moves the selection to that row.
            panel.FunctionCommand.Execute(panel.OutPutList[0]); // a row's "..."
            Assert.Equal(new[] { true, false }, panel.OutPutList.Select(r => r.IsSelect));
            row.GainValue.Gain.Value = -20;
            panel.TypedGainCommand.Execute(out2);
            Assert.Equal(-20f, Gain(Kept(CFunIndex.FUN_GAIN_SET, out2, k => Gain(k) == -20)));
            Assert.Equal(1, Frames(CFunIndex.FUN_GAIN_SET));
        }

        [Fact]
        public void InputSourceGainsReachTheDeviceAndAReopenedPanelReadsEachChannelBack()
        {
            string key = TileKey("InputSourceProcessView", "IN|2");
            ProGain in1 = Mess.Gain_In_List["In1"], in2 = Mess.Gain_In_List[key];
            InputSourceViewModel panel = new InputSourceViewModel(key);
            ReadsSettle();

            // The analog rows hold gains as strings, and GainCommand sends the parsed value for
            // the given block.
            panel.AnalogList[0].Gain = "-3";
            panel.GainCommand.Execute(in1);
            panel.AnalogList[1].Gain = "-6.5";
            panel.GainCommand.Execute(in2);
            // Waits until both gains have arrived before the panel is closed.
            Kept(CFunIndex.FUN_GAIN_SET, in1, k => Gain(k) == -3);
            Kept(CFunIndex.FUN_GAIN_SET, in2, k => Gain(k) == -6.5f);

            panel.Dispose();
            // The local blocks are set to 9 after Dispose, so a reopened panel that shows -3 and
            // -6.5 must have read them from the device.
            in1.Gain.Value = in2.Gain.Value = 9;
            InputSourceViewModel reopened = new InputSourceViewModel(key);
            Assert.True(Wait(() => reopened.AnalogList[1].Gain == "-6.5" && reopened.AnalogList[0].Gain == "-3"));
        }

        [Fact]
        public void TheInputPanelListsTheModesAndAModePickedReachesTheDevice()
        {
            string key = TileKey("InPutProcessView", "IN|2");
            InPutViewModel panel = new InPutViewModel("InputGain" + key);

            // The second input row, which is In2.
            InPutModel row = panel.InputList[1];
            // The modes listed are LINE with value 0 and MIC with value 1.
            Assert.Equal(new[] { "LINE", "MIC" }, row.InputModeList.Select(m => m.ProName));
            Assert.Equal(new uint[] { 0, 1 }, row.InputModeList.Select(m => m.Value));
            row.SelectMode.InputMode.Mode = row.InputModeList[1].Value;
            panel.SelectInModelCommand.Execute(row.SelectMode);
            // The mode travels as a uint at byte 4, and the test waits for the payload holding 1.
            Assert.Equal(1u, BitConverter.ToUInt32(Kept(CFunIndex.FUN_INPUT_MODE_SET, row.SelectMode, k => k[4] == 1), 4));
            // The row edits the same block that Mess.InputModeList holds for the channel.
            Assert.Same(Mess.InputModeList[key], row.SelectMode);
        }

        [Fact]
        public void ATestSignalSliderMovedAfterTheDialogWasReopenedIsOneFrame()
        {
            Prism.Services.Dialogs.DialogParameters parameters = new Prism.Services.Dialogs.DialogParameters();
            parameters.Add("Channel", "In1");
            TestSignalSettingsViewModel first = new TestSignalSettingsViewModel();
            first.OnDialogOpened(parameters);
            // The first dialog is closed before the second opens, so a frame it still sent would
            // make the count 2.
            first.OnDialogClosed();
            TestSignalSettingsViewModel dialog = new TestSignalSettingsViewModel();
            dialog.OnDialogOpened(parameters);

            // Setting Freq alone sends the frame; there is no command for it.
            dialog.Sine.SineWave.Freq = 440;
            // The frequency is read as a float at byte 4: 440.
            Kept(CFunIndex.FUN_SINE_WAVE_SET, Mess.DevSineWave, k => BitConverter.ToSingle(k, 4) == 440);
            Assert.Equal(1, Frames(CFunIndex.FUN_SINE_WAVE_SET));
        }
    }
}
