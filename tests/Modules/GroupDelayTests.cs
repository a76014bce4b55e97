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
    /// The group screen (J22): a delay set on a group row's channel reaches that channel of every
    /// device of the group, here two device stand-ins on loopback (127.0.0.1 and 127.1).
    /// </summary>
    public class GroupDelayTests : IDisposable
    {
        readonly StandInDevice[] _devices = { new StandInDevice(), new StandInDevice() };

        public void Dispose()
        {
            DevOperateRelevantMethod.Instance.Dispose();
            foreach (StandInDevice device in _devices)
                device.Dispose();
        }

        [Fact]
        public void GroupDelayReachesEveryDeviceOfTheGroup()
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
                    DevMess = new DevMess { GroupInfo = new ProGroup { GroupNo = 3 }, Delay_Out_List = new Dictionary<string, ProDelay> { ["Out1"] = new ProDelay() } },
                });
            }
            GroupPinViewModel screen = new GroupPinViewModel();
            screen.OnDialogOpened(new DialogParameters { { "group", rows } });

            // The group row's control shows the first device's Out1 delay; the view edits its time.
            Assert.Single(Assert.Single(screen.Groups).Delays);
            rows[0].DevMess.Delay_Out_List["Out1"].Delay.Time = 12.5f;

            byte[] time = BitConverter.GetBytes(12.5f);
            Func<StandInDevice, bool> arrived = d => d.Kept.TryGetValue(CFunIndex.FUN_DELAY_SET, out byte[] kept)
                && Enumerable.Range(0, kept.Length - 3).Any(i => kept.Skip(i).Take(4).SequenceEqual(time));
            for (int i = 0; i < 100 && !_devices.All(arrived); i++)
                Thread.Sleep(50);
            Assert.All(_devices, d => Assert.True(arrived(d)));
            Assert.Equal(12.5f, rows[1].DevMess.Delay_Out_List["Out1"].Delay.Time);
        }
    }
}
