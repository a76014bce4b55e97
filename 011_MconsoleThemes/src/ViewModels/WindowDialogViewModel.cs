using Mconsole.Commom.MVVM;
using System.Windows.Controls;
using System.Windows;

namespace Mconsole.Themes.ViewModels
{
    /// <summary>
    /// 对话框模型
    /// </summary>
    public partial class WindowDialogViewModel : RegionViewModelBase
    {
    }
}
