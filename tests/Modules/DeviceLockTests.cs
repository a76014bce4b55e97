/*
 * DeviceLockViewModel checks the typed password against a local web API before it sends the unlock
 * frame over the device link. A wrong password gets a tip and no frame, and the right one unlocks
 * the device and sends the password.
 */
using DevOperate;
using DeviceStandIn;
using Mconsole.Modules.ViewModel;
using Mconsole.Services;
using Prism.Events;
using System.Text;
using System.Threading;
using Xunit;

namespace Mconsole.Tests.Modules
{
    /// <summary>
    /// The device unlock dialog against the device stand-in (its link and its web API login).
    /// </summary>
    public class DeviceLockTests : LinkedPanelTest
    {
        /// <summary>
        /// The web API accepts only this password.
        /// </summary>
        readonly StandInWebApi _web = new StandInWebApi { Password = "123456" };

        public DeviceLockTests()
        {
            _web.Start();
            // Points the device proxy at the port the web API actually listens on, which is known
            // only after Start.
            DeviceProxy.WebPort = _web.Port;
        }

        public override void Dispose()
        {
            // Stops the web API before the base class tears down the device link.
            _web.Dispose();
            base.Dispose();
        }

        [Fact]
        public void AWrongPasswordIsRefusedAndTheRightOneUnlocksTheDevice()
        {
            DeviceLockViewModel dialog = new DeviceLockViewModel(null, new EventAggregator());
            dialog.OnDialogOpened(null);
            bool unlocked = false;
            // Set to true when the dialog reports a successful unlock.
            dialog.ReturnAction = () => unlocked = true;

            dialog.PassWord = "654321";
            dialog.OKClick(null);
            // The login runs in the background, so the test polls until a tip appears.
            for (int i = 0; i < 100 && string.IsNullOrEmpty(dialog.Tips); i++)
                Thread.Sleep(50);
            // The exact tip text the dialog shows for a refused login.
            Assert.Equal("账号或密码错误", dialog.Tips);
            // Waits a moment longer to show that no unlock frame follows a refusal.
            Thread.Sleep(200);
            Assert.False(_device.Kept.ContainsKey(CFunIndex.FUN_DEVICE_UNLOCK_SET));

            dialog.PassWord = "123456";
            dialog.OKClick(null);
            for (int i = 0; i < 100 && !unlocked; i++)
                Thread.Sleep(50);
            Assert.True(unlocked);
            Assert.Equal(UiState.UnLock, dialog.State);
            // The unlock payload is the password in ASCII, padded with zero bytes.
            Assert.Equal("123456", Encoding.ASCII.GetString(_device.Kept[CFunIndex.FUN_DEVICE_UNLOCK_SET]).TrimEnd('\0'));
        }
    }
}
