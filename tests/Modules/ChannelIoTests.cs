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

        float KeptGain()
        {
            byte[] kept = null;
            Assert.True(Wait(() => _device.Kept.TryGetValue(CFunIndex.FUN_GAIN_SET, out kept)));
            return BitConverter.ToSingle(kept, 0);
        }

        [Fact]
        public void InputGainReachesTheDeviceAndItsReadBackShowsOnThePanel()
        {
            ProGain in1 = new ProGain { Gain = new Gain() }, in2 = new ProGain { Gain = new Gain() };
            CSysMess.CurMess = new DevMess { Gain_In_List = new Dictionary<string, ProGain> { ["In1"] = in1, ["In2"] = in2 } };
            InputSourceViewModel panel = new InputSourceViewModel("In2");
            ReadsSettle();

            panel.AnalogList[1].Gain = "-6.5";
            panel.GainCommand.Execute(in2);
            Assert.Equal(-6.5f, KeptGain());
            Assert.Equal(0f, in1.Gain.Value);

            in2.Gain.Value = 3;
            panel.CreateData();
            Assert.True(Wait(() => panel.AnalogList[1].Gain == "-6.5"));
            Assert.Equal(-6.5f, in2.Gain.Value);
        }

        [Fact]
        public void OutputGainAboveTheChannelLimitReachesTheDeviceAsTheLimit()
        {
            ProGain out1 = new ProGain { Gain = new Gain() };
            CSysMess.CurMess = new DevMess
            {
                Gain_Out_List = new Dictionary<string, ProGain> { ["Out1"] = out1 },
                Gain_Limit_Out_List = new Dictionary<string, ProGainLimit> { ["Out1"] = new ProGainLimit { Limit = new Gain_Limit { MaxGainLimit = 12, MinGainLimit = -80 } } },
            };
            OutPutViewModel panel = new OutPutViewModel("GainOut1");
            ReadsSettle();

            out1.Gain.TextChangedCommand.Execute("20");
            Assert.Equal(12f, KeptGain());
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
