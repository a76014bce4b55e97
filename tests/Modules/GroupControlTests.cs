using Calvonia.Modules.Models;
using DevOperate;
using DeviceStandIn;
using Mconsole.Modules.ViewModels.Wins.Group;
using Mconsole.Modules.ViewModels.Wins.Group.Crl;
using Mconsole.Services;
using Prism.Services.Dialogs;
using System;
using System.IO;
using System.Linq;
using Xunit;

namespace Mconsole.Tests.Modules
{
    /// <summary>
    /// The group screen over two devices the device menu linked, each on its own stand-in: the
    /// one the home screen opened (linked as 127.0.0.1) and one never opened, with the bare message a
    /// connect gives it (linked as 127.1).
    /// </summary>
    public abstract class GroupScreenTest : HomeDeviceTest
    {
        protected readonly StandInDevice _unopened = new StandInDevice();
        /// <summary>The menu's rows: the opened device's, the other's.</summary>
        protected readonly DeviceMenuModel[] _rows;

        protected GroupScreenTest(string definition) : base(definition)
        {
            _unopened.ProductID = _device.ProductID;
            _unopened.Start(0, 0, 0);
            DevOperateRelevantMethod.DevicePort = _unopened.TcpPort;
            Assert.NotNull(DevOperateRelevantMethod.Instance.GetConnection("127.1").Result);
            DevRelatedInfo rel = new DevRelatedInfo { ip = "127.1", guid = Guid.NewGuid().ToString(), proid = _unopened.ProductID, addr = _unopened.DevAddr };
            _rows = new[]
            {
                new DeviceMenuModel(CSysMess.CurDevRel, Enum_ConnectState.Online, "home", "prj") { DevMess = Mess },
                new DeviceMenuModel(rel, Enum_ConnectState.Online, "home", "prj") { DevMess = new DevMess() },
            };
        }

        public override void Dispose()
        {
            base.Dispose();
            _unopened.Dispose();
        }

        /// <summary>Waits until both stand-ins hold a block of the function code (at the module index when given) that passes arrived.</summary>
        protected void AssertBothHold(CFunIndex fun, ushort? module, Func<byte[], int, bool> arrived)
        {
            StandInDevice[] devices = { _device, _unopened };
            Func<int, bool> holds = i => (module == null ? devices[i].Kept.TryGetValue(fun, out byte[] kept) : devices[i].Blocks.TryGetValue((fun, module.Value), out kept)) && arrived(kept, i);
            Assert.True(Wait(() => holds(0) && holds(1)));
        }
    }

    /// <summary>
    /// Two amplifiers the program builds: rows put in one group by their pickers form a group row,
    /// whose gain and mute reach both, and which starts, reopened, from its members' gain.
    /// </summary>
    public class GroupControlTests : GroupScreenTest
    {
        /// <summary>The gain each amplifier holds (the opened one's, the other's).</summary>
        readonly float[] _own = { -10, -4 };

        public GroupControlTests() : base("Rs485/AMP.json")
        {
            _device.Kept[CFunIndex.AMP_DEVICE_GAIN] = BitConverter.GetBytes(_own[0]).Concat(new byte[4]).ToArray();
            _unopened.Kept[CFunIndex.AMP_DEVICE_GAIN] = BitConverter.GetBytes(_own[1]).Concat(new byte[4]).ToArray();
        }

        float Own(GroupModel row) => _own[Array.FindIndex(_rows, r => r.Guid == row.Guid)];

        /// <summary>The group screen opened on the menu's two rows, once each device row shows the gain its device holds.</summary>
        GroupPinViewModel Open()
        {
            GroupPinViewModel screen = new GroupPinViewModel(null, null, null, null);
            screen.OnDialogOpened(new DialogParameters { { "group", _rows } });
            Assert.True(Wait(() => screen.Groups.All(p => p.MainGain.Gain.Value == Own(p))));
            return screen;
        }

        /// <summary>Each device row picks group 3 in its group picker; the rows form one group row of both.</summary>
        static GroupModel PickGroup3(GroupPinViewModel screen)
        {
            foreach (GroupModel row in screen.Groups.ToList())
            {
                row.SelectedItemGroup = screen.Cbb_Grouplist.Single(p => p.Value == 3);
                screen.GroupNoSelectionChangedCommand.Execute(row);
            }
            GroupModel group = Assert.Single(screen.Groups);
            Assert.Equal(2, group.Node.Count);
            return group;
        }

        [Fact]
        public void GroupGainAndMuteReachBothDevices()
        {
            GroupModel group = PickGroup3(Open());

            // Raised by 3 dB, each device goes up 3 dB from its own gain; muted, both are muted.
            group.MainGain.Gain.Value += 3;
            group.GroupSetValueCommand.Execute(null);
            AssertBothHold(CFunIndex.AMP_DEVICE_GAIN, null, (kept, i) => BitConverter.ToSingle(kept, 0) == _own[i] + 3 && kept[4] == 0);
            group.GroupSetValueCommand.Execute("Mute");
            AssertBothHold(CFunIndex.AMP_DEVICE_GAIN, null, (kept, i) => BitConverter.ToSingle(kept, 0) == _own[i] + 3 && kept[4] == 1);
        }

        [Fact]
        public void AReopenedGroupRowStartsFromItsMembersGain()
        {
            GroupPinViewModel screen = Open();
            PickGroup3(screen);
            screen.OnDialogClosed();

            // Opened again, the rows keep their group, and the group row starts from its first device's gain.
            GroupPinViewModel again = new GroupPinViewModel(null, null, null, null);
            again.OnDialogOpened(new DialogParameters { { "group", _rows } });
            GroupModel group = Assert.Single(again.Groups);
            Assert.Equal(Own(group.Node[0]), group.MainGain.Gain.Value);
        }
    }

    /// <summary>
    /// The group delay on two DSPs, the never-opened one first in the group. A DSP's device rows hold
    /// channel rows (GroupChannel: a WPF timer, the EQ bypass block), which can't load here: the
    /// screen's opening runs up to them, and the group row's delay control is made as the group row
    /// makes it, over its devices.
    /// </summary>
    public class GroupDelayTests : GroupScreenTest
    {
        public GroupDelayTests() : base("Ethernet/DSP.json")
        {
        }

        [Fact]
        public void GroupDelayReachesBothDevicesFromTheOneNeverOpened()
        {
            DeviceMenuModel[] devices = { _rows[1], _rows[0] };
            // The opening stops at the channel rows where WPF can't load.
            try { new GroupPinViewModel(null, null, null, null).OnDialogOpened(new DialogParameters { { "group", devices } }); }
            catch (FileNotFoundException) { }

            // The opening built the never-opened device; its Out1 delay, shown by the group row's control, set to 12.5 ms.
            Type type = typeof(CrlViewModelBase).Assembly.GetType("Mconsole.Modules.ViewModels.Wins.Group.Crl.DelayCrlViewModel");
            Assert.True(devices[0].DevMess.Delay_Out_List?.ContainsKey("Out1"));
            CrlViewModelBase control = (CrlViewModelBase)Activator.CreateInstance(type, devices, Enum_Channel_Type.Out, "Out1");
            control.CreateData(null);
            ((ProDelay)type.GetProperty("Delay").GetValue(control)).Delay.Time = 12.5f;

            byte[] time = BitConverter.GetBytes(12.5f);
            AssertBothHold(CFunIndex.FUN_DELAY_SET, Mess.Delay_Out_List["Out1"].DevModule.Index,
                (kept, _) => Enumerable.Range(0, kept.Length - 3).Any(i => kept.Skip(i).Take(4).SequenceEqual(time)));
            control.Dispose();
        }
    }
}
