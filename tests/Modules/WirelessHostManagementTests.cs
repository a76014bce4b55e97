using Calvonia.Modules.Models.Meeting;
using DeviceStandIn;
using Mconsole.Modules.Models.Meeting;
using Mconsole.Modules.ViewModels;
using Prism.Events;
using Prism.Services.Dialogs;
using System;
using System.Linq;
using System.Threading;
using Xunit;

namespace Mconsole.Tests.Modules
{
    /// <summary>
    /// The wireless host page: opened for a host, it lists that host's menu from the
    /// management API (the stand-in); binding its seat (SEAT DOWN) stops the host's USB slot, pairs
    /// it alone, binds the slot to the meeting, and the host's new mode reaches its views.
    /// </summary>
    public class WirelessHostManagementTests : IDisposable
    {
        readonly StandInDevManageApi _api = new StandInDevManageApi();

        public WirelessHostManagementTests()
        {
            _api.Start();
            _api.Devices.Add(new StandInDevManageApi.Device { dev_guid = "H1", type = "host" });
            _api.Devices.Add(new StandInDevManageApi.Device { dev_guid = "H2", type = "host", username = "u" });
            DevManageApi.BaseAddress = "http://127.0.0.1:" + _api.Port + "/";
        }

        [Fact]
        public void OpenedForAHostItsSeatBindingPairsThatHostAloneAndItsViewsFollow()
        {
            GlobalInfo.Instance.Meeting.MeetingID = "M1";
            EventAggregator events = new EventAggregator();
            WirelessHostManagementViewModel page = new WirelessHostManagementViewModel(null, events);
            WiredMicManagementViewModel wired = new WiredMicManagementViewModel(events);
            wired.OnDialogOpened(new DialogParameters { { "guid", "H1" } });

            page.Initialize("H1");

            Assert.Equal(new[] { "SEAT DOWN", "WIRELESS UP", "MOVEABLE WIRELESS UP" }, page.Items.Select(m => m.Name));
            Assert.All(page.Items, m => Assert.Equal("绑定", m.MenuText));
            // The views' subscriptions are weak: they outlive a collection while the views live.
            GC.Collect();
            GC.WaitForPendingFinalizers();
            page.ClickCommand.Execute(page.Items[0]);

            for (int i = 0; i < 100 && wired.PairMode != MeetingDataBase.PairMode.Single; i++)
                Thread.Sleep(50);
            Assert.Equal(0, _api.Devices[0].pair_mode);
            Assert.Contains(_api.Commands, c => c.StartsWith("/api/devices/stop_usb") && c.Contains("SEAT DOWN"));
            Assert.Equal("H1", GlobalInfo.Instance.ForceUsbInfoList.Single(f => f.meeting == "M1").usb_bundle);
            Assert.Equal(MeetingDataBase.PairMode.Single, wired.PairMode);
            Assert.Equal("解绑", Assert.Single(wired.Items).MenuText);
            Assert.All(page.Items, m => Assert.Equal("解绑", m.MenuText));
            wired.OnDialogClosed();
        }

        public void Dispose() => _api.Dispose();
    }
}
