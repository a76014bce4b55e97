/*
 * Pairs wireless microphones from a meeting-menu item and turns each step's outcome into dialogs.
 * Click subscribes the MeetingHelper pairing handler once and starts ExecutePairingCommandAsync.
 * That method races a central-controller link against 3 s, pairs each device code, queries the
 * first one's status and then polls, raising a MeetingHelper.WirelessMicPairing report with a key
 * at each outcome. The handler opens the pairing dialog on a non-cancel report, or dismisses it
 * and shows a keyed tip on a cancel report. It also sets _isPairingCancelled, the flag that ends
 * the polling loop, so polling depends on the handler being subscribed first.
 */
using DevOperate;
using Mconsole.Commom;
using Mconsole.Modules.Models.Meeting;
using Calvonia.Modules.Models.Meeting;
using Prism.Commands;
using Prism.Ioc;
using Prism.Services.Dialogs;
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;


namespace Mconsole.Modules.ViewModels
{
    /// <summary>
    /// Drives wireless-mic pairing from a menu item: links the central controller, pairs each
    /// device code, then polls status and reports every outcome through
    /// MeetingHelper.WirelessMicPairing with cancelled=true and a result key.
    /// </summary>
    public partial class WirelessMicManagementViewModel : MeetingDataBase
    {

        /// <summary>
        /// Created on first access; each execution passes the clicked menu item to Click.
        /// </summary>
        private DelegateCommand<MeetingMenuBase> _clickCommand;
        public DelegateCommand<MeetingMenuBase> ClickCommand =>
            _clickCommand ?? (_clickCommand = new DelegateCommand<MeetingMenuBase>(Click));


        public string guid { get; set; }

        //配对取消标志位
        private bool _isPairingCancelled;

        /// <summary>
        /// Used for the PopupTip and pairing dialogs; closing the pairing dialog goes through
        /// DialogService.Instanse.
        /// </summary>
        private readonly IDialogService _dialogService;

        /// <summary>
        /// The menu item last clicked; its name is the pairing dialog's parameter.
        /// </summary>
        private MeetingMenuBase mmb;

        public WirelessMicManagementViewModel(IDialogService dialogService)
        {
            _dialogService = dialogService;
        }

        /// <summary>
        /// The page opened in the meeting frame: its menu is the host's wireless microphones.
        /// </summary>
        public void Initialize(object parameter)
        {
            MeetingMenuList = new MeetingMenuHelpers().WirelessMicManagementViewModel();
        }


        /// <summary>
        /// The handler is taken off before it is added, so it stays attached once however often
        /// the item is clicked.
        /// </summary>
        private async void Click(MeetingMenuBase mmb)
        {
            this.mmb = mmb;
            MeetingHelper.OnWirelessMicPairing -= MeetingHelper_OnWirelessMicPairing;
            MeetingHelper.OnWirelessMicPairing += MeetingHelper_OnWirelessMicPairing;
            await ExecutePairingCommandAsync(mmb);
        }

        /// <summary>
        /// "publicReq" reports are ignored. A cancel report sets the flag, dismisses the pairing
        /// dialog and shows a tip titled and worded from the key, except for "ExitPairing". A
        /// non-cancel report clears the flag and opens the pairing dialog without blocking, titled
        /// by the stored menu item's name.
        /// </summary>
        private async void MeetingHelper_OnWirelessMicPairing(bool PairingCancelled, string key)
        {
            //防止是别的按键返回导致当前窗口卡死
            if (key == "publicReq")
            {
                return;
            }
            if (PairingCancelled)
            {
                _isPairingCancelled = true;
                DialogService.Instanse.Dismiss("WirelessMicPairingDialog");
                if (key != "ExitPairing")
                {
                    await _dialogService.ShowDialogAsync("PopupTip", new DialogParameters($"title={Result.GetName(key)}$msgs={Result.GetMsg(key)}"), result => { });               
                }
            }
            else
            {
                _isPairingCancelled = false;
                _dialogService.Show("WirelessMicPairingDialog", new DialogParameters($"mmb={mmb.Name}"), result => { });
             
            }
        }

        private async Task ExecutePairingCommandAsync(MeetingMenuBase mmb)
        {
            try
            {
                // The 3000 ms delay bounds the link attempt. If the delay finishes first, pairing
                // is skipped and control falls through to the polling section.
                var cancellationTokenSource = new CancellationTokenSource();
                var cancellationToken = cancellationTokenSource.Token;
                var delayTask = Task.Delay(3000, cancellationToken);
                var mcuLinkTask = Task.Run(() =>
                {
                    var meetingparams = devOperator._paramsList.Where(x => x.MacCode == devcode.Center_Ctrl);
                    // The link is tried only when every central-controller entry has the same
                    // signal type. No entries give a count of 0 and so socketError.
                    if (meetingparams.Select(y => y.SignalType).Distinct().Count() == 1)
                    {
                        var result = devOperator.SyncToMcuPairLink();
                        if (!result.Item1)
                        {
                            //如果失败重试一次
                            result = devOperator.SyncToMcuPairLink();
                        }
                        return result.Item1 ? Result.socketSuccess : Result.socketError;
                    }
                    else
                    {
                        return Result.socketError;
                    }
                });
                await Task.WhenAny(delayTask, mcuLinkTask);
                if (mcuLinkTask.IsCompleted)
                {
                    // Cancels the pending delay once the link task has finished.
                    cancellationTokenSource.Cancel();
                    if (await mcuLinkTask != Result.socketSuccess)
                    {
                        MeetingHelper.WirelessMicPairing(true, "socketError");
                    }
                    else
                    {
                        // Reports "time_out" after 2 s on a separate task, however the pairing
                        // below proceeds.
                        var tempTask = Task.Run(async () =>
                        {
                            await Task.Delay(2000);
                            MeetingHelper.WirelessMicPairing(true, "time_out");
                        });
                        //配对开始
                        MeetingHelper.WirelessMicPairing(false, Result.socketSuccess);
                        // Each device code is paired in turn. A reply with any non-zero result
                        // reports "PairingFailed", a failed exchange reports "socketError", and
                        // both end the method.
                        foreach (var item in mmb.devcode)
                        {
                            var result = devOperator.PairingWirelessMic(item);
                            if (result.Item1 && result.Item2.Any(x => x.result != 0))
                            {
                                MeetingHelper.WirelessMicPairing(true, "PairingFailed");
                                return;
                            }
                            else if (!result.Item1)
                            {
                                MeetingHelper.WirelessMicPairing(true, "socketError");
                                return;
                            }
                        }

                        //配对成功，开启查询
                        if (mmb.devcode.Count > 0)
                        {
                            DevOperate.devcode item = mmb.devcode[0];
                            var result = devOperator.QueryWireMicPairing(item);
                            if (result.Item1)
                            {
                                if (result.Item2.Any(x => x?.interfereFreq?.Length > 0 || x?.bleFreq?.Length > 0))
                                {
                                    MeetingHelper.WirelessMicPairing(true, "interfere");
                                    await Task.Delay(2000);
                                    MeetingHelper.WirelessMicPairing(true, "time_out");
                                    return;
                                }
                                //推送完成
                                if (result.Item2.All(x => x.status == 0))
                                {
                                    MeetingHelper.WirelessMicPairing(true, "success");
                                    await Task.Delay(2000);
                                    MeetingHelper.WirelessMicPairing(true, "time_out");
                                    return;
                                }
                                else if (result.Item2.Any(x => x.status == 1))
                                {
                                    MeetingHelper.WirelessMicPairing(true, "push");
                                    await Task.Delay(2000);
                                    MeetingHelper.WirelessMicPairing(true, "time_out");
                                    return;
                                }
                                else if (result.Item2.All(x => x.status == 2))
                                {
                                    MeetingHelper.WirelessMicPairing(true, "nopush");
                                    await Task.Delay(2000);
                                    MeetingHelper.WirelessMicPairing(true, "time_out");
                                    return;
                                }
                            }
                            await Task.Delay(2000);
                        }
                    }
                }
                // 超时
                var jumpTask = Task.Run(async () =>
                {
                    await Task.Delay(5000);
                    MeetingHelper.WirelessMicPairing(true, "time_out");
                });
                // Polls the first device code every 3 s until interference, full success or the
                // cancel flag. With no device codes, First() throws and the catch reports
                // "PairingFailed".
                while (true)
                {
                    if (_isPairingCancelled)
                    {
                        break;
                    }
                    var result = devOperator.QueryWireMicPairing(mmb.devcode.First());
                    // A null reply list yields null here, so it counts as no interference.
                    if (result.Item1 && result.Item2?.FirstOrDefault(x => x?.interfereFreq?.Length > 0 || x?.bleFreq?.Length > 0) != null)
                    {
                        MeetingHelper.WirelessMicPairing(true, "interfere");
                        await Task.Delay(2000);
                        MeetingHelper.WirelessMicPairing(true, "time_out");
                        break;
                    }
                    else
                    {
                        // The "== true" test treats a null reply list as not finished.
                        if (result.Item1 && result.Item2?.All(x => x.status == 0) == true)
                        {
                            MeetingHelper.WirelessMicPairing(true, "success");
                            await Task.Delay(2000);
                            MeetingHelper.WirelessMicPairing(true, "time_out");
                            break;
                        }
                        else
                        {
                            await Task.Delay(3000);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Any exception, including an empty device list, is reported as "PairingFailed".
                MeetingHelper.WirelessMicPairing(true, "PairingFailed");
                return;
            }
        }
    }
}
