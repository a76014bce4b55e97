using DevOperate;
using Mconsole.Commom;
using Mconsole.Controls.Prism;
using Prism.Commands;
using Prism.Events;
using Prism.Mvvm;
using Prism.Services.Dialogs;
using System.Threading.Tasks;

namespace Mconsole.Modules.ViewModels
{
    /// <summary>
    /// Pairing-dialog view model. It animates a progress value and reacts only to the exit,
    /// socket-error and timeout keys.
    /// </summary>
    public class WirelessMicPairingViewModel : BindableBase
    {

        private DelegateCommand<string> _pairingCommand;
        public DelegateCommand<string> PairingCommand =>
            _pairingCommand ?? (_pairingCommand = new DelegateCommand<string>(ExecutePairingCommandAsync));

        private double _pairValue;

        public double PairValue
        {
            get { return _pairValue; }
            set { SetProperty(ref _pairValue, value); }
        }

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


        private async void MeetingHelper_OnWirelessMicPairing(bool PairingCancelled, string key)
        {
            // Result keys such as "success" or "interfere" are left to the management view model,
            // so this handler ignores them.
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
                    // Unsubscribed before dismissing so a later notification cannot touch a closed
                    // dialog.
                    MeetingHelper.OnWirelessMicPairing -= MeetingHelper_OnWirelessMicPairing;
                    DialogService.Instanse.Dismiss("WirelessMicPairingDialog");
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
        /// Runs synchronously despite the name. The animation is started fire-and-forget after 1 s
        /// and is not awaited.
        /// </summary>
        private void ExecutePairingCommandAsync(string act)
        {
            MeetingHelper.OnWirelessMicPairing += MeetingHelper_OnWirelessMicPairing;
            ShowPairing = true;
            StopPairing = true;
            ProgressBarTxt = Result.onPairing;
            Task.Run(async () =>
            {

                await Task.Delay(1000);
                PairingMethod();
            });
        }

        private async Task PairingMethod()
        {
            await Task.Delay(1000);
            // Adds 10 per second until PairValue reaches 60 or pairing is cancelled. From 0 that
            // takes 6 steps, about 8 s including both initial delays.
            while (true)
            {
                if (_isPairingCancelled)
                {
                    break;
                }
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
