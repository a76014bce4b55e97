using DevOperate.数据结构模型.Meeting;
using Mconsole.Modules.Models.Common;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using static Calvonia.Modules.Models.Meeting.MeetingDataBase;

namespace Mconsole.Modules.Models.Meeting
{
    /// <summary>The menus of the meeting devices' management views, set for the display pairing.</summary>
    public class MeetingMenuHelpers
    {
        public ObservableCollection<MeetingMenuBase> WiredMicManagementViewModel(PairMode mode, ObservableCollection<MeetingMenuBase> menus) =>
            Menus(mode, menus, "无线连接", "SEAT DOWN");

        public ObservableCollection<MeetingMenuBase> WirelessHostManagementViewModel(PairMode mode, ObservableCollection<MeetingMenuBase> menus) =>
            Menus(mode, menus, "绑定", "SEAT DOWN", "WIRELESS UP", "MOVEABLE WIRELESS UP");

        /// <summary>
        /// One item a wireless microphone of the host (MainData.DevList), named after it, whose
        /// pairing pairs that microphone (its code).
        /// </summary>
        public ObservableCollection<MeetingMenuBase> WirelessMicManagementViewModel() =>
            new ObservableCollection<MeetingMenuBase>(MainData.DevList.Where(d => d.TypeID == DevType_Enum.WirelessMic)
                .Select(d => new MeetingMenuBase { Name = d.DevName, IsEnabled = true, devcode = new List<DevOperate.devcode> { new DevOperate.devcode { Code = (ushort)d.ID, Mac = d.Mac } } }));

        /// <summary>
        /// The items (made once, from names) are bound in Single mode (selected, offering 解绑) and
        /// unbound in Different mode (offering bindText).
        /// </summary>
        private static ObservableCollection<MeetingMenuBase> Menus(PairMode mode, ObservableCollection<MeetingMenuBase> menus, string bindText, params string[] names)
        {
            menus ??= new ObservableCollection<MeetingMenuBase>(names.Select(n => new MeetingMenuBase { Name = n, IsEnabled = true }));
            foreach (MeetingMenuBase item in menus)
            {
                item.IsSelected = mode == PairMode.Single;
                item.MenuText = item.IsSelected ? "解绑" : bindText;
            }
            return menus;
        }
    }
}
