/*
 * Opens two delay panels on the outputs, sends a typed delay for Out2 and then resets it. Each
 * frame is checked by the bytes the device holds and by the running frame count.
 */
using DevOperate;
using Mconsole.Modules.ViewModels;
using System;
using System.Linq;
using Xunit;

namespace Mconsole.Tests.Modules
{
    /// <summary>
    /// The delay panel on the device the home screen builds, against the device stand-in on loopback.
    /// </summary>
    public class DelayPanelTests : HomeDeviceTest
    {
        /// <summary>The delay block holds the time, then its bypass byte.</summary>
        static Func<byte[], bool> Holds(float time, byte bypass)
        {
            // For example, 12.5f with bypass 0 gives the four float bytes followed by the byte 0.
            byte[] bytes = BitConverter.GetBytes(time).Concat(new[] { bypass }).ToArray();
            // Matches if those five bytes appear at any offset in the held payload, so the check
            // does not depend on the block's leading bytes.
            return kept => Enumerable.Range(0, kept.Length - bytes.Length + 1).Any(i => kept.Skip(i).Take(bytes.Length).SequenceEqual(bytes));
        }

        [Fact]
        public void ADelayTypedWithTwoDelayPanelsOpenIsOneFrameAndResetTurnsItOff()
        {
            string key = TileKey("DelayProcessView", "OUT|2");
            ProDelay out2 = Mess.Delay_Out_List[key];
            // Another delay panel is open on Out1, so a frame sent once per panel would show up in
            // the count.
            new DelayViewModel(TileKey("DelayProcessView", "OUT|1"), Enum_Channel_Type.Out);
            DelayViewModel panel = new DelayViewModel(key, Enum_Channel_Type.Out);

            out2.Delay.Time = 12.5f;
            panel.DelayCommand.Execute(panel.DelayList.Single(r => r.Channal == key).ProDelayValue);
            Kept(CFunIndex.FUN_DELAY_SET, out2, Holds(12.5f, 0));
            Assert.Equal(1, Frames(CFunIndex.FUN_DELAY_SET));

            // Reset sends time 0 with the bypass byte 1 and leaves the panel's IsOnALL set.
            panel.ResetCommand.Execute(out2);
            Kept(CFunIndex.FUN_DELAY_SET, out2, Holds(0, 1));
            Assert.True(panel.IsOnALL);
            Assert.Equal(2, Frames(CFunIndex.FUN_DELAY_SET));
        }
    }
}
