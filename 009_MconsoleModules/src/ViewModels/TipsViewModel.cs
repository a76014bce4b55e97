/*
 * Backs a message dialog. The caller passes the text, title, which buttons show, an optional icon
 * and whether the dialog closes itself. A button press closes it with the ButtonResult named by
 * the button's key. With auto-close on, a one-second timer counts Times down from 3 and closes the
 * dialog with OK when the count would reach zero. The timer is released when the dialog closes.
 */
using Mconsole.Commom.MVVM;
using Mconsole.Commom.Models;
using Prism.Commands;
using Prism.Services.Dialogs;
using System;
using System.Windows;
using System.Windows.Media;
using System.Timers;


namespace Mconsole.Modules.ViewModels
{
    public class TipsViewModel : ViewModelBase, IDialogAware
    {
        public TipsViewModel()
        {
            _clickCommand = new DelegateCommand<string>(Click);
        }

        bool _closeNone = false;

        public bool CloseNone
        {
            get { return _closeNone; }
            set { _closeNone = value; RaisePropertyChanged(); }
        }

        string _message="";

        public string Message
        {
            get { return _message; }
            set { _message = value; RaisePropertyChanged(); }
        }

        int _times;

        /// <summary>
        /// Seconds left before auto-close, shown by the view. Only the countdown code changes it.
        /// </summary>
        public int Times
        {
            get { return _times; }
            set { _times = value; RaisePropertyChanged(); }
        }

        Geometry _pathData;

        public Geometry PathData
        {
            get { return _pathData; }
            set { _pathData = value; RaisePropertyChanged(); }
        }
        DelegateCommand<string> _clickCommand;
        public DelegateCommand<string> ClickCommand
        {
            get
            {
                return _clickCommand;
            }
        }
        /// <summary>
        /// Answers with the button pressed (its key: OK, Yes, No).
        /// </summary>
        private void Click(string Key)
        {
            // The key must match an enum name exactly: "Yes" gives ButtonResult.Yes, while "yes",
            // null or an unknown key gives OK.
            RequestClose(new DialogResult(Enum.TryParse(Key, out ButtonResult result) ? result : ButtonResult.OK));
        }

        string _title;

        public string Title
        {
            get { return _title; }
            set { _title = value; RaisePropertyChanged(); }
        }

        bool _autoClose;

        public bool AutoCLose
        {
            get { return _autoClose; }
            set { _autoClose = value; RaisePropertyChanged(); }
        }

        public event Action<IDialogResult> RequestClose;

        /// <summary>
        /// Stays None unless the caller passes a "Btn_Visibility" parameter.
        /// </summary>
        Enum_BtnShow _btn_Visibility = Enum_BtnShow.None;

        public Enum_BtnShow Btn_Visibility
        {
            get { return _btn_Visibility; }
            set { _btn_Visibility = value; RaisePropertyChanged(); }
        }
        public bool CanCloseDialog()
        {
            return true;
        }

        public void OnDialogClosed()
        {
            // A countdown still running stops with the dialog; a later open starts a new one.
            _timer?.Dispose();
            _timer = null;
        }

        public void OnDialogOpened(IDialogParameters parameters)
        {
            this.Message = parameters.GetValue<string>("Message");
            this.AutoCLose = parameters.GetValue<bool>("AutoCLose");
            this.CloseNone = parameters.GetValue<bool>("CloseNone");
            if (parameters.ContainsKey("Btn_Visibility"))
            {
                this.Btn_Visibility = parameters.GetValue<Enum_BtnShow>("Btn_Visibility");
            }
            if (parameters.ContainsKey("Icon"))
            {
                this.SetIcon((parameters.GetValue<MessageBoxImage>("Icon")));
            }
            // The title is read from the lowercase key "title", unlike the other keys.
            this.Title = parameters.GetValue<string>("title");

            // The timer is made here and released on close, so each open counts down from 3.
            if (AutoCLose == true)
            {
                // Skips making a timer while one still exists, so a repeated open does not start a
                // second countdown.
                if (_timer == null)
                {
                    _timer = new Timer(1000);
                    _timer.Elapsed += _timer_Elapsed;
                    Times = 3;
                    _timer.Start();
                }
            }

        }
        Timer _timer;
        /// <summary>
        /// Trace from Times = 3: the first tick sets 2 and the second sets 1. The third tick finds
        /// 1 − 1 = 0, stops the timer and closes with OK, about three seconds after opening. Both
        /// branches go through the dispatcher because Elapsed runs on a thread-pool thread, while
        /// Times is bound to the view and RequestClose closes a window.
        /// </summary>
        private void _timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            if (Times - 1 <= 0)
            {
                _timer.Stop();
                System.Windows.Application.Current.Dispatcher.Invoke(new Action(delegate
                {
                    this.RequestClose(new DialogResult(ButtonResult.OK));
                }));
            }
            else
            {
                System.Windows.Application.Current.Dispatcher.Invoke(new Action(delegate
                {
                    Times = Times - 1;
                }));
            }
        }
        /// <summary>
        /// Only Error maps to a geometry, the "appbar_error" application resource. Any other icon
        /// leaves PathData as it was.
        /// </summary>
        private void SetIcon(MessageBoxImage icon)
        {
            switch(icon)
            {
                case MessageBoxImage.Error:
                    this.PathData = (Geometry)System.Windows.Application.Current.Resources["appbar_error"];
                    break;
            }
        }
    }
}
