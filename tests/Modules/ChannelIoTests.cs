using DevOperate;
using DeviceStandIn;
using Mconsole.Modules.ViewModels;
using Mconsole.Services;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using Xunit;

namespace Mconsole.Tests.Modules
{
    /// <summary>
    /// The input source and output panels' gains against the device stand-in on loopback.
    /// </summary>
    public class ChannelIoTests : LinkedPanelTest
    {
        static bool Wait(Func<bool> done)
        {
            for (int i = 0; i < 100 && !done(); i++)
                Thread.Sleep(50);
            return done();
        }

        /// <summary>An opened panel asks the device for its gains; its answers land within moments, and an
        /// edit typed before then would be overwritten by them (a user types long after).</summary>
        static void ReadsSettle() => Thread.Sleep(300);

        /// <summary>A channel's gain block as the device definition builds it: its module index first.</summary>
        static ProGain Gain(ushort module) => new ProGain { DevModule = new DevModule { Index = module }, Gain = new Gain() };

        /// <summary>The gain the device keeps for the block of the given module, once it is the awaited one.</summary>
        float KeptGain(ushort module, float awaited)
        {
            byte[] kept = null;
            Wait(() => _device.Blocks.TryGetValue((CFunIndex.FUN_GAIN_SET, module), out kept) && BitConverter.ToSingle(kept, 4) == awaited);
            Assert.NotNull(kept);
            return BitConverter.ToSingle(kept, 4);
        }

        [Fact]
        public void InputGainsReachTheDeviceAndEachChannelReadsBackItsOwn()
        {
            ProGain in1 = Gain(2), in2 = Gain(3);
            CSysMess.CurMess = new DevMess { Gain_In_List = new Dictionary<string, ProGain> { ["In1"] = in1, ["In2"] = in2 } };
            InputSourceViewModel panel = new InputSourceViewModel("In2");
            ReadsSettle();

            panel.AnalogList[0].Gain = "-3";
            panel.GainCommand.Execute(in1);
            panel.AnalogList[1].Gain = "-6.5";
            panel.GainCommand.Execute(in2);
            Assert.Equal(-3f, KeptGain(2, -3));
            Assert.Equal(-6.5f, KeptGain(3, -6.5f));

            in1.Gain.Value = in2.Gain.Value = 9;
            panel.CreateData();
            Assert.True(Wait(() => panel.AnalogList[1].Gain == "-6.5" && panel.AnalogList[0].Gain == "-3"));
            Assert.Equal(-6.5f, in2.Gain.Value);
            Assert.Equal(-3f, in1.Gain.Value);
        }

        [Fact]
        public void AnInputPanelOpenedTwiceSendsOneFramePerChange()
        {
            ProGain in1 = Gain(2);
            CSysMess.CurMess = new DevMess { Gain_In_List = new Dictionary<string, ProGain> { ["In1"] = in1 } };
            new InPutViewModel("InputGainIn1").Dispose(); // opened and closed before
            new InPutViewModel("InputGainIn1");
            ReadsSettle();

            in1.Gain.TextChangedCommand.Execute("-4");
            Assert.Equal(-4f, KeptGain(2, -4));
            Thread.Sleep(300);
            Assert.Equal(1, _device.SetCount[CFunIndex.FUN_GAIN_SET]);
        }

        [Fact]
        public void OutputGainAboveTheChannelLimitReachesTheDeviceAsTheLimit()
        {
            ProGain out1 = Gain(4);
            CSysMess.CurMess = new DevMess
            {
                Gain_Out_List = new Dictionary<string, ProGain> { ["Out1"] = out1 },
                Gain_Limit_Out_List = new Dictionary<string, ProGainLimit> { ["Out1"] = new ProGainLimit { Limit = new Gain_Limit { MaxGainLimit = 12, MinGainLimit = -80 } } },
            };
            OutPutViewModel panel = new OutPutViewModel("GainOut1");
            ReadsSettle();

            out1.Gain.TextChangedCommand.Execute("20");
            Assert.Equal(12f, KeptGain(4, 12));

            // Typed as the input panel reads it, whatever the machine's culture.
            CultureInfo culture = CultureInfo.CurrentCulture;
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            try { out1.Gain.TextChangedCommand.Execute("-6.5"); }
            finally { CultureInfo.CurrentCulture = culture; }
            Assert.Equal(-6.5f, KeptGain(4, -6.5f));
        }

        [Fact]
        public void TestSignalSliderMoveReachesTheDeviceOnceTheSliderRests()
        {
            CSysMess.CurMess = new DevMess { DevSineWave = new ProSineWave { SineWave = new SineWave() } };
            TestSignalSettingsViewModel dialog = new TestSignalSettingsViewModel();
            Prism.Services.Dialogs.DialogParameters parameters = new Prism.Services.Dialogs.DialogParameters();
            parameters.Add("Channel", "In1");
            dialog.OnDialogOpened(parameters);

            dialog.Sine.SineWave.Freq = 440;
            byte[] kept = null;
            Assert.True(Wait(() => _device.Kept.TryGetValue(CFunIndex.FUN_SINE_WAVE_SET, out kept)));
            Assert.Equal(440f, BitConverter.ToSingle(kept, 0));
        }
    }
}
