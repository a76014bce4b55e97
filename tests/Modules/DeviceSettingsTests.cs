using DevOperate;
using Mconsole.Modules.ViewModels.Wins.DeviceInfo;
using System;
using Xunit;

namespace Mconsole.Tests.Modules
{
    /// <summary>
    /// The device settings pages on the device the home screen builds, against the device stand-in
    /// on loopback.
    /// </summary>
    public class DeviceSettingsTests : HomeDeviceTest
    {
        [Fact]
        public void AutoStandbyTimeSetOnThePageReachesTheDevice()
        {
            var page = new AutoStandbyViewModel();
            // What the Set button's parameter binding reads: the page's value once it is told of it.
            ProAutoStandby bound = page.AutoStandby;
            page.PropertyChanged += (s, e) => bound = page.AutoStandby;
            page.OnNavigatedTo(null);

            bound.AutoStandbyTime = 30;
            Assert.Equal(0u, Mess.AutoStandby.AutoStandbyTime);
            page.UpdateCommand.Execute(bound);

            Assert.Equal(30u, Mess.AutoStandby.AutoStandbyTime);
            Kept(CFunIndex.FUN_AUTOSTANDBY_SET, Mess.AutoStandby, kept => BitConverter.ToUInt32(kept, kept.Length - 4) == 30);
        }
    }
}
