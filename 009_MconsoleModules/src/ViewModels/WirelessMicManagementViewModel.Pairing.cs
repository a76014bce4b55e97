using Mconsole.Modules.Models.Meeting;

namespace Mconsole.Modules.ViewModels
{
    public partial class WirelessMicManagementViewModel
    {
        /// <summary>The pairing operations on the host's link.</summary>
        private readonly MeetingDevOperate devOperator = Dipr.OperateDev;
    }
}
