using Mconsole.Modules.ViewModels;
using System;
using System.Threading.Tasks;
using System.Windows;

namespace Mconsole.Modules.Dialog
{
    /// <summary>
    /// Opens and closes the progress window of a long device operation.
    /// </summary>
    public static class LoadingCircleDialogHelper
    {
        private static LoadingCircleDialog _dialog;

        /// <summary>
        /// The model of the last window opened; the operation writes its progress here.
        /// </summary>
        public static LoadingCircleViewModel LoadingDialogVM { get; private set; }

        public static void ShowLoadingDialog(string text)
        {
            LoadingDialogVM = new LoadingCircleViewModel(null) { printText = text };
            _dialog = new LoadingCircleDialog(LoadingDialogVM) { Owner = Application.Current.MainWindow };
            _dialog.Show();
        }

        /// <summary>
        /// Closes the window after delay ms, then runs closed (on the UI thread).
        /// </summary>
        public static void CloseLoadingDialog(int delay = 0, Action closed = null)
        {
            LoadingCircleDialog dialog = _dialog;
            _dialog = null;
            Task.Delay(delay).ContinueWith(t => Application.Current.Dispatcher.Invoke(() =>
            {
                dialog?.Close();
                closed?.Invoke();
            }));
        }
    }
}
