/*
 * Base for the module's dialog view models. It holds the title, message, busy and size properties
 * a dialog window binds to, plus OK and Cancel commands and the Prism IDialogAware hooks. The
 * commands call the virtual OKClick and CancelClick. By default OK closes with ButtonResult.OK,
 * and Cancel runs Dispose and then closes with ButtonResult.No. Derived dialogs override the
 * hooks, close through RaiseRequestClose, and can run work through Execute so that a failure shows
 * in Message.
 */
using DevOperate;
using Mconsole.Commom.MVVM;
using Prism.Commands;
using Prism.Services.Dialogs;
using System;

namespace Mconsole.Modules.ViewModels
{
    public class WinViewModelBase : ViewModelBase, IDialogAware, IDisposable
    {
        public WinViewModelBase()
        {
            // The OK command is typed on DialogParameters but bound to a handler that takes
            // IDialogParameters, which the delegate conversion allows.
            _okCommand = new DelegateCommand<DialogParameters>(OKClick);
            _cancelCommand = new DelegateCommand<string>(CancelClick);
        }

        /// <summary>
        /// Null here; dialogs that work on a device override these to expose it.
        /// </summary>
        public virtual DevMess CurMess { get { return null; } }
        public virtual DevRelatedInfo CurDevRel { get { return null; } }
        private string _title;

        public string Title
        {
            get { return _title; }
            set { _title = value; RaisePropertyChanged(); }
        }

        private bool _closeNone = false;

        public bool CloseNone
        {
            get { return _closeNone; }
            set { _closeNone = value; RaisePropertyChanged(); }
        }

        private bool _isMask;

        public bool IsMask
        {
            get { return _isMask; }
            set { _isMask = value; RaisePropertyChanged(); }
        }
        private bool _okBtnEnable = true;

        public bool OKBtnEnable
        {
            get { return _okBtnEnable; }
            set { _okBtnEnable = value; RaisePropertyChanged(); }
        }

        private bool _cancelBtnEnable = true;

        public bool CancelBtnEnable
        {
            get { return _cancelBtnEnable; }
            set { _cancelBtnEnable = value; RaisePropertyChanged(); }
        }

        private bool _isBusy;

        public bool IsBusy
        {
            get { return _isBusy; }
            set { _isBusy = value; RaisePropertyChanged(); }
        }
        private string _message;
        /// <summary>
        /// 提示信息
        /// </summary>
        public string Message
        {
            get { return _message; }
            set { _message = value; RaisePropertyChanged(); }
        }

        #region command
        /// <summary>
        /// okCommand
        /// </summary>
        private DelegateCommand<DialogParameters> _okCommand;
        /// <summary>
        /// cancelCommand
        /// </summary>
        private DelegateCommand<string> _cancelCommand;



        /// <summary>
        /// OkCommand
        /// </summary>
        public DelegateCommand<DialogParameters> OKCommand
        {
            get
            {
                return _okCommand;
            }
        }

        /// <summary>
        /// CancelCommand
        /// </summary>
        public DelegateCommand<string> CancelCommand
        {
            get
            {
                return _cancelCommand;
            }
        }

        public virtual void OKClick(IDialogParameters dp)
        {
            RequestClose(new DialogResult(ButtonResult.OK));
        }
      
        /// <summary>
        /// Dispose runs before the close request, so a derived dialog's cleanup happens while it is
        /// still open. The key is not used.
        /// </summary>
        public virtual void CancelClick(string Key)
        {
            Dispose();
            RequestClose(new DialogResult(ButtonResult.No));
        }
        #endregion

        #region DialogMethod

        /// <summary>
        /// Raised with the result that closes the dialog; Prism's dialog service listens to it.
        /// </summary>
        public virtual event Action<IDialogResult> RequestClose;

        /// <summary>
        /// Derived dialogs close through this: an event can be raised only by the class that declares it.
        /// </summary>
        protected void RaiseRequestClose(IDialogResult result)
        {
            RequestClose?.Invoke(result);
        }

        /// <summary>
        /// Closing is never refused unless a derived dialog overrides this.
        /// </summary>
        public virtual bool CanCloseDialog()
        {
            return true;
        }
        public virtual void OnDialogClosed()
        {
        }


        private double _width;

        public double Width
        {
            get { return _width; }
            set { _width = value; RaisePropertyChanged(); }
        }
        private double _height;

        public double Height
        {
            get { return _height; }
            set { _height = value; RaisePropertyChanged(); }
        }
        private bool _maxNone=false;

        public bool MaxNone
        {
            get 
            {
                return _maxNone;
                }
            set { _maxNone = value; RaisePropertyChanged(); }
        }

        public virtual void OnDialogOpened(IDialogParameters parameters)
        {
        }

        #endregion

        /// <summary>
        /// Runs a dialog action; a failure is shown in Message instead of leaving the dialog.
        /// </summary>
        protected void Execute(Action action)
        {
            try
            {
                action();
            }
            catch (Exception ex)
            {
                // Only the message text is kept. The exception is not rethrown, so the caller
                // carries on as if the action had returned.
                Message = ex.Message;
            }
        }

        /// <summary>
        /// Empty by default. CancelClick calls it, so overrides put their per-dialog cleanup here.
        /// </summary>
        public virtual void Dispose()
        {
        }

        /// <summary>
        /// Raised when a dialog's OK has run.
        /// </summary>
        public Action OKEvent { get; set; }

        private IDialogParameters _eventParam;

        /// <summary>
        /// Parameters a dialog shows while it works (e.g. "mess").
        /// </summary>
        public IDialogParameters EventParam
        {
            get { return _eventParam; }
            set { _eventParam = value; RaisePropertyChanged(); }
        }

        private string _upInfo;

        /// <summary>
        /// Progress text of a running dialog.
        /// </summary>
        public string UpInfo
        {
            get { return _upInfo; }
            set { _upInfo = value; RaisePropertyChanged(); }
        }
    }
}
