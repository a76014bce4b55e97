using Calvonia.Modules.Models;
using DevOperate;
using DeviceStandIn;
using Mconsole.Commom.Models;
using Mconsole.Modules.Models.Win;
using Mconsole.Modules.ViewModels;
using Mconsole.Services;
using PeltaNix.Helper;
using Prism.Ioc;
using Prism.Services.Dialogs;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Xunit;

namespace Mconsole.Tests.Modules
{
    /// <summary>
    /// The console's device menu against the device stand-in on loopback.
    /// </summary>
    [Collection("DeviceMenu")]
    public class DeviceMenuTests : IDisposable
    {
        readonly StandInDevice _device = new StandInDevice();

        /// <summary>
        /// Records the dialog names and the tips dialog's messages, and answers each as the tips
        /// dialog does: its view model, with the button its view shows for the buttons asked (Yes
        /// for a question, else OK).
        /// </summary>
        class AnswerDialogs : IDialogService
        {
            public List<string> Shown { get; } = new List<string>();
            public List<string> Tips { get; } = new List<string>();
            /// <summary>What the user does in the add-by-address dialog, handed the menu's callback.</summary>
            public Action<Action<IDialogResult>> AddByAddress { get; set; }
            public void Show(string name, IDialogParameters parameters, Action<IDialogResult> callback) => ShowDialog(name, parameters, callback);
            public void Show(string name, IDialogParameters parameters, Action<IDialogResult> callback, string windowName) => ShowDialog(name, parameters, callback);
            public void ShowDialog(string name, IDialogParameters parameters, Action<IDialogResult> callback, string windowName) => ShowDialog(name, parameters, callback);
            public void ShowDialog(string name, IDialogParameters parameters, Action<IDialogResult> callback)
            {
                Shown.Add(name);
                if (name == "AddNetDevice")
                {
                    AddByAddress(callback);
                    return;
                }
                if (name == "TipsView") Tips.Add(parameters.GetValue<string>("Message"));
                TipsViewModel tips = new TipsViewModel();
                tips.RequestClose += r => callback?.Invoke(r);
                if (parameters.ContainsKey("Btn_Visibility"))
                    tips.Btn_Visibility = parameters.GetValue<Enum_BtnShow>("Btn_Visibility");
                tips.ClickCommand.Execute(tips.Btn_Visibility == Enum_BtnShow.YesAnNo ? "Yes" : "OK");
            }
        }

        public DeviceMenuTests()
        {
            _device.Start(0, 0, 0);
            NetDeviceScanner.PcAddress = "127.0.0.1";
            DevOperateRelevantMethod.DevicePort = _device.TcpPort;
            ScanNetDevice.SearchAddress = IPAddress.Loopback;
            ScanNetDevice.SearchPort = _device.SearchPort;
            using (UdpClient probe = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
                ScanNetDevice.LocalPort = ((IPEndPoint)probe.Client.LocalEndPoint).Port;
        }

        public void Dispose()
        {
            DevOperateRelevantMethod.Instance.Dispose();
            _device.Dispose();
        }

        static DeviceMenuModel Row(string ip)
        {
            return new DeviceMenuModel(new DevRelatedInfo { ip = ip, devname = "stand-in" }, Enum_ConnectState.Offline, "home", "prj");
        }

        static object Call(object target, string method, params object[] args)
        {
            return target.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(target, args);
        }

        static T Until<T>(Func<T> get) where T : class
        {
            T value = null;
            for (int i = 0; i < 200 && (value = get()) == null; i++)
                Thread.Sleep(50);
            return value;
        }

        /// <summary>
        /// The menu's search (the steps after the licence check of its add button) up to the found
        /// device's row going online.
        /// </summary>
        static DeviceMenuModel Search(DeviceMenuViewModel menu)
        {
            menu.DevOperateRelevantMethod = DevOperateRelevantMethod.Instance;
            Call(menu, "StartDeviceProcessor");
            return Until(() => menu.DeviceList.ToList().FirstOrDefault(item => item.ConnectState == ConnectState.Online));
        }

        [Fact]
        public void ConnectAndAddEndAtTheLicenceRefusal()
        {
            AnswerDialogs dialogs = new AnswerDialogs();
            DeviceMenuViewModel menu = new DeviceMenuViewModel(null, dialogs);
            DeviceMenuModel row = Row("127.0.0.1");
            menu.DeviceList.Add(row);

            menu.ConnectCommand.Execute(row);
            menu.AddDeviceCommand.Execute();

            // The user is told in the tips dialog (with no language loaded, a text reads as its key).
            Assert.Equal(new[] { "Message_DeviceNumOverLimit", "Message_DeviceNumOverLimit" }, dialogs.Tips);
            Assert.Equal(ConnectState.Offline, row.ConnectState);
            Assert.Empty(DevOperateRelevantMethod.Instance.ClientConnectCollection);
        }

        [Fact]
        public void LinkOpensOnceAndASecondConnectToTheSameIPIsRefused()
        {
            DevOperateRelevantMethod link = DevOperateRelevantMethod.Instance = new DevOperateRelevantMethod("127.0.0.1");
            link.StartTCP("127.0.0.1");

            Assert.NotNull(link.GetConnection("127.0.0.1").Result);
            Assert.Equal(SocketState.Open, link.GetCurConnectState(Enum_ConnectType.TCP, "127.0.0.1"));
            Assert.Null(link.GetConnection("127.0.0.1").Result);
        }

        [Fact]
        public void FoundDeviceGoesOnlineAndMuteReachesItAlone()
        {
            // The link takes the port the module's CH9121 record reports, not the devices' default.
            DevOperateRelevantMethod.DevicePort = 1;
            DeviceMenuViewModel menu = new DeviceMenuViewModel(null, new AnswerDialogs());
            // What the row's view hears of it.
            List<string> changed = new List<string>();
            menu.DeviceList.CollectionChanged += (s, e) =>
            {
                foreach (DeviceMenuModel added in e.NewItems)
                    added.PropertyChanged += (o, a) => { lock (changed) changed.Add(a.PropertyName); };
            };
            DeviceMenuModel row = Search(menu);

            Assert.NotNull(row);
            Assert.Equal(_device.ProductID, row.DevRelated.proid);
            Assert.Equal(_device.DevAddr, row.DevRelated.addr);
            Assert.Equal(_device.Name, row.Text);
            lock (changed) Assert.Contains(nameof(DeviceMenuModel.Text), changed);
            // The info reply's version is kept in the row's message.
            Assert.Equal(_device.Version[1], row.DevMess.DevInf.DevVer.Rev2);

            DevRelatedInfo other = new DevRelatedInfo { ip = "127.0.0.2" };
            DevOperateRelevantMethod.Instance.DevRelatedList["other"] = other;
            menu.MuteCommand.Execute(row);

            byte[] gain = Until(() => _device.Kept.TryGetValue(CFunIndex.AMP_DEVICE_GAIN, out byte[] kept) ? kept : null);
            Assert.NotNull(gain);
            Assert.Equal(1, gain[4]);
            Assert.True(row.Mute);
            Assert.Equal(0, other.MainGain.Mute);
        }

        [Fact]
        public void TheMenusGainValueReachesTheLinkedDevice()
        {
            DeviceMenuViewModel menu = new DeviceMenuViewModel(null, new AnswerDialogs());
            Assert.NotNull(Search(menu));

            // What the menu's gain slider hands its command: the value it moved to.
            menu.GainCommand.Execute(-6.5);

            Assert.NotNull(Until(() => _device.Kept.TryGetValue(CFunIndex.AMP_DEVICE_GAIN, out byte[] kept) && BitConverter.ToSingle(kept, 0) == -6.5f ? kept : null));
        }

        [Fact]
        public void IPChangeWritesTheModuleConfigurationAndMovesTheRow()
        {
            DeviceMenuViewModel menu = new DeviceMenuViewModel(null, new AnswerDialogs());
            DeviceMenuModel row = Search(menu);
            Assert.NotNull(row);

            // The IP window's apply (it is a WPF window): the row's guid and the new address.
            Call(menu, "IpUpdateMethod", row.Guid, "127.0.0.9");

            Assert.NotNull(Until(() => row.IP == "127.0.0.9" ? row.IP : null));
            Assert.Equal(new byte[] { 127, 0, 0, 9 }, _device.NetIP);
            Assert.Equal(new byte[] { 255, 0, 0, 0 }, _device.NetMask);

            // The stand-in now takes its frames at the new address: a send reaches it there.
            Assert.NotNull(Until(() => DevOperateRelevantMethod.Instance.GetCurConnectState(Enum_ConnectType.TCP, "127.0.0.9") == SocketState.Open ? row : null));
            menu.MuteCommand.Execute(row);
            Assert.NotNull(Until(() => _device.Kept.TryGetValue(CFunIndex.AMP_DEVICE_GAIN, out byte[] kept) ? kept : null));
        }

        [Fact]
        public void ARemovedDeviceComesBackOnTheNextSearch()
        {
            DeviceMenuViewModel menu = new DeviceMenuViewModel(null, new AnswerDialogs());
            Assert.NotNull(Search(menu));

            menu.DeleteDeviceCommand.Execute();
            Assert.Empty(menu.DeviceList);

            Assert.NotNull(Search(menu));
        }

        [Fact]
        public void ADeviceAddedByItsAddressWithNoSerialGoesOnline()
        {
            // The port typed in the dialog is the one the link takes.
            DevOperateRelevantMethod.DevicePort = 1;
            AnswerDialogs dialogs = new AnswerDialogs();
            DeviceMenuViewModel menu = new DeviceMenuViewModel(null, dialogs);
            AddNetDeviceViewModel dialog = new AddNetDeviceViewModel(null, null);
            dialogs.AddByAddress = close =>
            {
                // The user types the address and port and leaves the serial number empty. The OK
                // path shows WPF message boxes: its link step (OpenConnect, with the typed values),
                // then its close with the device it linked, as the OK path closes on success.
                Assert.True((bool)typeof(AddNetDeviceViewModel).GetMethod("OpenConnect", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(dialog, new object[] { Enum_ConnectType.Network, "127.0.0.1", _device.TcpPort }));
                object device = typeof(AddNetDeviceViewModel).GetField("_device", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog);
                close(new DialogResult(ButtonResult.No, new DialogParameters { { nameof(DevRelatedInfo), device } }));
            };
            // The add button's steps after its licence check: the search, then the dialog.
            menu.DevOperateRelevantMethod = DevOperateRelevantMethod.Instance;
            Call(menu, "AppAddIpAddressDevice");

            DeviceMenuModel row = Until(() => menu.DeviceList.ToList().FirstOrDefault(item => item.ConnectState == ConnectState.Online));
            Assert.NotNull(row);
            Assert.Equal(_device.Name, row.Text);
            Assert.NotNull(row.DevMess);
            // Known by its address, where the OK path takes its data from.
            Assert.Equal("127.0.0.1", dialog.DeviceInfo.SerialNumber);
            Assert.True(AppDev.DeviceInfoList.ContainsKey("127.0.0.1"));
        }

        [Fact]
        public void RemovingOneAndAllDevicesClosesTheirLinks()
        {
            AnswerDialogs dialogs = new AnswerDialogs();
            DeviceMenuViewModel menu = new DeviceMenuViewModel(null, dialogs);
            DevOperateRelevantMethod link = DevOperateRelevantMethod.Instance;
            DeviceMenuModel row = Row("127.0.0.1");
            menu.DeviceList.Add(row);
            link.DevRelatedList["stand-in"] = row.DevRelated;
            // The connect button's step after its licence check.
            ((Task)Call(menu, "ConnectDevice", row, false)).Wait(5000);
            Assert.NotNull(Until(() => row.ConnectState == ConnectState.Online ? row : null));

            menu.DeleteCommand.Execute(row);

            Assert.Equal(new[] { "TipsView" }, dialogs.Shown);
            Assert.Empty(menu.DeviceList);
            Assert.Empty(link.DevRelatedList);
            Assert.Equal(SocketState.Closed, link.GetCurConnectState(Enum_ConnectType.TCP, "127.0.0.1"));

            menu.DeviceList.Add(row);
            Assert.NotNull(link.GetConnection("127.0.0.1").Result);
            menu.DeleteDeviceCommand.Execute();

            Assert.Empty(menu.DeviceList);
            Assert.Empty(link.ClientConnectCollection);
        }
    }
}
