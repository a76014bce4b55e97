using DevOperate;
using DeviceStandIn;
using Mconsole.Modules.Models.Common;
using Mconsole.Modules.Models.Meeting;
using Mconsole.Modules.ViewModels;
using Prism.Services.Dialogs;
using System;
using System.Collections.Concurrent;
using System.Threading;
using Xunit;

namespace Mconsole.Tests.Modules
{
    /// <summary>
    /// The wireless microphone page: opened, it lists the host's wireless microphones (as the
    /// meeting view read them from the management API's stand-in); a microphone's pairing puts the
    /// host, here the device stand-in, into pairing and opens the pairing dialog.
    /// </summary>
    public class WirelessMicManagementTests : LinkedPanelTest
    {
        class Dialogs : IDialogService
        {
            public ConcurrentQueue<string> Shown { get; } = new ConcurrentQueue<string>();
            public void Show(string name, IDialogParameters parameters, Action<IDialogResult> callback) => ShowDialog(name, parameters, callback);
            public void Show(string name, IDialogParameters parameters, Action<IDialogResult> callback, string windowName) => ShowDialog(name, parameters, callback);
            public void ShowDialog(string name, IDialogParameters parameters, Action<IDialogResult> callback, string windowName) => ShowDialog(name, parameters, callback);
            public void ShowDialog(string name, IDialogParameters parameters, Action<IDialogResult> callback)
            {
                // Names are kept in the order the page opens them.
                Shown.Enqueue(name);
                // Answering OK right away lets the page carry on as if the user confirmed.
                callback?.Invoke(new DialogResult(ButtonResult.OK));
            }
        }

        readonly StandInDevManageApi _api = new StandInDevManageApi();

        public override void Dispose()
        {
            // MainData.DevList is static, so it is emptied before the base teardown to keep these
            // devices out of later tests.
            MainData.DevList.Clear();
            _api.Dispose();
            base.Dispose();
        }

        [Fact]
        public void OpenedItListsTheHostsMicrophonesAndTheirPairingReachesTheHost()
        {
            _api.Start();
            _api.Devices.Add(new StandInDevManageApi.Device { dev_guid = "1", type = "host" });
            _api.Devices.Add(new StandInDevManageApi.Device { dev_guid = "3", type = "wirelessmic" });
            DevManageApi.BaseAddress = "http://127.0.0.1:" + _api.Port + "/";
            MainData.LoadDevList();
            Dialogs dialogs = new Dialogs();
            WirelessMicManagementViewModel page = new WirelessMicManagementViewModel(dialogs);

            page.Initialize(null);

            // Of the host and the microphone, only the microphone becomes an item.
            MeetingMenuBase mic = Assert.Single(page.Items);
            Assert.Equal("3", mic.Name);
            Assert.Equal(3, Assert.Single(mic.devcode).Code);
            page.ClickCommand.Execute(mic);

            byte[] kept = null;
            // Polls up to 100 times, 50 ms apart, which gives about five seconds for the pairing
            // set to arrive.
            for (int i = 0; i < 100 && !_device.Kept.TryGetValue(CFunIndex.FUN_WIRELESS_MIC_PAIR_SET, out kept); i++)
                Thread.Sleep(50);
            Assert.NotNull(kept);
            // The page's pairing sends 0 as the first byte.
            Assert.Equal(0, kept[0]);
            Assert.Contains("WirelessMicPairingDialog", dialogs.Shown);
        }
    }
}
