using DevOperate;
using Mconsole.Modules.Models.Meeting;
using Mconsole.Modules.ViewModels;
using Prism.Services.Dialogs;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;
using Xunit;

namespace Mconsole.Tests.Modules
{
    /// <summary>
    /// The wireless microphone page (J17): a menu item's pairing puts the host, here the device
    /// stand-in, into pairing and opens the pairing dialog.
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
                Shown.Enqueue(name);
                callback?.Invoke(new DialogResult(ButtonResult.OK));
            }
        }

        [Fact]
        public void PairingFromTheMenuReachesTheHostAndOpensTheDialog()
        {
            Dialogs dialogs = new Dialogs();
            WirelessMicManagementViewModel page = new WirelessMicManagementViewModel(dialogs);

            page.ClickCommand.Execute(new MeetingMenuBase { Name = "MIC", devcode = new List<devcode> { new devcode { Code = 3 } } });

            byte[] kept = null;
            for (int i = 0; i < 100 && !_device.Kept.TryGetValue(CFunIndex.FUN_WIRELESS_MIC_PAIR_SET, out kept); i++)
                Thread.Sleep(50);
            Assert.NotNull(kept);
            Assert.Equal(0, kept[0]);
            Assert.Contains("WirelessMicPairingDialog", dialogs.Shown);
        }
    }
}
