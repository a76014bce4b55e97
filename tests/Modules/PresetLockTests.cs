using DevOperate;
using Mconsole.Modules.ViewModels;
using System.Text;
using Xunit;

namespace Mconsole.Tests.Modules
{
    /// <summary>
    /// The preset lock dialog's send against the device stand-in on loopback (the dialog's view
    /// model holds a WPF Visibility, so it is not made here).
    /// </summary>
    public class PresetLockTests : LinkedPanelTest
    {
        [Fact]
        public void LockReachesTheDeviceForEachSlot()
        {
            ProPresetLockParam presetLock = new ProPresetLockParam { Lockmodel = 5, Count = 2, Send_waitTime = 3000 };
            var answer = presetLock.ToLock("246810").Result;

            Assert.True(answer.Item1);
            Assert.All(answer.Item2, a => Assert.Equal(0, a.result));
            Assert.Equal(2, _device.SetCount[CFunIndex.FUN_PRESET_LOCK]);
            byte[] kept = _device.Kept[CFunIndex.FUN_PRESET_LOCK];
            Assert.Equal(new byte[] { 1, 5 }, new[] { kept[0], kept[1] });
            Assert.StartsWith("246810", Encoding.ASCII.GetString(kept, 4, kept.Length - 4));
        }
    }
}
