/*
 * Runs a single shared progress dialog with an inactivity watchdog. TimerStart records a start
 * time and a timeout in seconds, starts a one-second timer and shows the modal "DialogBar" dialog.
 * Each UpdateProgressBarValue call resets the last-activity time. When the dialog closes, the
 * timer is stopped and disposed, and DialogCloseEvent receives the result and the parameters.
 */
using System;
using System.Timers;
using Prism.Services.Dialogs;

namespace Mconsole.Commom.Helper
{
    public class DialogBarHelper
    {

        public static DialogBarHelper Info = new DialogBarHelper();

        private int _progressNum;
        private Timer _timeOut;

        private DialogBarHelper()
        {

        }

        public void TimerStart(int maxValue,IDialogService dialogService, IDialogParameters param = null,uint timerOut=15)
        {
            TimeOut = timerOut;
            LastTime = DateTime.UtcNow;
            // The same non-null instance goes to both the dialog and DialogCloseEvent.
            param = param ?? new DialogParameters();
            // Elapsed runs on a thread-pool thread, so TimerOutEvent handlers are not on the UI
            // thread. The timer starts before the modal dialog blocks.
            _timeOut = new Timer(1000);
            _timeOut.Elapsed += TmTimeOut_Elapsed;
            _timeOut.Enabled = true;
            dialogService.ShowDialog("DialogBar", param, r =>
            {
                this.TimerStop();
                this.DialogCloseEvent?.Invoke(r.Result,param);
            });
        }

       
        public void UpdateProgressBarValue(int value)
        {
            int num = value;

            _progressNum = num;
            this.LastTime = DateTime.UtcNow;
        }

        public void TimerStop()
        {
            if (_timeOut == null)
            {
                return;
            }
            _timeOut.Enabled = false;
            _timeOut.Dispose();
        }

        private DateTime LastTime { get; set; }
        private uint TimeOut { get; set; }

        #region 事件

        public event Action TimerOutEvent;
        public event Action<ButtonResult,IDialogParameters> DialogCloseEvent;

        private void TmTimeOut_Elapsed(object sender, ElapsedEventArgs e)
        {
            // With TimeOut 15 and no update since start, the tick at 16 seconds raises
            // TimerOutEvent. Each later tick raises it again until progress is updated.
            if ((DateTime.UtcNow - LastTime).TotalSeconds > this.TimeOut)
            {
                TimerOutEvent?.Invoke();
            }
        }

        #endregion
    }
}
