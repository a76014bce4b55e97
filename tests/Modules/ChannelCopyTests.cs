using DevOperate;
using Mconsole.Services;
using System;
using System.Collections.Generic;
using System.Threading;
using Xunit;

namespace Mconsole.Tests.Modules
{
    /// <summary>
    /// A channel's settings copied to another channel, written to the device stand-in.
    /// </summary>
    public class ChannelCopyTests : LinkedPanelTest
    {
        [Fact]
        public void CopiedDelayIsWrittenToTheTargetChannel()
        {
            ProDelay from = new ProDelay { DevModule = new DevModule { Index = 10 } }, to = new ProDelay { DevModule = new DevModule { Index = 11 } };
            from.Delay.Time = 7.5f;
            DevMess source = new DevMess { Delay_In_List = new Dictionary<string, ProDelay> { ["In1"] = from } };
            DevMess target = new DevMess { Delay_In_List = new Dictionary<string, ProDelay> { ["In2"] = to } };

            int written = DevOperateRelevantMethod.Instance.CopyChannel(CSysMess.CurDevRel, source, target, new[] { "Delay", "Gain" },
                new DevChannel { ChannelTypeName = "Input", Channel = "1" }, new DevChannel { ChannelTypeName = "Input", Channel = "2" });

            Assert.Equal(1, written);
            ProDelay copy = target.Delay_In_List["In2"];
            Assert.Equal(7.5f, copy.Delay.Time);
            Assert.Equal(11, copy.DevModule.Index);
            Assert.Equal(0f, to.Delay.Time);
            byte[] kept = null, time = BitConverter.GetBytes(7.5f);
            for (int i = 0; i < 100 && !_device.Kept.TryGetValue(CFunIndex.FUN_DELAY_SET, out kept); i++)
                Thread.Sleep(50);
            Assert.NotNull(kept);
            Assert.Equal(11, BitConverter.ToUInt16(kept, 0));
            Assert.Contains(BitConverter.ToString(time), BitConverter.ToString(kept));
        }
    }
}
