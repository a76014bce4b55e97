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
    /// The delay panel against the device stand-in on loopback.
    /// </summary>
    public class DelayPanelTests : LinkedPanelTest
    {
        bool Kept(byte[] bytes)
        {
            return _device.Kept.TryGetValue(CFunIndex.FUN_DELAY_SET, out byte[] kept)
                && Enumerable.Range(0, kept.Length - bytes.Length + 1).Any(i => kept.Skip(i).Take(bytes.Length).SequenceEqual(bytes));
        }

        [Fact]
        public void DelayEditAndResetOnThePanelReachTheDevice()
        {
            ProDelay in1 = new ProDelay(), out1 = new ProDelay();
            CSysMess.CurMess = new DevMess { Delay_In_List = new Dictionary<string, ProDelay> { ["In1"] = in1 }, Delay_Out_List = new Dictionary<string, ProDelay> { ["Out1"] = out1 } };

            DelayViewModel panel = new DelayViewModel("Out1", Enum_Channel_Type.Out);
            Assert.Same(out1, Assert.Single(panel.DelayList).ProDelayValue);
            panel.DelayList[0].ProDelayValue.Delay.Time = 12.5f;
            byte[] set = BitConverter.GetBytes(12.5f).Concat(new byte[] { 0 }).ToArray();
            for (int i = 0; i < 100 && !Kept(set); i++)
                Thread.Sleep(50);
            Assert.True(Kept(set));

            // Reset: delay off (bypass 1) with time 0.
            panel.ResetCommand.Execute(out1);
            byte[] reset = BitConverter.GetBytes(0f).Concat(new byte[] { 1 }).ToArray();
            for (int i = 0; i < 100 && !Kept(reset); i++)
                Thread.Sleep(50);
            Assert.True(Kept(reset));
            Assert.True(panel.IsOnALL);
        }
    }
}
