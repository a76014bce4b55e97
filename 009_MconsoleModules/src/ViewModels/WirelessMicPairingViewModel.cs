/*
 * Backs the pairing dialog. PairingCommand sends an enter- or leave-pairing act to the current
 * device, subscribes to MeetingHelper pairing reports and starts a progress animation. The report
 * handler reacts only to "ExitPairing", "socketError" and "time_out": it hides the pairing
 * indicators, sets a status text and, for "ExitPairing", closes the dialog. PairingMethod raises
 * PairValue by 10 each second until it reaches 60 or a cancel report sets _isPairingCancelled.
 * OnDialogOpened registers a close callback with DialogService.Instanse, and OnDialogClosed
 * unsubscribes and reports the dialog closed.
 */
using DevOperate;
using Mconsole.Modules.Models.Meeting;
using Mconsole.Services;
using Prism.Commands;
using Prism.Events;
using Prism.Mvvm;
using Prism.Services.Dialogs;
using System;
using System.Threading.Tasks;

namespace Mconsole.Modules.ViewModels
{
    public class WirelessMicPairingViewModel : BindableBase, IDialogAware
    {

        private DelegateCommand<string> _pairingCommand;
        public DelegateCommand<string> PairingCommand =>
            _pairingCommand ?? (_pairingCommand = new DelegateCommand<string>(ExecutePairingCommand));

        /// <summary>
        /// Progress value: 20 after a non-cancel report that passes the key filter, then raised by
        /// PairingMethod. Example from 20: 30, 40, 50, 60, then it stops.
        /// </summary>
        private double _pairValue;

        public double PairValue
        {
            get { return _pairValue; }
            set { SetProperty(ref _pairValue, value); }
        }

        /// <summary>
        /// ShowPairing and StopPairing are both set true when pairing starts and false on
        /// "ExitPairing", "socketError" or "time_out".
        /// </summary>
        private bool _showPairing;

        public bool ShowPairing
        {
            get { return _showPairing; }
            set { SetProperty(ref _showPairing, value); }
        }

        private bool _stopPairing;

        public bool StopPairing
        {
            get { return _stopPairing; }
            set { SetProperty(ref _stopPairing, value); }
        }

        private string _progressBarTxt;

        public string ProgressBarTxt
        {
            get { return _progressBarTxt; }
            set { SetProperty(ref _progressBarTxt, value); }
        }


        public string guid { get; set; }

        //配对取消标志位
        private bool _isPairingCancelled;

        private readonly IEventAggregator _eventAggregator;
        public WirelessMicPairingViewModel(IEventAggregator eventAggregator)
        {
            _eventAggregator = eventAggregator;
        }


        /// <summary>
        /// Reports with any other key return here, so the start report ("socketSuccess") is
        /// ignored. "socketError" keeps the subscription, so a later "time_out" still arrives.
        /// "ExitPairing" and "time_out" unsubscribe.
        /// </summary>
        private async void MeetingHelper_OnWirelessMicPairing(bool PairingCancelled, string key)
        {
            if (key != "ExitPairing" && key != "socketError" && key != "time_out")
            {
                return;
            }
            if (PairingCancelled)
            {
                _isPairingCancelled = true;

                if (key == "ExitPairing")
                {
                    ShowPairing = false;
                    StopPairing = false;
                    MeetingHelper.OnWirelessMicPairing -= MeetingHelper_OnWirelessMicPairing;
                    RequestClose?.Invoke(new DialogResult(ButtonResult.Cancel));
                }
                else if (key == "socketError")
                {
                    ShowPairing = false;
                    StopPairing = false;
                    ProgressBarTxt = Result.netInterfaceFail;
                }
                else if (key == "time_out")
                {
                    MeetingHelper.OnWirelessMicPairing -= MeetingHelper_OnWirelessMicPairing;
                    ShowPairing = false;
                    StopPairing = false;
                    ProgressBarTxt = Result.getInterfaceFail;
                }
            }
            else
            {
                _isPairingCancelled = false;
                PairValue = 20;
            }
        }

        /// <summary>
        /// Sends the pairing act (WirelessMicPair.Act, 0 enters pairing, 1 leaves it) to the current
        /// device. The animation is started fire-and-forget
        /// after 1 s and is not awaited.
        /// </summary>
        private void ExecutePairingCommand(string act)
        {
            // byte.Parse throws for text that is not a number from 0 to 255.
            WirelessMicPair pair = new WirelessMicPair { Act = byte.Parse(act), Unused = new byte[3] };
            DevOperateRelevantMethod.Instance?.SendBlock(CSysMess.CurDevRel, pair, CFunIndex.FUN_WIRELESS_MIC_PAIR_SET);
            // Removing the handler before adding it keeps it attached only once, however often the
            // command runs.
            MeetingHelper.OnWirelessMicPairing -= MeetingHelper_OnWirelessMicPairing;
            MeetingHelper.OnWirelessMicPairing += MeetingHelper_OnWirelessMicPairing;
            ShowPairing = true;
            StopPairing = true;
            ProgressBarTxt = Result.onPairing;
            // PairValue is then changed from a thread-pool thread, 2 s after the command: 1 s here
            // and 1 s inside PairingMethod.
            Task.Run(async () =>
            {

                await Task.Delay(1000);
                PairingMethod();
            });
        }

        public event Action<IDialogResult> RequestClose;

        private string _title;
        public string Title { get => _title; set => SetProperty(ref _title, value); }

        /// <summary>
        /// The dialog may always close.
        /// </summary>
        public bool CanCloseDialog() => true;

        public void OnDialogClosed()
        {
            MeetingHelper.OnWirelessMicPairing -= MeetingHelper_OnWirelessMicPairing;
            DialogService.Instanse.Closed("WirelessMicPairingDialog");
        }

        /// <summary>
        /// The menu item that opened the dialog (its name, "mmb") is the dialog's title.
        /// </summary>
        public void OnDialogOpened(IDialogParameters parameters)
        {
            // Throws if the "mmb" parameter holds a value that is not a string.
            Title = parameters.GetValue<string>("mmb");
            // The management page closes it (Dismiss) when pairing ends, from any thread.
            DialogService.Instanse.Opened("WirelessMicPairingDialog", () => System.Windows.Application.Current?.Dispatcher.Invoke(() => RequestClose?.Invoke(new DialogResult(ButtonResult.Cancel))));
        }

        private async Task PairingMethod()
        {
            await Task.Delay(1000);
            while (true)
            {
                if (_isPairingCancelled)
                {
                    break;
                }
                // Stops at 60 or above, so the bar never passes that value here.
                if (PairValue >= 60)
                {
                    break;
                }
                PairValue += 10;
                await Task.Delay(1000);
            }
        }
    }
}
