using System.Windows;
using Mconsole.Commom.MVVM;

namespace Mconsole.Themes.ViewModels
{
    /// <summary>
    /// Public and empty, so all its behaviour comes from RegionViewModelBase.
    /// </summary>
    public partial class DeviceItemViewModel : RegionViewModelBase
    {
    }
}
