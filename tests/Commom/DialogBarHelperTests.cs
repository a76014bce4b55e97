/*
 * Checks DialogBarHelper's timer against a dialog service whose dialogs report OK at once. A timer
 * started with that service and then left for 1.5 s must raise TimerOutEvent zero times. The
 * handler is removed and the timer stopped in finally, because DialogBarHelper.Info is shared by
 * every test.
 */
using Mconsole.Commom.Helper;
using Prism.Services.Dialogs;
using System;
using System.Threading;
using Xunit;

namespace Mconsole.Tests.Commom
{
    /// <summary>
    /// The progress dialog's timeout clock around a modal dialog that the user closes at once.
    /// </summary>
    public class DialogBarHelperTests
    {
        /// <summary>
        /// Each Show and ShowDialog overload calls its callback at once with OK, as if the user
        /// closed the dialog immediately.
        /// </summary>
        class ClosedAtOnce : IDialogService
        {
            public void Show(string name, IDialogParameters parameters, Action<IDialogResult> callback) => callback(new DialogResult(ButtonResult.OK));
            public void Show(string name, IDialogParameters parameters, Action<IDialogResult> callback, string windowName) => callback(new DialogResult(ButtonResult.OK));
            public void ShowDialog(string name, IDialogParameters parameters, Action<IDialogResult> callback) => callback(new DialogResult(ButtonResult.OK));
            public void ShowDialog(string name, IDialogParameters parameters, Action<IDialogResult> callback, string windowName) => callback(new DialogResult(ButtonResult.OK));
        }

        [Fact]
        public void NoTimeoutIsRaisedAfterTheDialogClosed()
        {
            int timeouts = 0;
            // Interlocked is used because the event may be raised on a timer thread.
            Action count = () => Interlocked.Increment(ref timeouts);
            DialogBarHelper.Info.TimerOutEvent += count;
            try
            {
                DialogBarHelper.Info.TimerStart(100, new ClosedAtOnce(), null, 0);
                // The 1.5 s wait is well past the timeout of 100 given to TimerStart.
                Thread.Sleep(1500);
            }
            finally
            {
                DialogBarHelper.Info.TimerOutEvent -= count;
                DialogBarHelper.Info.TimerStop();
            }
            Assert.Equal(0, timeouts);
        }
    }
}
