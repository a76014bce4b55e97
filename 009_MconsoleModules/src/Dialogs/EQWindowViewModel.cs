using DevOperate.数据结构模型.Meeting;
using Mconsole.Modules.ViewModels;
using Prism.Services.Dialogs;

namespace Mconsole.Modules.Dialogs
{
    /// <summary>
    /// The EQ dialog: shows the bands of the device's EQ handed in under EQ_MODE.
    /// </summary>
    public class EQWindowViewModel : WinViewModelBase
    {
        public Dev_EQ EQ { get; private set; }

        public override void OnDialogOpened(IDialogParameters parameters)
        {
            EQ = parameters.GetValue<Dev_EQ>(Manager.ConstantHelper.EQ_MODE);
            RaisePropertyChanged(nameof(EQ));
        }
    }
}
