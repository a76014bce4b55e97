/*
 * Runs the firmware upgrade dialog end to end against StandInDevice instances reached over
 * loopback TCP. The constructor starts one device and points the link's static device port and the
 * data path at it. It also writes a CSV table whose single row carries four base64 images under
 * that device's product id. Open reaches the dialog through the device menu's upgrade command and
 * records each change in the data size and block number the device keeps, so tests can compare the
 * exact frame order. The batch test replaces the shared link with one holding two connections, and
 * UpgradeDialogs then runs every dialog the batch opens.
 */
using Calvonia.Modules.Models;
using Calvonia.Modules.ViewModels;
using DevOperate;
using DeviceStandIn;
using Mconsole.Common;
using Mconsole.Modules.Models.Common;
using Mconsole.Modules.Models.Meeting;
using Mconsole.Modules.ViewModels;
using Mconsole.Services;
using Prism.Services.Dialogs;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Xunit;

namespace Mconsole.Tests.Modules
{
    /// <summary>
    /// The device menu's firmware upgrade against the device stand-in on loopback.
    /// </summary>
    public class FirmwareUpgradeTests : IDisposable
    {
        /// <summary>
        /// Started in the constructor and disposed in Dispose, so each test gets its own device and
        /// ports.
        /// </summary>
        readonly StandInDevice _device = new StandInDevice();
        /// <summary>
        /// A fresh temp file per test instance, so parallel or repeated runs never read another
        /// test's table.
        /// </summary>
        readonly string _table = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".csv");
        readonly string _settings = Path.Combine(Path.GetTempPath(), "mconsole-settings-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Sizes chosen against 1024-byte blocks: 2500 bytes need blocks 0 to 2, 1100 need 0 and 1,
        /// and 10 and 20 need one block each, seven blocks in all.
        /// </summary>
        static readonly byte[] Boot = Image(2500), App = Image(1100), BootUpdate = Image(10), AppUpdate = Image(20);

        /// <summary>
        /// Opens a dialog the way the dialog service does for FirmwareUpgradeView's view model.
        /// </summary>
        class OpenDialogs : IDialogService
        {
            /// <summary>
            /// Set by ShowDialog, so it is null until the menu's upgrade command has opened the
            /// dialog.
            /// </summary>
            public FirmwareUpgradeViewModel Opened;
            public void Show(string name, IDialogParameters parameters, Action<IDialogResult> callback) => ShowDialog(name, parameters, callback);
            public void Show(string name, IDialogParameters parameters, Action<IDialogResult> callback, string windowName) => ShowDialog(name, parameters, callback);
            public void ShowDialog(string name, IDialogParameters parameters, Action<IDialogResult> callback, string windowName) => ShowDialog(name, parameters, callback);
            public void ShowDialog(string name, IDialogParameters parameters, Action<IDialogResult> callback)
            {
                Assert.Equal("FirmwareUpgradeView", name);
                // The view model is built and opened here, synchronously, so Open can read Opened
                // right after executing the command.
                Opened = new FirmwareUpgradeViewModel();
                Opened.OnDialogOpened(parameters);
            }
        }

        public FirmwareUpgradeTests()
        {
            _device.Start(0, 0, 0);
            // Static settings, so they must be set before the menu or the link builds any
            // connection.
            NetDeviceScanner.PcAddress = "127.0.0.1";
            // The link connects to this port for every address, so every connection reaches this
            // device until a test changes it.
            DevOperateRelevantMethod.DevicePort = _device.TcpPort;
            // The factory address is a setting of AppKeyValue.json, here this machine.
            Directory.CreateDirectory(_settings);
            // Set before the JSON file is written, so the file lands in the directory this
            // property now names before LoadAppConfig runs.
            Dbase.DataPath = _settings;
            File.WriteAllText(Path.Combine(_settings, "AppKeyValue.json"), "{ \"DefaultIP\": \"127.0.0.1\" }");
            SystemManage.LoadAppConfig();
            string b64(byte[] data) => Convert.ToBase64String(data);
            // The header's column order is ProductId, boot, boot update, app, app update, and each
            // line ends with a trailing comma; the row is keyed by the device's own product id.
            File.WriteAllLines(_table, new[] { "ProductId,BootFW_path,BootUpdate_path,AppFW_path,AppUpdate_path,", $"{_device.ProductID},{b64(Boot)},{b64(BootUpdate)},{b64(App)},{b64(AppUpdate)}," });
        }

        public void Dispose()
        {
            // Disposes whichever link is current, which includes the one the batch test installs
            // in place of the first.
            DevOperateRelevantMethod.Instance.Dispose();
            _device.Dispose();
            File.Delete(_table);
            // Restores the static data path before deleting the directory, so later tests do not
            // read a removed folder.
            Dbase.DataPath = AppDomain.CurrentDomain.BaseDirectory;
            Directory.Delete(_settings, true);
        }

        /// <summary>
        /// Byte i is (i * 7 + size) cut to a byte, so Image(10) starts 10, 17, 24. Images of
        /// different sizes differ, and a block sent from the wrong image shows in the kept data.
        /// </summary>
        static byte[] Image(int size) => Enumerable.Range(0, size).Select(i => (byte)(i * 7 + size)).ToArray();

        static void WaitFor(Func<bool> done)
        {
            // Polls every 50 ms for up to 600 rounds, about 30 seconds, then asserts once more so
            // that a timeout fails the test.
            for (int i = 0; i < 600 && !done(); i++) Thread.Sleep(50);
            Assert.True(done());
        }

        /// <summary>
        /// Opens the upgrade from the device menu's row of the linked stand-in, with the table loaded,
        /// and notes (image length, block number) the device holds at each of its acks.
        /// </summary>
        FirmwareUpgradeViewModel Open(List<(long, long)> acked, Action<long> onBlock = null)
        {
            // The menu binds the link to the PC's address.
            OpenDialogs dialogs = new OpenDialogs();
            DeviceMenuViewModel menu = new DeviceMenuViewModel(null, dialogs);
            DevOperateRelevantMethod link = DevOperateRelevantMethod.Instance;
            // Blocks until the link holds a connection to the loopback address that the menu's row
            // names.
            Assert.NotNull(link.GetConnection("127.0.0.1").Result);
            DevRelatedInfo rel = new DevRelatedInfo { ip = "127.0.0.1", proid = _device.ProductID, addr = _device.DevAddr };
            menu.UpgradeCommand.Execute(new DeviceMenuModel(rel, Enum_ConnectState.Online, "home", "prj"));
            // Subscribed after the command has opened the dialog but before OK is executed, so it
            // sees every ack of the upgrade.
            link.ReceiveBLL.DevWriteBack_Event += (key, mode) =>
            {
                // Uses -1 while the device has kept no value for the function; otherwise it reads
                // the first four bytes as a UInt32.
                long len = _device.Kept.TryGetValue(CFunIndex.DataSize, out byte[] size) ? BitConverter.ToUInt32(size, 0) : -1;
                long block = _device.Kept.TryGetValue(CFunIndex.SendData1024, out byte[] data) ? BitConverter.ToUInt32(data, 0) : -1;
                // A pair is appended only when it differs from the last entry, so repeated acks of
                // one state collapse into one entry, while a later return to an earlier pair still
                // shows.
                if (acked.Count == 0 || acked[^1] != (len, block)) acked.Add((len, block));
                // Called on every write-back, including the ones the list collapsed.
                onBlock?.Invoke(block);
            };
            // The table's path as typed in the box; the upgrade reads it.
            dialogs.Opened.FilePath = _table;
            return dialogs.Opened;
        }

        [Fact]
        public void UpgradeSendsEachImageBlockByBlockInOrderAndClosesOnTheFactoryAddress()
        {
            List<(long, long)> acked = new List<(long, long)>();
            FirmwareUpgradeViewModel vm = Open(acked);
            IDialogResult closed = null;
            ((IDialogAware)vm).RequestClose += r => closed = r;

            // OK starts the upgrade and returns before it ends, which is why the test then polls
            // for RequestClose.
            vm.OKCommand.Execute(null);
            WaitFor(() => closed != null);

            Assert.Equal(ButtonResult.OK, closed.Result);
            // The progress bar ends at exactly 1 on success.
            Assert.Equal(1f, vm.BarRatio);
            // Boot and app firmware before their update parts; per image the length, then its blocks.
            Assert.Equal(new List<(long, long)> { (-1, -1), (2500, -1), (2500, 0), (2500, 1), (2500, 2), (1100, 2), (1100, 0), (1100, 1), (10, 1), (10, 0), (20, 0) }, acked);
            // The kept block is a four-byte block number followed by 1024 data bytes; the 20-byte
            // app update is padded with 1004 bytes of 0xFF.
            Assert.Equal(AppUpdate.Concat(Enumerable.Repeat((byte)0xFF, 1024 - 20)), _device.Kept[CFunIndex.SendData1024].Skip(4));
            // After a full upgrade the device holds 1 for UpgradeRequest; the cancel test expects
            // 0 there.
            Assert.Equal(1u, BitConverter.ToUInt32(_device.Kept[CFunIndex.UpgradeRequest], 0));
        }

        [Fact]
        public void CancelStopsTheUpgradeAfterTheBlockInHand()
        {
            List<(long, long)> acked = new List<(long, long)>();
            FirmwareUpgradeViewModel vm = null;
            // The lambda captures the variable vm, which Open's return assigns before OK sends
            // anything, so vm is set when the ack of block 1 arrives.
            vm = Open(acked, block => { if (block == 1) vm.CancelCommand.Execute(null); });
            IDialogResult closed = null;
            ((IDialogAware)vm).RequestClose += r => closed = r;

            vm.OKCommand.Execute(null);
            // A cancelled upgrade ends with the bar at -1, and the test waits on that rather than
            // on RequestClose.
            WaitFor(() => vm.BarRatio == -1);

            Assert.Equal(ButtonResult.No, closed.Result);
            // The last ack is block 1 of the boot image, so block 2 and the later images were
            // never sent.
            Assert.Equal((2500, 1), acked[^1]);
            Assert.Equal(1u, BitConverter.ToUInt32(_device.Kept[CFunIndex.SendData1024], 0));
            // UpgradeRequest is 0 after a cancel, against 1 after a completed upgrade.
            Assert.Equal(0u, BitConverter.ToUInt32(_device.Kept[CFunIndex.UpgradeRequest], 0));
        }

        /// <summary>
        /// Runs each upgrade dialog the batch opens as its user does: the table's path in the box,
        /// Upgrade, then Cancel once the upgrade has ended (unless the dialog closed itself).
        /// </summary>
        class UpgradeDialogs : IDialogService
        {
            /// <summary>
            /// Path of the CSV table that each opened dialog receives in its FilePath box.
            /// </summary>
            public string Table;
            public void Show(string name, IDialogParameters parameters, Action<IDialogResult> callback) => ShowDialog(name, parameters, callback);
            public void Show(string name, IDialogParameters parameters, Action<IDialogResult> callback, string windowName) => ShowDialog(name, parameters, callback);
            public void ShowDialog(string name, IDialogParameters parameters, Action<IDialogResult> callback, string windowName) => ShowDialog(name, parameters, callback);
            public void ShowDialog(string name, IDialogParameters parameters, Action<IDialogResult> callback)
            {
                FirmwareUpgradeViewModel vm = new FirmwareUpgradeViewModel();
                IDialogResult closed = null;
                ((IDialogAware)vm).RequestClose += r => closed ??= r;
                vm.OnDialogOpened(parameters);
                vm.FilePath = Table;
                vm.OKCommand.Execute(null);
                // A bar of 1 or -1 marks an upgrade that ended without closing the dialog.
                WaitFor(() => closed != null || vm.BarRatio == 1 || vm.BarRatio == -1);
                if (closed == null)
                    vm.CancelCommand.Execute("Close");
                vm.OnDialogClosed();
                // The batch gets the first result recorded, which stays null if neither the
                // upgrade nor Cancel raised RequestClose.
                callback(closed);
            }
        }

        [Fact]
        public void BatchUpgradeSendsEachRowsBlocksToItsOwnDeviceAndShowsItsOwnResult()
        {
            // Two stand-ins on loopback, linked as 127.0.0.1 and 127.1; no device answers on 127.0.0.3.
            StandInDevice other = new StandInDevice();
            other.Start(0, 0, 0);
            try
            {
                // Replaces the shared Instance; the class's Dispose later disposes it through
                // Instance.
                DevOperateRelevantMethod link = DevOperateRelevantMethod.Instance = new DevOperateRelevantMethod("127.0.0.1");
                link.StartTCP("127.0.0.1");
                // This first connection uses the DevicePort the constructor set, which is
                // _device's port.
                Assert.NotNull(link.GetConnection("127.0.0.1").Result);
                // The port must change between the two connections so that the second one, keyed
                // "127.1", reaches the other device.
                DevOperateRelevantMethod.DevicePort = other.TcpPort;
                Assert.NotNull(link.GetConnection("127.1").Result);
                // The devices' records, as their info replies fill them.
                link.DevRelatedList["a"] = new DevRelatedInfo { ip = "127.0.0.1", proid = _device.ProductID, addr = _device.DevAddr };
                link.DevRelatedList["b"] = new DevRelatedInfo { ip = "127.1", proid = other.ProductID, addr = other.DevAddr };
                // The third row has neither a connection nor a record, and the test expects it to
                // fail.
                MeetingDevInfo[] rows = { new MeetingDevInfo { ID = 1, IP = "127.0.0.1", IsChecked = true }, new MeetingDevInfo { ID = 2, IP = "127.1", IsChecked = true }, new MeetingDevInfo { ID = 3, IP = "127.0.0.3", IsChecked = true } };
                foreach (MeetingDevInfo row in rows)
                    MainData.DevList.Add(row);
                DevBatchManagementViewModel batch = new DevBatchManagementViewModel(null, new UpgradeDialogs { Table = _table });
                batch.Initialize(null);

                batch.BatchUpgradeCommand.Execute();

                // The two rows with linked devices show one message, and the row whose address has
                // no device shows another.
                Assert.Equal(new[] { "完成", "完成", "失败" }, rows.Select(r => r.SelectMessage));
                // Each device got the 3 + 2 + 1 + 1 blocks of the table once, the last one its app update.
                foreach (StandInDevice device in new[] { _device, other })
                {
                    // 3 + 2 + 1 + 1 = 7 blocks, so each device received every block of the table
                    // exactly once.
                    Assert.Equal(7, device.SetCount[CFunIndex.SendData1024]);
                    Assert.Equal(AppUpdate.Concat(Enumerable.Repeat((byte)0xFF, 1024 - 20)), device.Kept[CFunIndex.SendData1024].Skip(4));
                }
            }
            finally
            {
                // MainData.DevList is static, so it is cleared in finally to keep these rows out
                // of other tests even when an assert fails.
                MainData.DevList.Clear();
                other.Dispose();
            }
        }
    }
}
