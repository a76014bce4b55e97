using DevOperate;
using DeviceStandIn;
using Mconsole.Modules.ViewModels.Wins.DeviceInfo;
using Mconsole.Services;
using System;
using System.Threading;
using Xunit;

namespace Mconsole.Tests.Modules
{
    /// <summary>
    /// The device settings pages against the device stand-in on loopback.
    /// </summary>
    public class DeviceSettingsTests : LinkedPanelTest
    {
        [Fact]
        public void AutoStandbyTimeSetOnThePageReachesTheDevice()
        {
            CSysMess.CurMess = new DevMess { AutoStandby = new ProAutoStandby { AutoStandbyTime = 5 } };

            var page = new AutoStandbyViewModel();
            page.OnNavigatedTo(null);
            page.AutoStandby.AutoStandbyTime = 30;
            Assert.Equal(5u, CSysMess.CurMess.AutoStandby.AutoStandbyTime);
            page.UpdateCommand.Execute(page.AutoStandby);

            Assert.Equal(30u, CSysMess.CurMess.AutoStandby.AutoStandbyTime);
            byte[] kept = null;
            for (int i = 0; i < 100 && !_device.Kept.TryGetValue(CFunIndex.FUN_AUTOSTANDBY_SET, out kept); i++)
                Thread.Sleep(50);
            Assert.NotNull(kept);
            Assert.Equal(30u, BitConverter.ToUInt32(kept, 0));
        }
    }
}
