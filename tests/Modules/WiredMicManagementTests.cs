using Calvonia.Modules.Models.Meeting;
using DeviceStandIn;
using Mconsole.Modules.Models.Meeting;
using Mconsole.Modules.ViewModels;
using Prism.Events;
using Prism.Services.Dialogs;
using System;
using System.Threading;
using Xunit;

namespace Mconsole.Tests.Modules
{
    /// <summary>
    /// The wired microphone dialog: opened for a host, it lists that host's menu from the
    /// management API (the stand-in), and its click pairs that host.
    /// </summary>
    public class WiredMicManagementTests : IDisposable
    {
        readonly StandInDevManageApi _api = new StandInDevManageApi();

        public WiredMicManagementTests()
        {
            _api.Start();
            _api.Devices.Add(new StandInDevManageApi.Device { dev_guid = "H1", type = "host", pair_mode = 0 });
            _api.Devices.Add(new StandInDevManageApi.Device { dev_guid = "H2", type = "host" });
            DevManageApi.BaseAddress = "http://127.0.0.1:" + _api.Port + "/";
        }

        [Fact]
        public void OpenedForAHostListsItsMenuAndItsClickPairsThatHost()
        {
            WiredMicManagementViewModel dialog = new WiredMicManagementViewModel(new EventAggregator());

            dialog.OnDialogOpened(new DialogParameters { { "guid", "H1" } });

            MeetingMenuBase seat = Assert.Single(dialog.Items);
            Assert.Equal("SEAT DOWN", seat.Name);
            // H1 is shown alone (单显示): its seat is bound.
            Assert.Equal(MeetingDataBase.PairMode.Single, dialog.PairMode);
            Assert.Equal("解绑", seat.MenuText);

            dialog.ClickCommand.Execute(seat);

            for (int i = 0; i < 100 && _api.Devices[0].pair_mode != 1; i++)
                Thread.Sleep(50);
            Assert.Equal(1, _api.Devices[0].pair_mode);
            Assert.Equal("无线连接", seat.MenuText);
            dialog.OnDialogClosed();
        }

        public void Dispose() => _api.Dispose();
    }
}
