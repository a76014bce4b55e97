using DevOperate;
using Mconsole.Modules.Models.FunctionModule;
using Mconsole.Modules.ViewModels;
using System.Linq;
using Xunit;

namespace Mconsole.Tests.Modules
{
    /// <summary>
    /// The input panel's priority, the output setting and the phantom power on the device the home
    /// screen builds, against the device stand-in on loopback.
    /// </summary>
    public class InputOutputSettingTests : HomeDeviceTest
    {
        /// <summary>The block's data as the stand-in keeps it (after its module index and length).</summary>
        byte[] Data(CFunIndex fun, ProBase block, System.Func<byte[], bool> awaited) => Kept(fun, block, k => awaited(k.Skip(4).ToArray())).Skip(4).ToArray();

        [Fact]
        public void PriorityChoiceReachesTheDeviceAndBlocksItsChoiceInTheLaterLists()
        {
            string key = TileKey("InPutProcessView", "IN|1");
            InPutViewModel panel = new InPutViewModel("InputGain" + key);
            ProPriority_Input prio = Mess.PriorityInputList[key];

            prio.Priority_Input.PrimarySel = 2;
            prio.Priority_Input.SecondarySel = 1;
            panel.SelectCommand.Execute(prio);
            // First, second and third choice, then the unused byte.
            Assert.Equal(new byte[] { 2, 1, 0, 0 }, Data(CFunIndex.FUN_PRIORITY_INPUT_SET, prio, d => d[0] == 2));
            // The 2nd list can't take the first choice; the 3rd can take neither.
            InPutModel row = panel.InputList.Single(r => r.InputSource == prio);
            Assert.False(row.AlternateCobList[2].IsEnable);
            Assert.True(row.AlternateCobList[1].IsEnable);
            Assert.False(row.ThirdSelCobList[1].IsEnable);
            Assert.True(row.IsSelectEnableThirdSel);
        }

        [Fact]
        public void OutputSourceReachesTheDeviceAndTheSecondOutputCantTakeTheFirstOnesSource()
        {
            OutPutSettingViewModel panel = new OutPutSettingViewModel();
            ProSource out1 = Mess.Final_Output_Sel["Out1"], out2 = Mess.Final_Output_Sel["Out2"];

            // The sources are the inputs, from 0.
            out1.Source.Sel = 0;
            panel.SelectCommand.Execute(out1);
            out2.Source.Sel = 1;
            panel.SelectCommand.Execute(out2);
            // The source, then three unused bytes.
            Assert.Equal(new byte[] { 1, 0, 0, 0 }, Data(CFunIndex.FUN_OUTPUT_SOURCE_SET, out2, d => d[0] == 1));
            Assert.False(panel.AnalogList[1].CobList[0].IsEnable);
            Assert.True(panel.AnalogList[1].CobList[1].IsEnable);
            Assert.True(panel.AnalogList[0].CobList[0].IsEnable);
        }

        [Fact]
        public void PhantomPowerReachesTheDeviceAndAMicModeMovesItOffLine()
        {
            string key = TileKey("InputPowerProcessView", "IN|1");
            Calvonia.Modules.ViewModels.InputPowerViewModel panel = new Calvonia.Modules.ViewModels.InputPowerViewModel(key);
            ProPhantomPower phantom = Mess.PowerList[key];
            ProInputMode mode = Mess.InputModeList[key];

            phantom.PhantomPower.Line = 1;
            phantom.PhantomPower.Power = 1;
            panel.Line_Mic_OnOff.Execute(phantom);
            // Line (16 bits), sensitivity level (16 bits), power (32 bits).
            Assert.Equal(new byte[] { 1, 0, 0, 0, 1, 0, 0, 0 }, Data(CFunIndex.FUN_PHANTOM_POWER_SET, phantom, d => d[0] == 1));

            mode.InputMode.Mode = 1;
            panel.SelectCommand.Execute(mode);
            Assert.Equal(new byte[] { 1, 0, 0, 0 }, Data(CFunIndex.FUN_INPUT_MODE_SET, mode, d => d[0] == 1));
            Assert.Equal(new byte[] { 0, 0, 0, 0, 1, 0, 0, 0 }, Data(CFunIndex.FUN_PHANTOM_POWER_SET, phantom, d => d[0] == 0));
        }
    }
}
