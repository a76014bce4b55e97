using DevOperate;
using Mconsole.Commom.Enums;
using Mconsole.Modules.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Xunit;

namespace Mconsole.Tests.Modules
{
    /// <summary>
    /// The output gain view's strips (OutGainView, J10) against the device stand-in on loopback.
    /// </summary>
    public class OutGainTests : LinkedPanelTest
    {
        [Fact]
        public void ResetSendsZeroDecibelsForTheChannelTheDeviceSelected()
        {
            ProGain out1 = new ProGain { Gain = new Gain { Value = -3 } }, out2 = new ProGain { Gain = new Gain { Value = -9 } };
            CSysMess.CurMess = new DevMess { Events = new DevMessEventModel(), Gain_Out_List = new Dictionary<string, ProGain> { ["Out1"] = out1, ["Out2"] = out2 } };
            OutGainViewModel panel = new OutGainViewModel();
            Assert.Equal(new[] { "Out1", "Out2" }, panel.OutPutGainList.Select(p => p.channel));

            CSysMess.CurMess.Events.SelectChannelInvoke("Out2", Enum_Channel_Type.Out);
            panel.FuncCommand.Execute(EnumFunction.Reset);

            byte[] kept = null;
            for (int i = 0; i < 100 && !_device.Kept.TryGetValue(CFunIndex.FUN_GAIN_SET, out kept); i++)
                Thread.Sleep(50);
            Assert.NotNull(kept);
            Assert.Equal(0f, BitConverter.ToSingle(kept, 0));
            Assert.Equal(0f, out2.Gain.Value);
            Assert.Equal(-3f, out1.Gain.Value);
        }
    }
}
