using DevOperate;
using Prism.Services.Dialogs;

namespace Mconsole.Modules.ViewModels
{
    /// <summary>
    /// The total settings dialog of the total gain panel (NameList.SetTotalView): the all-channel
    /// switches of one side (its TotalBypass, handed in as "Model"), titled by the function being set.
    /// </summary>
    public class SetTotalViewModel : WinViewModelBase
    {
        private TotalBypass _model;
        public TotalBypass Model
        {
            get { return _model; }
            set { _model = value; RaisePropertyChanged(); }
        }

        public override void OnDialogOpened(IDialogParameters parameters)
        {
            Model = parameters.GetValue<TotalBypass>("Model");
            Title = Model?.CurFunction?.txt;
        }
    }
}
