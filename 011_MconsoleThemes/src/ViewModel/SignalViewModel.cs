using Mconsole.Themes.Models;
using System.Windows;
using Prism.Commands;
using System.Windows.Media.TextFormatting;
using Mconsole.Commom.MVVM;

namespace Mconsole.Themes.ViewModel
{
    /// <summary>
    /// Declared in the ViewModel namespace, not ViewModels like the other view models.
    /// </summary>
    public partial class SignalViewModel : RegionViewModelBase
    {

    }
}
