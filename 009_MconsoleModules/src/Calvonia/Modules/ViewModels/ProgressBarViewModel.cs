/*
 * Shows the progress of a long operation in a dialog. OnDialogOpened sets the title and subscribes
 * to a Prism event that carries a tuple of upper bound, current value and close flag. Each publish
 * sets Max and passes the value and flag to SetValueMethod. That method updates Value and
 * Percentage on the dispatcher of the thread that built the view model, and it requests closing
 * once the value reaches Max with the flag set. OnDialogClosed drops the subscription using the
 * saved token.
 */
namespace Calvonia.Modules.ViewModels
{
    using Mconsole.Commom.MVVM;
    using Prism.Events;
    using Prism.Mvvm;
    using Prism.Services.Dialogs;
    using AppHelper;
    using System;
    using System.Windows.Threading;

    /// <summary>
    /// The progress of a long device operation: it follows the progress event the operation
    /// publishes (upper bound, value, done) while the dialog is open.
    /// </summary>
    public class ProgressBarViewModel : ViewModelBase, IDialogAware
    {
        /// <summary>
        /// Captured in the constructor, so the view model must be created on the UI thread.
        /// SetValueMethod marshals through it because the subscription runs on whichever thread
        /// publishes.
        /// </summary>
        private Dispatcher currentDispatcher;
        private readonly IEventAggregator _eventAggregator;
        private SubscriptionToken _progressToken;
        private double _max = 100;
        private bool _closeNone = false;
        private double _value = 0;
        public event Action<IDialogResult> RequestClose;
        private double _percentage;
        private string _title;

        public ProgressBarViewModel(IEventAggregator eventAggregator)
        {
            this.currentDispatcher = Dispatcher.CurrentDispatcher;
            _eventAggregator = eventAggregator;
        }

        public double Max { get => _max; set => SetProperty(ref _max, value); }

        /// <summary>
        /// 禁止对话框关闭
        /// </summary>
        public bool CloseNone { get => _closeNone; set => _closeNone = value; }
        public double Value
        {
            get => _value; set
            {
                SetProperty(ref _value, value);
            }
        }

        private void SetValueMethod(double value, bool isClose)
        {
            currentDispatcher.Invoke(new Action(() =>
            {
                Value = value;
                // Rounded to two decimals: value 30 with Max 60 gives 50, and value 1 with Max 3
                // gives 33.33.
                Percentage = Math.Round(value / Max * 100, 2);
                CloseNone = isClose;
                // Closing needs both conditions, so a value at or past Max with the flag false
                // leaves the dialog open.
                if (value >= Max && isClose)
                {
                    DialogParameters p = new DialogParameters();
                    DialogResult result = new DialogResult(ButtonResult.None, p);
                    RequestClose?.Invoke(result);
                    CloseNone = false;
                }
            }));
        }

        public double Percentage { get => _percentage; set => SetProperty(ref _percentage, value); }
        public string Title { get => _title; set => SetProperty(ref _title, value); }

        public bool CanCloseDialog()
        {
            LogHelper.Info.AddLogStr("CanCloseDialog");
            return true;
        }

        public void OnDialogClosed()
        {
            LogHelper.Info.AddLogStr("OnDialogClosed");
            // Uses the token saved in OnDialogOpened. Each opening subscribes again, so this
            // pairing keeps one subscription per open dialog.
            _eventAggregator.GetEvent<PubSubEvent<Tuple<double, double, bool>>>().Unsubscribe(_progressToken);
        }

        /// <summary>
        /// The opener names the title; each progress the operation publishes moves the bar, and
        /// the dialog closes once it is done.
        /// </summary>
        public void OnDialogOpened(IDialogParameters parameters)
        {
            Title = parameters.GetValue<string>("Title");
            _progressToken = _eventAggregator.GetEvent<PubSubEvent<Tuple<double, double, bool>>>().Subscribe(p =>
            {
                Max = p.Item1;
                SetValueMethod(p.Item2, p.Item3);
            });
        }


    }
}
