using Mconsole.Modules.ViewModels;
using Mconsole.Modules.Views;
using Prism.Ioc;

namespace Mconsole.Modules
{
    /// <summary>Total gain panel and its total settings dialog, the output gain view.</summary>
    internal static class MatrixGainRegistrations
    {
        public static void Register(IContainerRegistry containerRegistry)
        {
            containerRegistry.RegisterForNavigation<TotalGainView>("TotalGainView");
            containerRegistry.RegisterForNavigation<OutGainView, OutGainViewModel>("OutGainView");
            containerRegistry.RegisterDialog<SetTotalView, SetTotalViewModel>(NameList.SetTotalView);
        }
    }
}
