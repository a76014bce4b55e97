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
    /// The group screen (J22): device rows put in one group by their group pickers form a group row,
    /// and a gain or delay set on it reaches every device of the group, here two device stand-ins on
    /// loopback (one linked as 127.0.0.1, the other as 127.1).
    /// </summary>
    public class GroupControlTests : IDisposable
    {
        readonly StandInDevice[] _devices = { new StandInDevice(), new StandInDevice() };

        public void Dispose()
        {
            DevOperateRelevantMethod.Instance.Dispose();
            foreach (StandInDevice device in _devices)
                device.Dispose();
        }

        /// <summary>Links both stand-ins and opens the group screen on them, each device with its own DevMess (by its index).</summary>
        private GroupPinViewModel OpenGroup(Func<int, DevMess> mess, out List<DeviceMenuModel> rows)
        {
            DevOperateRelevantMethod link = DevOperateRelevantMethod.Instance = new DevOperateRelevantMethod("127.0.0.1");
            link.StartTCP("127.0.0.1");
            rows = new List<DeviceMenuModel>();
            string[] ips = { "127.0.0.1", "127.1" };
            for (int i = 0; i < 2; i++)
            {
                _devices[i].Start(0, 0, 0);
                DevOperateRelevantMethod.DevicePort = _devices[i].TcpPort;
                Assert.NotNull(link.GetConnection(ips[i]).Result);
                DevRelatedInfo rel = new DevRelatedInfo { ip = ips[i], guid = "dsp" + i, proid = _devices[i].ProductID, addr = _devices[i].DevAddr };
                rows.Add(new DeviceMenuModel(rel, Enum_ConnectState.Online, "home", "prj") { DevMess = mess(i) });
            }
            GroupPinViewModel screen = new GroupPinViewModel(null, null, null, null);
            screen.OnDialogOpened(new DialogParameters { { "group", rows } });
            return screen;
        }

        /// <summary>Each device row picks group 3 in its group picker; the rows form one group row of both.</summary>
        private static GroupModel PickGroup3(GroupPinViewModel screen, List<DeviceMenuModel> rows)
        {
            foreach (GroupModel row in screen.Groups.ToList())
            {
                row.SelectedItemGroup = screen.Cbb_Grouplist.Single(p => p.Value == 3);
                screen.GroupNoSelectionChangedCommand.Execute(row);
            }
            GroupModel group = Assert.Single(screen.Groups);
            Assert.Equal(2, group.Node.Count);
            // The group number is kept in each device's message.
            Assert.All(rows, row => Assert.Equal(3, row.DevMess.GroupInfo.GroupNo));
            return group;
        }

        /// <summary>Waits until every stand-in holds a frame that passes arrived, then asserts it.</summary>
        private void AssertEveryDevice(Func<StandInDevice, bool> arrived)
        {
            for (int i = 0; i < 100 && !_devices.All(arrived); i++)
                Thread.Sleep(50);
            Assert.All(_devices, d => Assert.True(arrived(d)));
        }

        [Fact]
        public void GroupGainMovesEveryDeviceOfTheGroupFromItsOwnGain()
        {
            // Each device holds its own gain; the device rows start from it.
            float[] own = { -10, -4 };
            for (int i = 0; i < 2; i++)
                _devices[i].Kept[CFunIndex.AMP_DEVICE_GAIN] = BitConverter.GetBytes(own[i]).Concat(new byte[4]).ToArray();
            GroupPinViewModel screen = OpenGroup(_ => new DevMess(), out List<DeviceMenuModel> rows);
            for (int i = 0; i < 100 && !screen.Groups.All(p => p.MainGain.Gain.Value == own[rows.FindIndex(r => r.Guid == p.Guid)]); i++)
                Thread.Sleep(50);
            Assert.All(screen.Groups, p => Assert.Equal(own[rows.FindIndex(r => r.Guid == p.Guid)], p.MainGain.Gain.Value));

            // The group row starts from its first device's gain; raised by 3 dB, each device goes up
            // 3 dB from its own gain.
            GroupModel group = PickGroup3(screen, rows);
            float start = group.MainGain.Gain.Value;
            Assert.Equal(group.Node[0].MainGain.Gain.Value, start);
            group.MainGain.Gain.Value = start + 3;
            group.GroupSetValueCommand.Execute(null);

            AssertEveryDevice(d => d.Kept.TryGetValue(CFunIndex.AMP_DEVICE_GAIN, out byte[] kept) && BitConverter.ToSingle(kept, 0) == own[Array.IndexOf(_devices, d)] + 3);
        }

        [Fact]
        public void GroupDelayReachesEveryDeviceOfTheGroup()
        {
            GroupPinViewModel screen = OpenGroup(_ => new DevMess { Delay_Out_List = new Dictionary<string, ProDelay> { ["Out1"] = new ProDelay() } },
                out List<DeviceMenuModel> rows);

            // The group row's control shows its first device's Out1 delay; the view edits its time.
            GroupModel group = PickGroup3(screen, rows);
            Assert.Single(group.Delays);
            DeviceMenuModel first = rows.Single(p => p.Guid == group.Node[0].Guid);
            first.DevMess.Delay_Out_List["Out1"].Delay.Time = 12.5f;

            byte[] time = BitConverter.GetBytes(12.5f);
            AssertEveryDevice(d => d.Kept.TryGetValue(CFunIndex.FUN_DELAY_SET, out byte[] kept)
                && Enumerable.Range(0, kept.Length - 3).Any(i => kept.Skip(i).Take(4).SequenceEqual(time)));
            Assert.Equal(12.5f, rows.Single(p => p != first).DevMess.Delay_Out_List["Out1"].Delay.Time);
        }
    }
}
