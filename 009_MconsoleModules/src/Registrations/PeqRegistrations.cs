using Mconsole.Modules.ViewModels;
using Mconsole.Modules.Views;
using Prism.Ioc;

namespace Mconsole.Modules
{
    /// <summary>The PEQ panel: its reset asks "BaseDialogConfirm", the tips dialog's OK confirms.</summary>
    internal static class PeqRegistrations
    {
        public static void Register(IContainerRegistry containerRegistry)
        {
            containerRegistry.RegisterDialog<TipsView, TipsViewModel>("BaseDialogConfirm");
        }
    }
}
