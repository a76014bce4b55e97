using Calvonia.Modules.Models;
using DevOperate;
using Mconsole.Modules.ViewModels.Wins.Group.Crl;
using Mconsole.Services;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Mconsole.Modules.ViewModels.Wins.Group
{
    /// <summary>
    /// What the group screen does in this version beyond GroupPinViewModel.cs: the device menu's
    /// rows it was handed (by guid), the main gain of a device row and of a group row (the devices
    /// that share a group number, DevMess.GroupInfo), and a group row's delay and EQ controls, which
    /// set a channel on every device of the group.
    /// </summary>
    public partial class GroupPinViewModel
    {
        private readonly Dictionary<string, DeviceMenuModel> _devices = new Dictionary<string, DeviceMenuModel>();

        /// <summary>Per group row, the gain its members were last moved from.</summary>
        private readonly Dictionary<GroupModel, float> _groupGains = new Dictionary<GroupModel, float>();

        /// <summary>The delay and EQ controls stop listening when the screen closes.</summary>
        public override void OnDialogClosed()
        {
            ReleaseGroupRows();
        }

        private void ReleaseGroupRows()
        {
            Groups?.SelectMany(p => p.Delays.Concat(p.EQs)).ToList().ForEach(p => p.Dispose());
            _groupGains.Clear();
        }

        /// <summary>A set on a device row sends that device's main gain ("Mute" toggles it first).</summary>
        private void WatchDeviceRow(GroupModel device)
        {
            device.DeviceTabSetValueEvent += parameter =>
            {
                Apply(device.MainGain.Gain, parameter);
                Send(device);
            };
        }

        /// <summary>
        /// A device row starts from the main gain the device holds: its gain block (the amplifier's
        /// device gain, AMP_DEVICE_GAIN, read back value first, asked with a blank block) replaces the row's
        /// and is kept in the device's DevMess.MainGain, which the row of a reopened screen starts from.
        /// </summary>
        private static void ReadMainGain(GroupModel device, DevRelatedInfo rel, DevMess mess)
        {
            DevOperateRelevantMethod.Instance?.ReadBack<AMPTempLimit>(rel, new AMPTempLimit(), CFunIndex.FUN_DEV_TEMP_LIMIT_GAIN_GET,
                answer => mess.MainGain = device.MainGain = new ProGain { Gain = new Gain { Value = answer.UpperLimit, Mute = device.MainGain.Gain.Mute } });
        }

        /// <summary>
        /// A group row over its member rows: its gain starts from the first member's, and a change of
        /// it moves every member's own gain by as much. It holds one delay control per channel of its
        /// first device and one EQ control per channel direction, each set on every device of the group.
        /// </summary>
        private GroupModel NewGroupRow(List<GroupModel> members)
        {
            Gain first = members[0].MainGain.Gain;
            GroupModel group = new GroupModel(null)
            {
                GroupInfo = members[0].GroupInfo,
                MainGain = new ProGain { Gain = new Gain { Value = first.Value, Mute = first.Mute } },
                Node = new ObservableCollection<GroupModel>(members),
                OnlineCount = members.Count(p => p.IsOnline),
            };
            _groupGains[group] = first.Value;
            List<DeviceMenuModel> devices = members.Select(p => _devices[p.Guid]).ToList();
            foreach (Enum_Channel_Type type in new[] { Enum_Channel_Type.In, Enum_Channel_Type.Out })
            {
                foreach (string channel in devices[0].DevMess.Get_Delay_For_Type(type)?.Keys ?? Enumerable.Empty<string>())
                {
                    DelayCrlViewModel delay = new DelayCrlViewModel(devices, type, channel);
                    delay.CreateData(null);
                    group.Delays.Add(delay);
                }
                if (devices[0].DevMess.Get_PEQ_For_Type(type)?.Count > 0)
                    AddEQChart(group, devices, type);
            }
            group.GroupTabSetValueEvent += parameter => SetGroup(group, parameter);
            return group;
        }

        /// <summary>The group's EQ control of one channel direction (a WPF-bound view model, so made only here).</summary>
        private static void AddEQChart(GroupModel group, List<DeviceMenuModel> devices, Enum_Channel_Type type)
        {
            EQChartCrlViewModel eq = new EQChartCrlViewModel(devices, type);
            eq.CreateData(null);
            group.EQs.Add(eq);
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
            float change = group.MainGain.Gain.Value - _groupGains[group];
            _groupGains[group] = group.MainGain.Gain.Value;
            foreach (GroupModel device in group.Node)
            {
                device.MainGain.Gain.Value += change;
                device.MainGain.Gain.Mute = group.MainGain.Gain.Mute;
                Send(device);
            }
        }

        private void Send(GroupModel device)
        {
            DevRelatedInfo rel = GetRelatedInfo(device.Guid);
            rel.MainGain.Value = device.MainGain.Gain.Value;
            rel.MainGain.Mute = device.MainGain.Gain.Mute;
            DevOperateRelevantMethod.Instance.SendMainGain(rel);
        }
    }
}
