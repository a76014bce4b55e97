using DevOperate;
using Mconsole.Modules.Framework;
using Mconsole.Modules.ViewModels;
using Prism.Services.Dialogs;
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Xunit;

namespace Mconsole.Tests.Modules
{
    /// <summary>
    /// The device settings dialog opened on the device the home screen made current: its view
    /// hears the device's values, and its command locks and unlocks that device, which keeps the
    /// lock state it was sent (the stand-in's lock block). The command's Execute first asks WPF's
    /// CommandManager to requery, which can't load here, so the test runs what the command runs (the
    /// handler it holds).
    /// </summary>
    public class DeviceInfoSettingTests : HomeDeviceTest
    {
        /// <summary>The lock state the device keeps once it equals the one expected (or the last seen).</summary>
        uint KeptLock(uint expected)
        {
            uint state = 0;
            Wait(() => _device.Kept.TryGetValue(CFunIndex.FUN_DEVICE_LOCK_SET, out byte[] kept) && (state = BitConverter.ToUInt32(kept, 0)) == expected);
            return state;
        }

        [Fact]
        public async Task OpenedOnTheCurrentDeviceItsCommandLocksAndUnlocksIt()
        {
            var dialog = new DeviceInfoSettingViewModel();
            var heard = new List<string>();
            dialog.PropertyChanged += (s, e) => heard.Add(e.PropertyName);
            dialog.OnDialogOpened(new DialogParameters());

            Assert.Equal(new[] { nameof(dialog.FunctionShow), nameof(dialog.DeviceInfo) }, heard);
            Assert.Equal(CSysMess.CurDevRel.ip, dialog.DeviceInfo.IP.GetIP());
            var run = (Func<string, CancellationToken, Task>)dialog.UpdataCommand.GetType()
                .GetField("_execute", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog.UpdataCommand);

            await run(StringConst.PC, CancellationToken.None);
            Assert.Equal(1u, KeptLock(1));

            await run(StringConst.UnPC, CancellationToken.None);
            Assert.Equal(2u, KeptLock(2));
        }
    }
}
