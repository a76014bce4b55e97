using Calvonia.Modules.Models;
using DevOperate;
using DeviceStandIn;
using Mconsole.Modules.Models.Win;
using Mconsole.Modules.ViewModels;
using Mconsole.Services;
using Prism.Ioc;
using Prism.Services.Dialogs;
using System;
using System.Collections.Generic;
using System.Reflection;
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
        /// Answers every question with the given button and records the dialog names and the
        /// messages of the tips dialog.
        /// </summary>
        class AnswerDialogs : IDialogService
        {
            public List<string> Shown { get; } = new List<string>();
            public List<string> Tips { get; } = new List<string>();
            public void Show(string name, IDialogParameters parameters, Action<IDialogResult> callback) => ShowDialog(name, parameters, callback);
            public void Show(string name, IDialogParameters parameters, Action<IDialogResult> callback, string windowName) => ShowDialog(name, parameters, callback);
            public void ShowDialog(string name, IDialogParameters parameters, Action<IDialogResult> callback, string windowName) => ShowDialog(name, parameters, callback);
            public void ShowDialog(string name, IDialogParameters parameters, Action<IDialogResult> callback)
            {
                Shown.Add(name);
                if (name == "TipsView") Tips.Add(parameters.GetValue<string>("Message"));
                callback?.Invoke(new DialogResult(ButtonResult.Yes));
            }
        }

        public DeviceMenuTests()
        {
            _device.Start(0, 0, 0);
            NetDeviceScanner.PcAddress = "127.0.0.1";
            DevOperateRelevantMethod.DevicePort = _device.TcpPort;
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
        public void RemovingOneAndAllDevicesClosesTheirLinks()
        {
            AnswerDialogs dialogs = new AnswerDialogs();
            DeviceMenuViewModel menu = new DeviceMenuViewModel(null, dialogs);
            DevOperateRelevantMethod link = DevOperateRelevantMethod.Instance;
            DeviceMenuModel row = Row("127.0.0.1");
            menu.DeviceList.Add(row);
            Assert.NotNull(link.GetConnection("127.0.0.1").Result);

            menu.DeleteCommand.Execute(row);

            Assert.Equal(new[] { "TipsView" }, dialogs.Shown);
            Assert.Empty(menu.DeviceList);
            Assert.Equal(SocketState.Closed, link.GetCurConnectState(Enum_ConnectType.TCP, "127.0.0.1"));

            menu.DeviceList.Add(row);
            Assert.NotNull(link.GetConnection("127.0.0.1").Result);
            menu.DeleteDeviceCommand.Execute();

            Assert.Empty(menu.DeviceList);
            Assert.Empty(link.ClientConnectCollection);
        }

        [Fact]
        public void AddNetDeviceOpensTheLinkOnceAndRegistersTheDevice()
        {
            DevOperateRelevantMethod link = DevOperateRelevantMethod.Instance = new DevOperateRelevantMethod("127.0.0.1");
            link.StartTCP("127.0.0.1");
            AddNetDeviceViewModel dialog = new AddNetDeviceViewModel(null, null);
            dialog.DeviceInfo = new DeviceInfoModel { SerialNumber = "SN-1" };
            // OpenConnect is the dialog's link step (its OK path shows WPF message boxes).
            MethodInfo openConnect = typeof(AddNetDeviceViewModel).GetMethod("OpenConnect", BindingFlags.NonPublic | BindingFlags.Instance);

            Assert.True((bool)openConnect.Invoke(dialog, new object[] { Enum_ConnectType.TCP, "127.0.0.1", 0 }));
            Assert.Equal(SocketState.Open, link.GetCurConnectState(Enum_ConnectType.TCP, "127.0.0.1"));
            Assert.False((bool)openConnect.Invoke(dialog, new object[] { Enum_ConnectType.TCP, "127.0.0.1", 0 }));
            Assert.True(AppDev.DeviceInfoList.ContainsKey("SN-1"));
        }
    }
}
