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
    public class DeviceInfoSettingTests : LinkedPanelTest
    {
        [Fact]
        public async Task DeviceLockFromTheSettingsDialogReachesTheDevice()
        {
            StoreConfig.CurrentFile = "127.0.0.1";
            DevEditData.SwitchDevice(StoreConfig.CurrentFile).isONLine = true;
            var dialog = new DeviceInfoSettingViewModel();

            // The dialog's command (a WPF command) runs this; it is called directly here.
            await (Task)typeof(DeviceInfoSettingViewModel).GetMethod("UpdataClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(dialog, new object[] { StringConst.PC });

            byte[] kept = null;
            for (int i = 0; i < 100 && !_device.Kept.TryGetValue(CFunIndex.FUN_DEVICE_LOCK_SET, out kept); i++)
                Thread.Sleep(50);
            Assert.NotNull(kept);
            Assert.Equal(1u, BitConverter.ToUInt32(kept, 0));
        }
    }
}
