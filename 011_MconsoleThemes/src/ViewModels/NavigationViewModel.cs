using System.Windows;
using Mconsole.Commom.MVVM;
using System.Windows.Controls;
using Mconsole.Themes.Models;

namespace Mconsole.Themes.ViewModels
{
    /// <summary>
    /// 导航栏目模型
    /// </summary>
    public partial class NavigationViewModel : RegionViewModelBase
    {
    }
}
