using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using DevOperate;
using DeviceStandIn;
using PeltaNix.Model;
using Prism.Events;
using Prism.Ioc;
using Prism.Services.Dialogs;
using TeltaRex;
using TeltaRex.Events;
using TeltaRex.Helper;
using TeltaRex.Model;
using ToolModule.Models;
using ToolModule.ViewModels;
using ToolModule.ViewModels.Home;
using Xunit;

namespace Mconsole.Tests.ToolModule
{
    /// <summary>
    /// The tool module's jobs against the device stand-in on loopback, one at a time (they share
    /// TeltaRex.Global). Screens that need WPF are driven through their view models; where a view
    /// model line needs WPF (the tree's Broadcast adds nodes on the UI dispatcher), the link call
    /// below it is.
    /// </summary>
    [CollectionDefinition("ToolModule", DisableParallelization = true)]
    public class ToolModuleCollection { }

    [Collection("ToolModule")]
    public class ToolModuleTests : IDisposable
    {
        /// <summary>
        /// Flags for the private instance methods called by reflection below.
        /// </summary>
        private const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;
        private readonly StandInDevice _device = new StandInDevice();

        public ToolModuleTests()
        {
            _device.Start(0, 0, 0);
            Global.SysParam.connType = ConnType.TCP;
            Global.SysParam.AutoIP = false;
            Global.SysParam.IP = "127.0.0.1";
            Global.SysParam.PortNo = (uint)_device.TcpPort;
            // What DeviceMenuViewModel's constructor does for the program.
            Global.DevConn.StartThread();
            Global.DevConn.AddDataReceiveProEvent(Global.ReceiveBLL.Receive);
        }

        public void Dispose()
        {
            Global.DevConn.RemoveDataEvent(Global.ReceiveBLL.Receive);
            Global.DevConn.RemoveDataEvent(Global.ReceiveBLL.Receive);
            Global.DevConn.CloseThread();
            Global.Info.DeviceList.Clear();
            Global.Info.SysBaseInfo.DevNetList.Clear();
            // Cleared so the next test does not inherit a current device.
            Global.Info.CurrentDevice = null;
            _device.Dispose();
        }

        private static void WaitFor(Func<bool> done)
        {
            // Polls every 20 ms for up to 30 seconds; the check after the loop turns a timeout
            // into a failed assertion.
            var end = DateTime.Now.AddSeconds(30);
            while (!done() && DateTime.Now < end) Thread.Sleep(20);
            Assert.True(done());
        }

        /// <summary>The tool's settings file, which names the file last opened.</summary>
        private static readonly string UpdateSettings = AppDomain.CurrentDomain.BaseDirectory + "\\Update.XML";

        /// <summary>
        /// Writes a firmware file for the stand-in's product (id, header length, header, image) and
        /// the tool's settings file naming it; returns the firmware file's path.
        /// </summary>
        private string WriteFirmwareFile(byte[] header, byte[] image)
        {
            string bin = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".bin");
            // For example, the 11-byte header "Test imageF" gives a length field of 11, followed
            // by the header bytes and then the 2500-byte image.
            File.WriteAllBytes(bin, BitConverter.GetBytes(_device.ProductID).Concat(BitConverter.GetBytes(header.Length)).Concat(header).Concat(image).ToArray());
            var table = new DataTable("Table1");
            foreach (string column in new[] { "ports", "brate", "filename", "filepath" }) table.Columns.Add(column);
            // filename and filepath both name the new file.
            table.Rows.Add("COM1", "115200", Path.GetFileName(bin), bin);
            var set = new DataSet();
            set.Tables.Add(table);
            // The settings file is overwritten here; the firmware tests delete it when done.
            set.WriteXml(UpdateSettings);
            return bin;
        }

        /// <summary>Scans as the tree's scan button does and keeps the device found, as the tree's Broadcast does.</summary>
        private DeviceInfo Scan()
        {
            string key = null; BaseMode mode = null; ProDevInf info = null;
            // key is set last, so once WaitFor sees it, mode and info are already filled.
            Action<string, object, object> found = (k, b, i) => { mode = (BaseMode)b; info = (ProDevInf)i; key = k; };
            Global.ReceiveBLL.Broadcast_Event += found;
            ScanHelper.Info.ViodScan();
            WaitFor(() => key != null);
            // Unhooked after the first find, so later broadcasts change nothing.
            Global.ReceiveBLL.Broadcast_Event -= found;
            Assert.Equal(_device.ProductID, info.ProId);
            var dev = new DeviceInfo { Key = key, BaseMode = mode, No = 1 };
            Global.Info.DeviceList.TryAdd(key, dev);
            Global.Info.CurrentDevice = dev;
            return dev;
        }

        [Fact]
        public void ConnectionSettingsSavedShowWhenTheToolOpensThemAgain()
        {
            (string port, int baud) = (Global.SysParam.SerialPortName, Global.SysParam.SerialPorteBaudRate);
            try
            {
                var settings = new ConnSettingViewModel { SelectConnType = (int)ConnType.USB, SerialPortName = "COM7", SerialPorteBaudRate = "19200 bps" };
                // SaveConnSetting is private; a fresh view model then shows what it stored.
                typeof(ConnSettingViewModel).GetMethod("SaveConnSetting", Private).Invoke(settings, null);

                var again = new ConnSettingViewModel();
                Assert.Equal((int)ConnType.USB, again.SelectConnType);
                Assert.Equal("COM7", again.SerialPortName);
                Assert.Equal("19200 bps", again.SerialPorteBaudRate);
            }
            finally
            {
                (Global.SysParam.SerialPortName, Global.SysParam.SerialPorteBaudRate) = (port, baud);
            }
        }

        [Fact]
        public void ScanFindsTheDeviceAndTheTreeRemovesIt()
        {
            DeviceInfo dev = Scan();
            var tree = new DeviceMenuViewModel(new EventAggregator());
            var node = new TreeNode { Key = dev.Key };
            tree.Nodes.Add(node);
            tree.SelectNode = node;
            // Selecting the node makes GetSelectItemEvent report its key.
            Assert.Equal(new[] { dev.Key }, TooLEventHelper.GetSelectItemEvent_Invoke());
            // Deleting the node drops the device from the tree and Global.Info, clears the current
            // device and removes its connection.
            tree.DelectDeviceCommand.Execute(node);
            Assert.Empty(tree.Nodes);
            Assert.Empty(Global.Info.DeviceList);
            Assert.Null(Global.Info.CurrentDevice);
            Assert.Null(Global.DevConn.GetConnInfoForKey(dev.Key));
            tree.Dispose();
        }

        [Fact]
        public void AmpSettingsAreReadFromTheDeviceAndAnAmFileGoesBackToIt()
        {
            DeviceInfo dev = Scan();
            _device.Kept[CFunIndex.AMP_PROTECT] = new byte[] { 1, 0, 0, 0 };
            var events = new EventAggregator();
            bool done = false;
            // done turns true when the progress bar is hidden, which ends both the refresh and the
            // import.
            events.GetEvent<ProgressBarEvent>().Subscribe(p => done = !p.IsShow);
            var vm = new AMPConfigViewModel(events);
            vm.RefreshCommand.Execute();
            WaitFor(() => done);
            Assert.Equal(1, vm.AMPInfo.AMPProtect.OnOff);

            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".Am");
            Assert.True(AMPFileHelper.Info.Export(vm.AMPInfo, path));
            // Kept and the device's AMP model are zeroed, so only the import can bring OnOff 1
            // back.
            _device.Kept[CFunIndex.AMP_PROTECT] = new byte[4];
            dev.AMP = new AMPConfigModel();
            // The import sends to the keys this event returns, here only the scanned device.
            Func<List<string>> selected = () => new List<string> { dev.Key };
            TooLEventHelper.GetSelectItemEvent += selected;
            done = false;
            vm.FilePath = path;
            // What ImportCommand's Import_Event runs for a file named and a linked device (Import_Event
            // names WPF's MessageBox, which can't load here).
            typeof(AMPConfigViewModel).GetMethod("Import", Private).Invoke(vm, null);
            WaitFor(() => done);
            TooLEventHelper.GetSelectItemEvent -= selected;
            File.Delete(path);
            Assert.Equal(1, _device.Kept[CFunIndex.AMP_PROTECT][0]);
            Assert.Equal(1, vm.AMPInfo.AMPProtect.OnOff);
        }

        [Fact]
        public void FirmwareGoesOverInBlocksInOrderToTheDeviceLeftOnceTheCurrentOneIsRemoved()
        {
            DeviceInfo dev = Scan();
            // A second device, current once found, removed in the tree: none is current.
            using var other = new StandInDevice();
            other.Start(0, 0, 0);
            Global.SysParam.PortNo = (uint)other.TcpPort;
            var node = new TreeNode { Key = Scan().Key };
            var tree = new DeviceMenuViewModel(new EventAggregator());
            tree.Nodes.Add(node);
            tree.DelectDeviceCommand.Execute(node);
            Assert.Null(Global.Info.CurrentDevice);
            // 2500 bytes take three 1024-byte blocks, 1024 + 1024 + 452, with the last padded by
            // 572 bytes.
            byte[] image = Enumerable.Range(0, 2500).Select(i => (byte)i).ToArray();
            byte[] header = Encoding.ASCII.GetBytes("Test imageF");
            string bin = WriteFirmwareFile(header, image);

            var vm = new FirmwareUpgradeToolViewModel(null, new EventAggregator());
            Assert.Equal("Test image", vm.DeviceInfo);
            bool upgraded = false;
            // Set only by the 成功 message for the scanned device's key.
            Action<string, string> message = (k, m) => upgraded |= k == dev.Key && m == "成功";
            TooLEventHelper.AddMessageEvent += message;
            typeof(FirmwareUpgradeToolViewModel).GetMethod("UpdateAction", Private).Invoke(vm, null);
            WaitFor(() => upgraded);
            TooLEventHelper.AddMessageEvent -= message;
            tree.Dispose();
            File.Delete(bin);
            File.Delete(UpdateSettings);

            // Length, then blocks 0 to 2 of 1024 bytes (the last one padded with 0xFF), then the end request.
            Assert.Equal(2500u, BitConverter.ToUInt32(_device.Kept[CFunIndex.DataSize], 0));
            byte[] last = _device.Kept[CFunIndex.SendData1024];
            // Kept holds the last SendData1024 frame: block number 2, then bytes 2048 to 2499 and
            // 572 bytes of 0xFF.
            Assert.Equal(2u, BitConverter.ToUInt32(last, 0));
            Assert.Equal(image.Skip(2048).Concat(Enumerable.Repeat((byte)0xFF, 3 * 1024 - 2500)), last.Skip(4));
            Assert.Equal(1u, BitConverter.ToUInt32(_device.Kept[CFunIndex.UpgradeRequest], 0));
        }

        [Fact]
        public void AMultiImageFirmwareSentAgainGivesTheDeviceTheImageLength()
        {
            DeviceInfo dev = Scan();
            byte[] image = Enumerable.Range(0, 2500).Select(i => (byte)i).ToArray();
            // A multi-image file lists its images after "固件参数："; the product ID is the hex of its bytes.
            byte[] header = Encoding.UTF8.GetBytes("固件参数：[{\"ProId\":\"0x" + Convert.ToHexString(BitConverter.GetBytes(_device.ProductID)) + "\",\"Size\":2500}]F");
            string bin = WriteFirmwareFile(header, image);

            var vm = new FirmwareUpgradeToolViewModel(null, new EventAggregator());
            int upgrades = 0;
            // Counts 成功 messages for the scanned device, so each pass waits for one more.
            Action<string, string> message = (k, m) => upgrades += k == dev.Key && m == "成功" ? 1 : 0;
            TooLEventHelper.AddMessageEvent += message;
            // The same loaded file is sent twice, as a second press of the upgrade button does.
            foreach (int n in new[] { 1, 2 })
            {
                typeof(FirmwareUpgradeToolViewModel).GetMethod("UpdateAction", Private).Invoke(vm, null);
                WaitFor(() => upgrades == n);
            }
            TooLEventHelper.AddMessageEvent -= message;
            File.Delete(bin);
            File.Delete(UpdateSettings);

            // On the second send, DataSize still carries the image's 2500 bytes.
            Assert.Equal(2500u, BitConverter.ToUInt32(_device.Kept[CFunIndex.DataSize], 0));
        }

        [Fact]
        public void ToolWindowConnectsTheDevicesHandedToIt()
        {
            var container = new UnityContainerExtension();
            var tree = new DeviceMenuViewModel(new EventAggregator());
            var home = new HomeViewModel(null);
            // The window resolves the tree and home view models from the container, so the test
            // inspects the same instances.
            container.RegisterInstance(typeof(DeviceMenuViewModel), tree);
            container.RegisterInstance(typeof(HomeViewModel), home);
            var devices = new List<DevUpgradeInfoModel>
            {
                new DevUpgradeInfoModel { DeviceName = "Amp 1", Version = "1.2", ConnType = Enum_ConnectType.Network,
                    NetInfo = new NetDev { IP = "127.0.0.1", PortNo = (uint)_device.TcpPort }, BaseMode = new BaseMode() },
            };
            var vm = new ToolWinViewModel(container);
            // The parameters carry the devices to connect and the AMP page's visibility.
            vm.OnDialogOpened(new DialogParameters { { "AMPVisible", false }, { "DeviceList", devices } });

            // Opening adds one selected node for the device, makes it current and connects to the
            // given IP.
            TreeNode node = Assert.Single(tree.Nodes);
            Assert.Equal("Amp 1", node.DevName);
            Assert.True(node.IsSelected);
            Assert.True(tree.AllSelected);
            Assert.False(home.AMPVisible);
            Assert.Same(Global.Info.DeviceList[node.Key], Global.Info.CurrentDevice);
            Assert.Equal("127.0.0.1", Global.DevConn.GetConnInfoForKey(node.Key).IP);
            tree.Dispose();
        }
    }
}
