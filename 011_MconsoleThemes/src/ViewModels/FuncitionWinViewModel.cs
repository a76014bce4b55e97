using Mconsole.Commom.MVVM;

namespace Mconsole.Themes.ViewModels
{
    /// <summary>
    /// 仪器功能码
    /// </summary>
    public partial class FuncitionWinViewModel : RegionViewModelBase
    {
    }
}
