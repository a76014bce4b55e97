using Calvonia.Modules.Models;
using DevOperate;
using Mconsole.Modules.ViewModels.Wins.Group.Crl;
using Mconsole.Services;
using Prism.Services.Dialogs;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Mconsole.Modules.ViewModels.Wins.Group
{
    /// <summary>
    /// The group screen over this version's device rows; the other copy of this class
    /// (GroupPinViewModel.cs, written for another version's device store) stays out of the build.
    /// The "group" parameter hands in the device menu's rows: each row with a DevMess becomes a
    /// device row (GroupModel), and the devices that share a group number (DevMess.GroupInfo) are
    /// the Node of one group row. A set on a device row goes to that device, a set on a group row
    /// to every device of the group, each as the device's main gain over DevOperateRelevantMethod;
    /// a group row's delay controls (DelayCrlViewModel) send a channel's delay to every device of the group.
    /// </summary>
    public partial class GroupPinViewModel : WinViewModelBase
    {
        private readonly Dictionary<GroupModel, DeviceMenuModel> _devices = new Dictionary<GroupModel, DeviceMenuModel>();

        public ObservableCollection<GroupModel> Groups { get; } = new ObservableCollection<GroupModel>();

        /// <summary>The delay controls stop listening when the screen closes.</summary>
        public override void OnDialogClosed()
        {
            Groups.SelectMany(p => p.Delays).ToList().ForEach(p => p.Dispose());
        }

        public override void OnDialogOpened(IDialogParameters parameters)
        {
            OnDialogClosed();
            Groups.Clear();
            _devices.Clear();
            if (!parameters.ContainsKey("group"))
                return;
            List<GroupModel> devices = parameters.GetValue<IEnumerable<DeviceMenuModel>>("group")
                .Where(p => p.DevMess != null && p.DevRelated != null).Select(NewDeviceRow).ToList();
            foreach (IGrouping<byte, GroupModel> members in devices.GroupBy(p => p.GroupInfo?.GroupNo ?? 0))
            {
                // Devices without a group number stay rows of their own.
                if (members.Key == 0)
                {
                    members.ToList().ForEach(Groups.Add);
                    continue;
                }
                GroupModel group = new GroupModel(null)
                {
                    GroupInfo = members.First().GroupInfo,
                    MainGain = new ProGain { Gain = new Gain() },
                    Node = new ObservableCollection<GroupModel>(members),
                    OnlineCount = members.Count(p => DevOperateRelevantMethod.Instance.ClientConnectCollection.ContainsKey(_devices[p].DevRelated.Ip ?? string.Empty)),
                };
                // One delay control per channel of the group's first device, set on every device of the group.
                foreach (Enum_Channel_Type type in new[] { Enum_Channel_Type.In, Enum_Channel_Type.Out })
                    foreach (string channel in _devices[members.First()].DevMess.Get_Delay_For_Type(type)?.Keys ?? Enumerable.Empty<string>())
                    {
                        DelayCrlViewModel delay = new DelayCrlViewModel(members.Select(p => _devices[p]), type, channel);
                        delay.CreateData(null);
                        group.Delays.Add(delay);
                    }
                group.GroupTabSetValueEvent += parameter => SetGroup(group, parameter);
                Groups.Add(group);
            }
        }

        private GroupModel NewDeviceRow(DeviceMenuModel row)
        {
            DevMess mess = row.DevMess;
            GroupModel device = new GroupModel(null)
            {
                DeviceName = mess.DevName,
                FactoryName = mess.FactoryName,
                DeviceMark = mess.AMPDeviceMark,
                Status = mess.Status,
                GroupInfo = mess.GroupInfo,
                Preset = mess.PresetInfo25Q64,
                MainGain = mess.MainGain?.Gain != null ? mess.MainGain : new ProGain { Gain = new Gain() },
                IpAddress = row.IP,
            };
            _devices[device] = row;
            device.DeviceTabSetValueEvent += parameter =>
            {
                Apply(device.MainGain.Gain, parameter);
                Send(device);
            };
            return device;
        }

        /// <summary>
        /// "Mute" toggles the row's mute; any other parameter leaves the row as the view set it.
        /// </summary>
        private static void Apply(Gain gain, object parameter)
        {
            if ("Mute".Equals(parameter))
                gain.Mute = (byte)(gain.Mute == 0 ? 1 : 0);
        }

        private void SetGroup(GroupModel group, object parameter)
        {
            Apply(group.MainGain.Gain, parameter);
            foreach (GroupModel device in group.Node)
            {
                device.MainGain.Gain.Value = group.MainGain.Gain.Value;
                device.MainGain.Gain.Mute = group.MainGain.Gain.Mute;
                Send(device);
            }
        }

        private void Send(GroupModel device)
        {
            DevRelatedInfo rel = _devices[device].DevRelated;
            rel.MainGain.Value = device.MainGain.Gain.Value;
            rel.MainGain.Mute = device.MainGain.Gain.Mute;
            DevOperateRelevantMethod.Instance.SendMainGain(rel);
        }
    }
}
