using Mconsole.Commom.MVVM;

namespace Mconsole.Themes.ViewModels
{
    /// <summary>
    /// No access modifier, so this class is internal to this assembly.
    /// </summary>
    partial class DeviceTabViewModel: RegionViewModelBase
    {
    }
}
