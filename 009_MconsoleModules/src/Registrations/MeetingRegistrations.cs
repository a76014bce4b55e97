using Mconsole.Modules.ViewModels;
using Mconsole.Modules.Views;
using Prism.Ioc;

namespace Mconsole.Modules
{
    /// <summary>Meeting devices (J16) and wireless (J17): the meeting view and the pages its frame shows, by view name.</summary>
    internal static class MeetingRegistrations
    {
        public static void Register(IContainerRegistry containerRegistry)
        {
            containerRegistry.RegisterForNavigation<MeetingView>(nameof(MeetingView));
            containerRegistry.RegisterForNavigation<WirelessMicManagement>(nameof(WirelessMicManagement));
            containerRegistry.RegisterForNavigation<WirelessHostManagement>(nameof(WirelessHostManagement));
            containerRegistry.RegisterDialog<WirelessMicPairingView, WirelessMicPairingViewModel>("WirelessMicPairingDialog");
        }
    }
}
