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
    /// The input panel's priority and mode, the output setting and the phantom power against the
    /// device stand-in on loopback.
    /// </summary>
    public class InputOutputSettingTests : LinkedPanelTest
    {
        byte[] Kept(CFunIndex fun)
        {
            byte[] kept = null;
            for (int i = 0; i < 100 && !_device.Kept.TryGetValue(fun, out kept); i++)
                Thread.Sleep(50);
            Assert.NotNull(kept);
            return kept;
        }

        [Fact]
        public void PriorityChoiceReachesTheDeviceAndBlocksItsChoiceInTheLaterLists()
        {
            ProPriority_Input prio = new ProPriority_Input { Priority_Input = new Priority_Input() };
            CSysMess.CurMess = new DevMess
            {
                Gain_In_List = new Dictionary<string, ProGain> { ["In1"] = new ProGain { DevModule = new DevModule { Index = 2 }, Gain = new Gain() }, ["In2"] = new ProGain { DevModule = new DevModule { Index = 3 }, Gain = new Gain() } },
                PriorityInputList = new Dictionary<string, ProPriority_Input> { ["In1"] = prio },
            };
            InPutViewModel panel = new InPutViewModel("InputGainIn1");

            prio.Priority_Input.PrimarySel = 2;
            prio.Priority_Input.SecondarySel = 1;
            panel.SelectCommand.Execute(prio);
            // First, second and third choice, then the unused byte.
            Assert.Equal(new byte[] { 2, 1, 0, 0 }, Kept(CFunIndex.FUN_PRIORITY_INPUT_SET));
            // The 2nd list can't take the first choice; the 3rd can take neither.
            Assert.False(panel.InputList[0].AlternateCobList[2].IsEnable);
            Assert.True(panel.InputList[0].AlternateCobList[1].IsEnable);
            Assert.False(panel.InputList[0].ThirdSelCobList[1].IsEnable);
            Assert.True(panel.InputList[0].IsSelectEnableThirdSel);
        }

        [Fact]
        public void OutputSourceReachesTheDeviceAndTheSecondOutputCantTakeTheFirstOnesSource()
        {
            ProSource out1 = new ProSource { Source = new Source { Sel = 1 } }, out2 = new ProSource { Source = new Source() };
            CSysMess.CurMess = new DevMess
            {
                Gain_In_List = new Dictionary<string, ProGain> { ["In1"] = new ProGain(), ["In2"] = new ProGain(), ["In3"] = new ProGain() },
                Final_Output_Sel = new Dictionary<string, ProSource> { ["Out1"] = out1, ["Out2"] = out2 },
            };
            OutPutSettingViewModel panel = new OutPutSettingViewModel();

            out2.Source.Sel = 2;
            panel.SelectCommand.Execute(out2);
            // The source, then three unused bytes.
            Assert.Equal(new byte[] { 2, 0, 0, 0 }, Kept(CFunIndex.FUN_OUTPUT_SOURCE_SET));
            Assert.False(panel.AnalogList[1].CobList[1].IsEnable);
            Assert.True(panel.AnalogList[1].CobList[2].IsEnable);
            Assert.True(panel.AnalogList[0].CobList[1].IsEnable);
        }

        [Fact]
        public void PhantomPowerReachesTheDeviceAndAMicModeMovesItOffLine()
        {
            ProPhantomPower phantom = new ProPhantomPower { PhantomPower = new PhantomPower { Line = 1, Power = 1 } };
            ProInputMode mode = new ProInputMode { InputMode = new InputMode { NameList = new[] { "LINE", "MIC" }, ValueList = new[] { "0", "1" } } };
            CSysMess.CurMess = new DevMess
            {
                PowerList = new Dictionary<string, ProPhantomPower> { ["In1"] = phantom },
                InputModeList = new Dictionary<string, ProInputMode> { ["In1"] = mode },
            };
            Calvonia.Modules.ViewModels.InputPowerViewModel panel = new Calvonia.Modules.ViewModels.InputPowerViewModel("In1");

            panel.Line_Mic_OnOff.Execute(phantom);
            // Line (16 bits), sensitivity level (16 bits), power (32 bits).
            Assert.Equal(new byte[] { 1, 0, 0, 0, 1, 0, 0, 0 }, Kept(CFunIndex.FUN_PHANTOM_POWER_SET));
            _device.Kept.TryRemove(CFunIndex.FUN_PHANTOM_POWER_SET, out _);

            mode.InputMode.Mode = 1;
            panel.SelectCommand.Execute(mode);
            Assert.Equal(new byte[] { 1, 0, 0, 0 }, Kept(CFunIndex.FUN_INPUT_MODE_SET));
            Assert.Equal(new byte[] { 0, 0, 0, 0, 1, 0, 0, 0 }, Kept(CFunIndex.FUN_PHANTOM_POWER_SET));
        }
    }
}
