using Calvonia.Modules.Models;
using DevOperate;
using Mconsole.Modules.ViewModels;
using Mconsole.Services;
using Prism.Regions;
using Prism.Services.Dialogs;
using System;
using System.Linq;
using Xunit;

namespace Mconsole.Tests.Modules
{
    /// <summary>
    /// The channel copy dialog (J23) lists the devices opened from the device menu (their records
    /// and data under CSysMess), and a source chosen offers the others as targets. Its OK and the
    /// target's channel choice end in a WPF message box, so they are followed through the code only.
    /// </summary>
    [Collection("BaseDAL")]
    public class ChannelCopyTests : TempDatabaseTest
    {
        private readonly string _first = Guid.NewGuid().ToString(), _second = Guid.NewGuid().ToString();

        /// <summary>A device opened as the device menu opens it: the home screen, with its record.</summary>
        private static void Open(string guid, string name)
        {
            var device = new DeviceMenuModel(new DevRelatedInfo { guid = guid, devname = name }, Enum_ConnectState.Online, "home", "prj");
            new HomeViewModel().OnNavigatedTo(new NavigationContext(null, new Uri("HomeView", UriKind.Relative), new NavigationParameters { { "DeviceInfo", device } }));
        }

        public override void Dispose()
        {
            CSysMess.RemoveGuidParam(_first);
            CSysMess.RemoveGuidParam(_second);
            CSysMess.CurMess = null;
            CSysMess.CurDevRel = null;
            base.Dispose();
        }

        [Fact]
        public void OpenedItListsTheOpenedDevicesAndOffersTheOthersAsTargets()
        {
            Open(_first, "DSP A");
            Open(_second, "DSP B");
            var dialog = new ChannelCopyViewModel(null);

            dialog.OnDialogOpened(new DialogParameters());

            Assert.Contains(dialog.SourceDeviceList, d => d.Value == _first && d.ProName == "DSP A");
            Assert.Contains(dialog.SourceDeviceList, d => d.Value == _second && d.ProName == "DSP B");
            Assert.All(dialog.SourceDeviceList, d => Assert.NotNull(d.DeviceInfo.DeviceObject));
            // The current device (the last opened) is the source; the other is offered as a target.
            dialog.SourceDevice = dialog.SourceDeviceList.Single(d => d.Value == _second);
            dialog.SourceDeviceCommand.Execute();
            Assert.Contains(dialog.TargetDeviceList, d => d.Value == _first);
            Assert.DoesNotContain(dialog.TargetDeviceList, d => d.Value == _second);
        }
    }
}
