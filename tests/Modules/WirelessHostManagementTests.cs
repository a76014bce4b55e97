using DeviceStandIn;
using Mconsole.Modules.Models.Meeting;
using Mconsole.Modules.ViewModels;
using Prism.Events;
using System;
using System.Linq;
using System.Threading;
using Xunit;

namespace Mconsole.Tests.Modules
{
    /// <summary>
    /// The wireless host page (J17): binding a host's seat (SEAT DOWN) stops its USB slot and pairs
    /// it alone on the management API (the stand-in), and binds the slot to the meeting.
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
        public void BindingTheSeatStopsTheUsbSlotAndPairsTheHostAlone()
        {
            GlobalInfo.Instance.Meeting.MeetingID = "M1";
            WirelessHostManagementViewModel page = new WirelessHostManagementViewModel(null, new EventAggregator()) { Guid = "H1" };

            page.ClickCommand.Execute(new MeetingMenuBase { Name = "SEAT DOWN", MenuText = "绑定" });

            for (int i = 0; i < 100 && _api.Devices[0].pair_mode != 0; i++)
                Thread.Sleep(50);
            Assert.Equal(0, _api.Devices[0].pair_mode);
            Assert.Contains(_api.Commands, c => c.StartsWith("/api/devices/stop_usb") && c.Contains("SEAT DOWN"));
            Assert.Equal("H1", GlobalInfo.Instance.ForceUsbInfoList.Single(f => f.meeting == "M1").usb_bundle);
        }

        public void Dispose() => _api.Dispose();
    }
}
