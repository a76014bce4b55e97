using Mconsole.Modules.Models.Meeting;
using System.Collections.Generic;
using System.Linq;

namespace Mconsole.Modules.ViewModels
{
    public partial class WirelessHostManagementViewModel
    {
        /// <summary>The host's guid (Guid).</summary>
        private string guid => Guid;

        /// <summary>The meeting under way.</summary>
        private MeetingInfo Meeting => globalInfo.Meeting;

        private List<ForceUsbInfo> ForceUsbInfoList => globalInfo.ForceUsbInfoList;

        /// <summary>The other online receiver host shown together (多显示) with no user signed in.</summary>
        private string LogOffice2Guid => deviceInfoList.FirstOrDefault(x => x.type == "host" && x.status == dev_status.online && x.pair_mode == PairMode.Different && x.username == "-" && x.usb_device_type == "reveiver" && x.dev_guid != guid)?.dev_guid;
    }
}
