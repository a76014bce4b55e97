using Mconsole.Modules.ViewModels.Wins.Group;
using Mconsole.Modules.Views.Wins.Group;
using Prism.Ioc;

namespace Mconsole.Modules
{
    /// <summary>Group control across devices: the group screen and the channel dialog, under their view names;
    /// the device channel tabs (DeviceTabView) under "CommonView", which the channel dialog navigates its ContentRegion to.</summary>
    internal static class GroupRegistrations
    {
        public static void Register(IContainerRegistry containerRegistry)
        {
            containerRegistry.RegisterDialog<GroupPinView, GroupPinViewModel>(nameof(GroupPinView));
            containerRegistry.RegisterDialog<ChannelOperaView, ChannelOperaViewModel>(nameof(ChannelOperaView));
            containerRegistry.RegisterForNavigation<DeviceTabView>("CommonView");
        }
    }
}
