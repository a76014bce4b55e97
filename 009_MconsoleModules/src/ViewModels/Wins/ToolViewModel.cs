/*
 * A dialog view model that adds no state and does nothing when it opens.
 */
using Prism.Mvvm;
using Prism.Services.Dialogs;

namespace Mconsole.Modules.ViewModels.Wins
{
    public class ToolViewModel : WinViewModelBase
    {


        public override void OnDialogOpened(IDialogParameters parameters)
        {

        }
    }
}
