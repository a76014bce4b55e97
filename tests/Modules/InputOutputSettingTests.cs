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
    public class InputOutputSettingTests : IDisposable
    {
        readonly StandInDevice _device = new StandInDevice();

        public InputOutputSettingTests()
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
            Assert.NotNull(kept);
            return kept;
        }

        [Fact]
        public void PriorityChoiceReachesTheDeviceAndBlocksItsChoiceInTheLaterLists()
        {
            ProPriority_Input prio = new ProPriority_Input { Priority_Input = new Priority_Input() };
            CSysMess.CurMess = new DevMess
            {
                Gain_In_List = new Dictionary<string, ProGain> { ["In1"] = new ProGain { Gain = new Gain() }, ["In2"] = new ProGain { Gain = new Gain() } },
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
    }
}
