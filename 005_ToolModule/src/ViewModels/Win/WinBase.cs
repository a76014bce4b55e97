/*
 * Base for the module's dialog view models under Prism's dialog service. OK and Cancel both close
 * the dialog through RequestClose; OK passes its parameters and Cancel passes none. Derived
 * classes override OKClick and OnDialogOpened, then call back into these to close the dialog or to
 * set the title.
 */
using Mconsole.Controls;
using Prism.Commands;
using Prism.Events;
using Prism.Mvvm;
using Prism.Services.Dialogs;
using System;

namespace ToolModule.ViewModels.Win
{
    public class WinBase : BindableBase, IDialogAware
    {
        /// <summary>
        /// CloseNone and IsMask both default to true.
        /// </summary>
        private bool _closeNone = true;
        private string _title;
        public string Title { get => _title; set => SetProperty(ref _title, value); }
        public bool CloseNone
        {
            get { return _closeNone; }
            set { SetProperty(ref _closeNone, value); }
        }

        private bool _isMask = true;
        public bool IsMask
        {
            get { return _isMask; }
            set { SetProperty(ref _isMask, value); }
        }
        private DelegateCommand<DialogParameters> _okCommand;
        public DelegateCommand<DialogParameters> OKCommand => _okCommand ?? new DelegateCommand<DialogParameters>(OKClick);
        private DelegateCommand<string> _cancelCommand;
        public DelegateCommand<string> CancelCommand => _cancelCommand ?? new DelegateCommand<string>(CancelClick);
        public virtual void OKClick(DialogParameters dp)
        {
            RequestClose?.Invoke(new DialogResult(ButtonResult.OK, dp));
        }
        /// <summary>
        /// Key is not used; any cancel closes the dialog with no parameters.
        /// </summary>
        public virtual void CancelClick(string Key)
        {
            RequestClose?.Invoke(new DialogResult(ButtonResult.Cancel, null));
        }

        public virtual event Action<IDialogResult> RequestClose;



        /// <summary>
        /// Closing is never refused.
        /// </summary>
        public virtual bool CanCloseDialog()
        {
            return true;
        }

        public virtual void OnDialogClosed()
        {
        }

        public virtual void OnDialogOpened(IDialogParameters parameters)
        {

            // Every dialog using this base reads its title from the "Title" parameter.
            this.Title = parameters.GetValue<string>("Title");
        }
    }
}
