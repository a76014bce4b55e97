using Mconsole.Modules.Models.Meeting;
using System.Collections.ObjectModel;

namespace Mconsole.Modules.Models.Common
{
    /// <summary>
    /// The meeting devices of the current host, shared by the meeting pages.
    /// </summary>
    public static class MainData
    {
        public static ObservableCollection<MeetingDevInfo> DevList { get; } = new ObservableCollection<MeetingDevInfo>();
    }
}
