/*
 * Exercises the meeting device page and the batch page against StandInDevManageApi, which lists
 * devices over HTTP, and against the linked device from LinkedPanelTest, which keeps the frames it
 * receives. The constructor lists two wireless mics and a display, loads MainData's device list,
 * and opens the page on device "7". Each test triggers a command and then polls the device's kept
 * frames with Arrived to check which bytes came through. The Dialogs class answers every dialog
 * with a set button and records each name and set of parameters, so tests can check what opened.
 */
using DevOperate;
using DevOperate.数据结构模型.Meeting;
using Mconsole.Modules.Models.Common;
using Mconsole.Modules.Models.Meeting;
using Mconsole.Modules.Models.Win;
using Mconsole.Modules.ViewModels;
using Mconsole.Modules.Views;
using Mconsole.Services;
using Calvonia.Modules.Models;
using DeviceStandIn;
using Prism.Services.Dialogs;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Xunit;

namespace Mconsole.Tests.Modules
{
    /// <summary>
    /// The meeting device page: its operations reach the host, here the device stand-in, as
    /// blocks naming the meeting device by type and code; the devices are those the host's
    /// management API (its stand-in) lists when the meeting view opens.
    /// </summary>
    public class MeetingDeviceTests : LinkedPanelTest
    {
        /// <summary>Answers every dialog with the given button and records the names shown.</summary>
        class Dialogs : IDialogService
        {
            /// <summary>
            /// Tests set this before a command to choose how confirmations are answered; it starts
            /// as OK.
            /// </summary>
            public ButtonResult Answer = ButtonResult.OK;
            public List<string> Shown { get; } = new List<string>();
            public List<IDialogParameters> Given { get; } = new List<IDialogParameters>();
            public void Show(string name, IDialogParameters parameters, Action<IDialogResult> callback) => ShowDialog(name, parameters, callback);
            public void Show(string name, IDialogParameters parameters, Action<IDialogResult> callback, string windowName) => ShowDialog(name, parameters, callback);
            public void ShowDialog(string name, IDialogParameters parameters, Action<IDialogResult> callback, string windowName) => ShowDialog(name, parameters, callback);
            public void ShowDialog(string name, IDialogParameters parameters, Action<IDialogResult> callback)
            {
                Shown.Add(name);
                Given.Add(parameters);
                // The callback runs synchronously, so the command continues with the answer before
                // Execute returns.
                callback?.Invoke(new DialogResult(Answer));
            }
        }

        class Pages : INavigationService
        {
            public void Navigate(string pageKey, object param) { }
            public void Navigate(string pageKey) { }
            public void GoBack() { }
            public string GetContent() => null;
        }

        readonly Dialogs _dialogs = new Dialogs();
        readonly StandInDevManageApi _api = new StandInDevManageApi();
        readonly MeetingDevInfo _row;
        readonly DevManagementViewModel _page;

        public MeetingDeviceTests()
        {
            _api.Start();
            _api.Devices.Add(new StandInDevManageApi.Device { dev_guid = "7", type = "wirelessmic" });
            _api.Devices.Add(new StandInDevManageApi.Device { dev_guid = "9", type = "wirelessmic" });
            // A display is no kind the meeting pages list.
            _api.Devices.Add(new StandInDevManageApi.Device { dev_guid = "D1", type = "display" });
            // The trailing slash ends the base address, so request paths are resolved under it.
            DevManageApi.BaseAddress = "http://127.0.0.1:" + _api.Port + "/";
            // What the meeting view does when it opens.
            MainData.LoadDevList();
            _page = new DevManagementViewModel(new Pages(), _dialogs);
            // Opens the page on dev_guid "7", whose code 7 the tests then expect in every block.
            _page.Initialize("7");
            _row = _page.Info;
        }

        public override void Dispose()
        {
            // The device list is static and filled by LoadDevList, so it is cleared before the API
            // and the base link are disposed.
            MainData.DevList.Clear();
            _api.Dispose();
            base.Dispose();
        }

        /// <summary>Types the address into the page's own row, a part a box.</summary>
        static void Type(IPModel row, string text)
        {
            // Needs at least four dot-separated parts, or the indexing throws; "192.168.0." splits
            // into four parts with the last one empty.
            string[] parts = text.Split('.');
            row.IPA = parts[0];
            row.IPB = parts[1];
            row.IPC = parts[2];
            row.IPD = parts[3];
        }

        byte[] Arrived(CFunIndex fun)
        {
            byte[] kept = null;
            // Polls every 50 ms for up to 100 rounds, about five seconds, and returns null if the
            // frame never arrives.
            for (int i = 0; i < 100 && !_device.Kept.TryGetValue(fun, out kept); i++)
                Thread.Sleep(50);
            return kept;
        }

        [Fact]
        public void IpSetReachesTheDeviceWithItsCodeAndAddress()
        {
            Type(_page.IP, "192.168.0.20");
            Type(_page.Mask, "255.255.255.0");

            _page.UpdateIPCommand.Execute();

            byte[] kept = Arrived(CFunIndex.FUN_DEV_NET_SET);
            Assert.NotNull(kept);
            // Byte 0 names the device type, bytes 4 and 5 hold the code as a UInt16, and byte 6 is
            // the DHCP flag, 0 here and 1 in the DHCP test.
            Assert.Equal((byte)DevType_Enum.WirelessMic, kept[0]);
            Assert.Equal(7, BitConverter.ToUInt16(kept, 4));
            Assert.Equal(0, kept[6]);
            // Bytes 8 to 19 hold the address, then the mask, then four zero bytes because no
            // gateway was typed.
            Assert.Equal(new byte[] { 192, 168, 0, 20, 255, 255, 255, 0, 0, 0, 0, 0 }, kept.Skip(8).Take(12).ToArray());
            // On success the page also writes the new address into its row.
            Assert.Equal("192.168.0.20", _row.IP);
        }

        [Fact]
        public void DhcpIsSentWithTheDevicesCodeOnceTheMacChecks()
        {
            _page.IsDHCP = true;
            // The test names the MAC as the check that must pass before DHCP is sent.
            _page.MAC = "02:00:00:00:00:01";

            _page.UpdateIPCommand.Execute();

            byte[] kept = Arrived(CFunIndex.FUN_DEV_NET_SET);
            Assert.NotNull(kept);
            Assert.Equal(7, BitConverter.ToUInt16(kept, 4));
            Assert.Equal(1, kept[6]);
        }

        [Fact]
        public void AWrongGatewayIsRefusedAndNothingIsSent()
        {
            Type(_page.IP, "192.168.0.20");
            Type(_page.Mask, "255.255.255.0");
            // The last part is empty, so the gateway fails the check.
            Type(_page.Gateway, "192.168.0.");

            _page.UpdateIPCommand.Execute();

            // Only the message dialog opened, and no confirmation came before it.
            Assert.Equal(new[] { nameof(Mconsole.Modules.Dialogs.Messager) }, _dialogs.Shown);
            // Waits 300 ms so that a late frame would still show up in the check below.
            Thread.Sleep(300);
            Assert.False(_device.Kept.ContainsKey(CFunIndex.FUN_DEV_NET_SET));
        }

        [Fact]
        public void FactoryResetIsSentOnlyWhenConfirmed()
        {
            _dialogs.Answer = ButtonResult.Cancel;
            _page.FactoryResetCommand.Execute();
            Thread.Sleep(300);
            // A cancelled confirmation sends nothing, checked after a 300 ms wait.
            Assert.False(_device.Kept.ContainsKey(CFunIndex.RestAll));

            _dialogs.Answer = ButtonResult.OK;
            _page.FactoryResetCommand.Execute();

            byte[] kept = Arrived(CFunIndex.RestAll);
            Assert.NotNull(kept);
            // In a RestAll block the device code sits at offset 2.
            Assert.Equal(7, BitConverter.ToUInt16(kept, 2));
        }

        [Fact]
        public void EqConfirmedReachesTheDeviceAndUpgradeOpensTheDialogOnTheDevicesAddress()
        {
            _page.EQCommand.Execute();

            byte[] kept = Arrived(CFunIndex.FUN_MEETING_EQ_SET);
            Assert.NotNull(kept);
            Assert.Equal(7, BitConverter.ToUInt16(kept, 0));
            // The EQ block holds the code at offset 0 and a float of 250 at offset 2.
            Assert.Equal(250f, BitConverter.ToSingle(kept, 2));

            // The device's record at its address, as its info reply filled it (its address is in the upgrade's frames).
            _row.IP = "127.0.0.7";
            // The key "m7" plays no part: the dialog gets this record because its ip matches the
            // row's address.
            DevRelatedInfo record = DevOperateRelevantMethod.Instance.DevRelatedList["m7"] = new DevRelatedInfo { ip = "127.0.0.7", addr = 3 };
            _page.FirmwareUpgradeCommand.Execute();
            Assert.Equal(nameof(FirmwareUpgradeView), _dialogs.Shown.Last());
            Assert.Same(record, _dialogs.Given.Last().GetValue<DeviceMenuModel>("DeviceInfo").DevRelated);
        }

        [Fact]
        public void BatchClearRemovesOnlyTheSelectedDevicesAndFreesTheList()
        {
            DevBatchManagementViewModel batch = new DevBatchManagementViewModel(new Pages(), _dialogs);
            batch.Initialize(null);
            // Only the two wireless mics are listed; the display is left out.
            Assert.Equal(new[] { "7", "9" }, batch.DevList.Select(d => d.DevName));
            batch.DevList[0].IsChecked = true;

            batch.ClearDevCommand.Execute();

            byte[] kept = Arrived(CFunIndex.FUN_DEV_REMOVE_SET);
            Assert.NotNull(kept);
            Assert.Equal(7, BitConverter.ToUInt16(kept, 2));
            Thread.Sleep(300);
            // After a further 300 ms the device still counts one remove frame, so the command sent
            // only the checked device.
            Assert.Equal(1, _device.SetCount[CFunIndex.FUN_DEV_REMOVE_SET]);
            // The command clears the checks on every device in the shared list, including the ones
            // it did not remove.
            Assert.All(MainData.DevList, d => Assert.False(d.IsChecked));
        }
    }
}
