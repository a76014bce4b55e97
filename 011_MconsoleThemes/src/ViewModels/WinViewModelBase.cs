/*
 * Gives Prism dialogs a shared base view model: the dialog service shows a window bound to it, and
 * the window closes when the view model raises RequestClose with a result. OKCommand and
 * CancelCommand are created lazily on first read and route to the virtual OKClick and CancelClick.
 * Derived dialogs override these to validate before calling the base. CanCloseDialog always allows
 * closing, and the open and closed hooks do nothing here.
 */
using Prism.Commands;
using Prism.Mvvm;
using Prism.Services.Dialogs;
using System;

namespace Mconsole.Themes.ViewModels
{
    public class WinViewModelBase : BindableBase,IDialogAware
    {
        /// <summary>
        /// 弹出窗体标题
        /// </summary>
        public string Title { get; set; }
        private double _width;
        /// <summary>
        /// 宽
        /// </summary>
        public double Width
        {
            get { return _width; }
            set { SetProperty(ref _width, value); }
        }
        private double _height;
        /// <summary>
        /// 高
        /// </summary>
        public double Height
        {
            get { return _height; }
            set { SetProperty(ref _height, value); }
        }
        private DelegateCommand<DialogParameters> _okCommand;
        public DelegateCommand<DialogParameters> OKCommand
        {
            // Created once on first access and then reused, so the view always binds to the same
            // command instance. Its parameter is the DialogParameters object that OKClick sends
            // back with the OK result.
            get { return _okCommand ?? (_okCommand = new DelegateCommand<DialogParameters>(OKClick)); }
        }
        private DelegateCommand<string> _cancelCommand;
        public DelegateCommand<string> CancelCommand
        {
            get { return _cancelCommand ?? (_cancelCommand = new DelegateCommand<string>(CancelClick)); }
        }
        /// <summary>
        /// 弹窗传值，必须以这种方式传值，否则没有效果
        /// </summary>
        /// <param name="dp"></param>
        public virtual void OKClick(DialogParameters dp)
        {
            // With no subscriber nothing happens. With a subscriber, the supplied parameters are
            // passed in a DialogResult marked OK.
            if (RequestClose != null)
            {
                RequestClose(new DialogResult(ButtonResult.OK, dp));
            }
        }
        //点击取消时返回一个ButtonResult.None的参数值，
        public virtual void CancelClick(string Key)
        {
            if (RequestClose != null)
            {
                // A null, empty or whitespace Key leaves the dialog open. Otherwise the dialog
                // closes with ButtonResult.None and the key stored under "Key", so callers receive
                // None rather than Cancel.
                if (!string.IsNullOrWhiteSpace(Key))
                {
                    DialogParameters dp = new DialogParameters();
                    dp.Add("Key", Key);
                    RequestClose(new DialogResult(ButtonResult.None, dp));
                }
            }
        }
        /// <summary>
        /// 使用DialogService.ShowDialog()的弹出框内部关闭时需要引发此事件
        /// </summary>
        public virtual event Action<IDialogResult> RequestClose;
        /// <summary>
        /// 控制弹出框是否可以关闭，可以理解为do..while..中的while
        /// </summary>
        /// <returns></returns>
        public virtual bool CanCloseDialog()
        {
            return true;//返回false时此时关闭窗体则不执行后面的代码。
        }
        /// <summary>
        /// 在CanCloseDialog()之后执行
        /// </summary>
        public virtual void OnDialogClosed()
        {

        }
        /// <summary>
        /// CloseNone, MaxNone and IsMask all default to true and notify bindings when they change.
        /// Title, by contrast, is a plain property with no notification.
        /// </summary>
        private bool _closeNone = true;
        /// <summary>
        /// 窗口右侧按钮是否隐藏
        /// </summary>
        public bool CloseNone
        {
            get { return _closeNone; }
            set { SetProperty(ref _closeNone, value); }
        }
        private bool _maxNone = true;
        /// <summary>
        /// 窗口右侧按钮是否隐藏
        /// </summary>
        public bool MaxNone
        {
            get { return _maxNone; }
            set { SetProperty(ref _maxNone, value); }
        }
        private bool _isMask = true;
        public bool IsMask
        {
            get { return _isMask; }
            set { SetProperty(ref _isMask, value); }
        }
        /// <summary>
        /// 弹出框打开时执行
        /// </summary>
        /// <param name="parameters"></param>
        public virtual void OnDialogOpened(IDialogParameters parameters)
        {

        }
    }
}
