using Mconsole.Modules.ViewModels;
using Mconsole.Modules.Views.Wins;
using Prism.Ioc;

namespace Mconsole.Modules
{
    /// <summary>
    /// Channel amplifier info: the chips' gain dialog under its view name (nothing
    /// opens it by another).
    /// </summary>
    internal static class ChannelAmpRegistrations
    {
        public static void Register(IContainerRegistry containerRegistry)
        {
            containerRegistry.RegisterDialog<ChannelAMPInfoView, ChannelAMPInfoViewModel>(nameof(ChannelAMPInfoView));
        }
    }
}
