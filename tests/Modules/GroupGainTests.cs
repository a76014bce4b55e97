using Calvonia.Modules.Models;
using DevOperate;
using DeviceStandIn;
using Mconsole.Modules.ViewModels.Wins.Group;
using Mconsole.Services;
using Prism.Services.Dialogs;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Xunit;

namespace Mconsole.Tests.Modules
{
    /// <summary>
    /// The group screen (J22): a gain set on a group row reaches every device of the group, here two
    /// device stand-ins on loopback (one linked as 127.0.0.1, the other as 127.1).
    /// </summary>
    public class GroupGainTests : IDisposable
    {
        readonly StandInDevice[] _devices = { new StandInDevice(), new StandInDevice() };

        public void Dispose()
        {
            DevOperateRelevantMethod.Instance.Dispose();
            foreach (StandInDevice device in _devices)
                device.Dispose();
        }

        [Fact]
        public void GroupGainReachesEveryDeviceOfTheGroup()
        {
            DevOperateRelevantMethod link = DevOperateRelevantMethod.Instance = new DevOperateRelevantMethod("127.0.0.1");
            link.StartTCP("127.0.0.1");
            List<DeviceMenuModel> rows = new List<DeviceMenuModel>();
            string[] ips = { "127.0.0.1", "127.1" };
            for (int i = 0; i < 2; i++)
            {
                _devices[i].Start(0, 0, 0);
                DevOperateRelevantMethod.DevicePort = _devices[i].TcpPort;
                Assert.NotNull(link.GetConnection(ips[i]).Result);
                DevRelatedInfo rel = new DevRelatedInfo { ip = ips[i], guid = "dsp" + i, proid = _devices[i].ProductID, addr = _devices[i].DevAddr };
                rows.Add(new DeviceMenuModel(rel, Enum_ConnectState.Online, "home", "prj")
                {
                    DevMess = new DevMess { GroupInfo = new ProGroup { GroupNo = 3, NameText = "G3" } },
                });
            }
            GroupPinViewModel screen = new GroupPinViewModel();
            screen.OnDialogOpened(new DialogParameters { { "group", rows } });

            GroupModel group = Assert.Single(screen.Groups);
            Assert.Equal(2, group.Node.Count);
            group.MainGain.Gain.Value = -9.5f;
            group.GroupSetValueCommand.Execute(null);

            Func<StandInDevice, bool> arrived = d => d.Kept.TryGetValue(CFunIndex.AMP_DEVICE_GAIN, out byte[] kept) && BitConverter.ToSingle(kept, 0) == -9.5f;
            for (int i = 0; i < 100 && !_devices.All(arrived); i++)
                Thread.Sleep(50);
            Assert.All(_devices, d => Assert.True(arrived(d)));
        }
    }
}
