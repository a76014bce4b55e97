using DevOperate.数据结构模型.Meeting;
using Mconsole.Modules.Models.Meeting;
using System;
using System.Collections.ObjectModel;
using static Calvonia.Modules.Models.Meeting.MeetingDataBase;

namespace Mconsole.Modules.Models.Common
{
    /// <summary>
    /// The meeting devices of the current host, shared by the meeting pages.
    /// </summary>
    public static partial class MainData
    {
        public static ObservableCollection<MeetingDevInfo> DevList { get; } = new ObservableCollection<MeetingDevInfo>();

        /// <summary>
        /// Fills DevList anew, when the meeting view opens, from the devices the host's management
        /// API lists that are of a kind the meeting pages know (DevType_Enum: host, RF unit, wireless
        /// microphone): a device's code (ID) is its guid, its type (TypeID) the API's type name.
        /// </summary>
        public static void LoadDevList()
        {
            DevList.Clear();
            foreach (MeetingDevice device in DevManageApi.Instance.ConnectedDevList())
            {
                if (!Enum.TryParse(device.type, true, out DevType_Enum type))
                    continue;
                DevList.Add(new MeetingDevInfo
                {
                    Index = DevList.Count,
                    ID = int.TryParse(device.dev_guid, out int id) ? id : 0,
                    TypeID = type,
                    DevName = device.dev_guid,
                    OnlineStatus = device.status == dev_status.online,
                });
            }
        }
    }
}
