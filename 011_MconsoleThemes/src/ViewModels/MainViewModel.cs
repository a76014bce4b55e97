using System.Windows;
using Mconsole.Commom.MVVM;
using System.Windows.Controls;
using System.Windows.Interop;

namespace Mconsole.Themes.ViewModels
{
    /// <summary>
    /// 主页面模型
    /// </summary>
    public partial class MainViewModel : RegionViewModelBase
    {
    }
}
