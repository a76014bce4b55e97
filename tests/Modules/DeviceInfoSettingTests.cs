using DevOperate;
using Mconsole.Modules.Framework;
using Mconsole.Modules.ViewModels;
using System;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Xunit;

namespace Mconsole.Tests.Modules
{
    /// <summary>
    /// The device settings dialog (J18): its command locks and unlocks the device, which keeps the
    /// lock state it was sent (the stand-in's lock block). The command's Execute first asks WPF's
    /// CommandManager to requery, which can't load here, so the test runs what the command runs (the
    /// handler it holds).
    /// </summary>
    public class DeviceInfoSettingTests : LinkedPanelTest
    {
        /// <summary>The lock state the device keeps once it equals the one expected (or the last seen).</summary>
        uint KeptLock(uint expected)
        {
            uint state = 0;
            for (int i = 0; i < 100; i++)
            {
                if (_device.Kept.TryGetValue(CFunIndex.FUN_DEVICE_LOCK_SET, out byte[] kept) && (state = BitConverter.ToUInt32(kept, 0)) == expected)
                    break;
                Thread.Sleep(50);
            }
            return state;
        }

        [Fact]
        public async Task TheCommandLocksAndUnlocksTheDevice()
        {
            StoreConfig.CurrentFile = "127.0.0.1";
            DevEditData.SwitchDevice(StoreConfig.CurrentFile).isONLine = true;
            var dialog = new DeviceInfoSettingViewModel();
            var run = (Func<string, CancellationToken, Task>)dialog.UpdataCommand.GetType()
                .GetField("_execute", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog.UpdataCommand);

            await run(StringConst.PC, CancellationToken.None);
            Assert.Equal(1u, KeptLock(1));

            await run(StringConst.UnPC, CancellationToken.None);
            Assert.Equal(2u, KeptLock(2));
        }
    }
}
