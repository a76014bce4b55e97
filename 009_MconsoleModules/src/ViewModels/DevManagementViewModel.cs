/*
 * A view model for one device's management page. Prism DelegateCommands open confirm, message,
 * firmware-upgrade and EQ dialogs through IDialogService, and after confirmation they call
 * Dipr.OperateDev with CurDevCode to clear, reset, regenerate, change network settings or write
 * EQ. Initialize sets CurDevCode from a string navigation parameter, and the other commands read
 * it. The ID setter checks each new value against ListDevCodeAndStatus and per-customer limits and
 * stores the outcome in Valid, which the IDataErrorInfo indexer reports to the binding. The four
 * IPModel address fields are created in the constructor, checked in a fixed order by SetIP, and
 * then sent as bytes.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Threading;
using DevOperate;
using Easyconf;
using Mconsole.Modules.Models.Meeting;
using Mconsole.Modules.Models.Win;
using Prism.Commands;
using Prism.Mvvm;
using Prism.Regions;
using Prism.Services.Dialogs;
using Mconsole.Modules.Dialogs;
using Prism.Ioc;
using System.Threading;
using DevOperate.数据结构模型.Meeting;
using System.Threading.Tasks;
using System.Net;
using Mconsole.Services;
using Calvonia.Modules.Models;
using Mconsole.Modules.Views;

namespace Mconsole.Modules.ViewModels
{
    public partial class DevManagementViewModel : BindableBase, IDataErrorInfo
    {
        /// <summary>
        /// Injected by the container and kept for the object's lifetime. GoBack leaves the page,
        /// and every confirmation or result message goes through the dialog service.
        /// </summary>
        private readonly INavigationService _navigationService;
        private readonly IDialogService _dialogService;
        /// <summary>
        /// Each command is built once in the constructor and exposed through a read-only property,
        /// so the view always binds to the same instances.
        /// </summary>
        private DelegateCommand _closeCommand;
        private DelegateCommand _updateCodeCommand;
        private DelegateCommand _factoryResetCommand;
        private DelegateCommand _clearDevCommand;
        private DelegateCommand _recoverCommand;
        private DelegateCommand _updateIPCommand;
        private DelegateCommand _firmwareUpgradeCommand;
        private DelegateCommand _eqCommand;
        /// <summary>
        /// Holds the device's row. SetIP writes the new address into it after a static-IP change,
        /// and the firmware dialog looks the device up by its IP.
        /// </summary>
        private MeetingDevInfo _info;
        public DevMess CurMess => _curMess;
        public DevRelatedInfo CurDevRel => _curDevRel;
        public DelegateCommand CloseCommand => _closeCommand;
        public DelegateCommand UpdateCodeCommand => _updateCodeCommand;
        public DelegateCommand FactoryResetCommand => _factoryResetCommand;
        public DelegateCommand ClearDevCommand => _clearDevCommand;
        public DelegateCommand RecoverCommand => _recoverCommand;
        public DelegateCommand UpdateIPCommand => _updateIPCommand;
        public DelegateCommand FirmwareUpgradeCommand => _firmwareUpgradeCommand;
        public DelegateCommand EQCommand => _eqCommand;
        public MeetingDevInfo Info
        {
            get { return _info; }
            set { SetProperty(ref _info, value); }
        }

        /// <summary>
        /// Starts true, so the page is enabled before anything assigns it.
        /// </summary>
        private bool _isEnabled = true;
        public bool IsEnabled
        {
            get { return _isEnabled; }
            set { SetProperty(ref _isEnabled, value); }
        }

        private int _minvalue = 0;
        public int MinValue
        {
            get { return _minvalue; }
            set { SetProperty(ref _minvalue, value); }
        }

        private int _maxvalue = 0;
        public int MaxValue
        {
            get { return _maxvalue; }
            set { SetProperty(ref _maxvalue, value); }
        }

        public string OriginalId { get; set; }

        private bool hasEditedEditingId;
        public bool HasEditedEditingId
        {
            get { return hasEditedEditingId; }
            set
            {
                SetProperty(ref hasEditedEditingId, value);
                
            }
        }


        /// <summary>
        /// Written only by the ID setter and read only by the indexer. Because it starts true, ID
        /// reports no error until a value has been assigned and found to clash.
        /// </summary>
        private bool Valid = true;

        private string _id;
        public string ID
        {
            get { return _id; }
            set
            {
                // The ID starts out valid on every assignment. It becomes invalid if the scan below
                // finds an existing device_id equal to the new value, and the custom-type rules can
                // invalidate it too.
                SetProperty(ref _id, value);
                Valid = true;
                // vCount counts existing ids equal to the new value. The other three count ids
                // that contain a substring, and the checks overlap: an existing "V_AAA1" raises
                // both vCountA and vCountV_AAA, while "V_MM2" raises only vCountV_MM.
                int vCount = 0;
                int vCountV_MM = 0;
                int vCountA = 0;
                int vCountV_AAA = 0;
                // CurrentDispatcher is the dispatcher of the calling thread, and Invoke on that
                // same thread runs the delegate at once. So the counters and Valid are filled in
                // before the customer rules below read them.
                Dispatcher.CurrentDispatcher.Invoke((Action)(() =>
                {
                    // With no device list the scan is skipped and Valid stays true. Under
                    // "HzTest-91" every counter stays 0, so none of the rules fire; under
                    // "HzTest-16" the empty-string rule can still apply.
                    if (ListDevCodeAndStatus == null || ListDevCodeAndStatus.Keys.Count == 0) return;
                    foreach (int i in ListDevCodeAndStatus.Keys)
                    {
                        if (ListDevCodeAndStatus[i].device_id.Contains("V_MM"))
                        {
                            vCountV_MM++;
                        }
                        if (ListDevCodeAndStatus[i].device_id.Contains("A"))
                        {
                            vCountA++;
                        }
                        if (ListDevCodeAndStatus[i].device_id.Contains("V_AAA"))
                        {
                            vCountV_AAA++;
                        }
                        // Equals is an exact, case-sensitive comparison, so "a1" does not clash
                        // with "A1". Each matching key adds one to vCount, so two existing rows
                        // holding the value give 2.
                        if (ListDevCodeAndStatus[i].device_id.Equals(value))
                        {
                            Valid = false;
                            vCount++;
                        }
                    }
                }));

                // The per-customer rules only ever set Valid to false. They never make a used ID
                // valid.
                if (ConfigUtil.CustomType == "HzTest-91")
                {
                    // Each rule fires only when its count is exactly 4 and the new value contains
                    // the same substring. For example, with four ids containing "A" already
                    // present, a new unique "A5" is still rejected. A new "V_AAA2" is tested
                    // against both the "A" count and the "V_AAA" count.
                    if ( vCountV_MM == 4 && value.Contains("V_MM"))
                    {
                        Valid = false;
                    }
                    if ( vCountA == 4 && value.Contains("A"))
                    {
                        Valid = false;
                    }
                    if ( vCountV_AAA == 4 && value.Contains("V_AAA"))
                    {
                        Valid = false;
                    }
                }
                else if (ConfigUtil.CustomType == "HzTest-16")
                {
                    // With one existing id containing "A", any new value containing "A" is
                    // rejected. An empty value is rejected even when the scan returned early.
                    // vCount reaches 16 only when sixteen existing rows hold the same id.
                    if (vCount == 16
                        || (vCountA == 1 && value.Contains("A"))
                        || value.Equals(""))
                    {
                       Valid = false;
                    }
                }
              
            }
        }

        /// <summary>
        /// WPF asks this indexer per bound property when data-error validation is on. Only "ID" can
        /// ever get a message, "Invalid ID", and only while Valid is false.
        /// </summary>
        public string this[string columnName]
        {
            get
            {
                if (columnName == "ID" && !Valid)
                {

                    return $"Invalid {columnName}";
                }
                return null;
            }
        }

       
        /// <summary>
        /// Always null, so the object never reports an object-level error, only the per-property
        /// one from the indexer.
        /// </summary>
        public String Error
        {
            get { return null; }
        }

        /// <summary>
        /// SetIP validates the text form (ToString) and sends the byte form (Address_bytes) of
        /// these models.
        /// </summary>
        private IPModel _ip;
        public IPModel IP
        {
            get { return _ip; }
            set { SetProperty(ref _ip, value); }
        }

        private IPModel _mask;
        public IPModel Mask
        {
            get { return _mask; }
            set { SetProperty(ref _mask, value); }
        }

        string _mac;
        public string MAC
        {
            get { return _mac; }
            set { SetProperty(ref _mac, value); }
        }

        private IPModel _gateway;
        public IPModel Gateway
        {
            get { return _gateway; }
            set { SetProperty(ref _gateway, value); }
        }

        private IPModel _dns;
        public IPModel DNS
        {
            get { return _dns; }
            set { SetProperty(ref _dns, value); }
        }

        private bool _ipisnull;
        public bool IPIsNull
        {
            get { return _ipisnull; }
            set { SetProperty(ref _ipisnull, value); }
        }

        private bool _selectedOne;
        public bool SelectedOne
        {
            get { return _selectedOne; }
            set { SetProperty(ref _selectedOne, value); }
        }

        private int _selectedIndex;
        public int SelectedIndex
        {
            get { return _selectedIndex; }
            set { SetProperty(ref _selectedIndex, value); }
        }

        public bool IsUpdate { get; set; } = true;

        /// <summary>
        /// Picks the branch in ExecuteUpdateIPCommand. True sends only the DHCP flag. False runs
        /// the full static-address validation in SetIP.
        /// </summary>
        private bool _isDHCP = false;
        public bool IsDHCP
        {
            get { return _isDHCP; }
            set { SetProperty(ref _isDHCP, value); }
        }

        private bool _eqVisibility;
        public bool EQVisibility
        {
            get { return _eqVisibility; }
            set { SetProperty(ref _eqVisibility, value); }
        }

        private bool _firmwareUpgrade_btn_Visibility;
        public bool FirmwareUpgrade_btn_Visibility
        {
            get { return _firmwareUpgrade_btn_Visibility; }
            set { SetProperty(ref _firmwareUpgrade_btn_Visibility, value); }
        }

        /// <summary>
        /// None of the commands gets a canExecute delegate, so the commands themselves never
        /// disable. The null-CurDevCode returns in ExecuteUpdateIPCommand and ExecuteEQCommand are
        /// the only guards inside them.
        /// </summary>
        public DevManagementViewModel(INavigationService navigationService, IDialogService dialogService)
        {
            this._navigationService = navigationService;
            this._dialogService = dialogService;
            _closeCommand = new DelegateCommand(ExecuteCloseCommand);
            _updateCodeCommand = new DelegateCommand(ExecuteUpdateCodeCommand);
            _factoryResetCommand = new DelegateCommand(ExecuteFactoryResetCommand);
            _clearDevCommand = new DelegateCommand(ExecuteClearDevCommand);
            _recoverCommand = new DelegateCommand(ExecuteRecoverCommand);
            _updateIPCommand = new DelegateCommand(ExecuteUpdateIPCommand);
            _firmwareUpgradeCommand = new DelegateCommand(ExecuteFirmwareUpgradeCommand);
            _eqCommand = new DelegateCommand(ExecuteEQCommand);
            // The view's four address rows type into these.
            IP = new IPModel();
            Mask = new IPModel();
            Gateway = new IPModel();
            DNS = new IPModel();

              }

        private void ExecuteCloseCommand()
        {
            // Returns to the previous page in the navigation journal and leaves this object's
            // state as it is.
            _navigationService.GoBack();
        }

        /// <summary>
        /// Only a string parameter sets CurDevCode. Null or any other type leaves the current value
        /// unchanged.
        /// </summary>
        public void Initialize(object parameter)
        {
            if (parameter is string deviceID)
            {
                this.CurDevCode = deviceID;
            }
        }

        /// <summary>
        /// Opens the firmware upgrade dialog on the device's own record (its address as its info reply
        /// gave it, found by its IP, as a batch row's). Cancelling the dialog sends nothing.
        /// </summary>
        private void ExecuteUpdateCodeCommand()
        {
            // The upgrade dialog picks the file and sends it over the device's link.
            _dialogService.ShowDialog(nameof(FirmwareUpgradeView), new DialogParameters { { "DeviceInfo", new DeviceMenuModel(DevOperateRelevantMethod.Instance?.GetDevrelatedInfFromIp(Info?.IP) ?? new DevRelatedInfo { ip = Info?.IP }, Enum_ConnectState.Online, null, null) } }, r =>
            {
                // Runs when the dialog closes, whatever its result, so the log line appears even
                // on cancel. If DevOperateRelevantMethod.Instance is null or finds no record, a
                // new DevRelatedInfo carrying only Info's IP is passed. The state passed is always
                // Online.
                LoggerHelper.Info("Dev Update Device:" + CurDevCode);
            });
        }

        private void ExecuteClearDevCommand()
        {
            // Nothing is sent until the confirm dialog returns OK. The restart notice and log line
            // come from clearDev's callback, so they appear only when that callback is invoked.
            _dialogService.ShowDialog(
                    nameof(Confirm),
                    new DialogParameters
                    {
                        {Manager.ConstantHelper.CONFIRM_TEXT,"是否确认清空设备?" }
                    }, r =>
                    {
                        if (r.Result == ButtonResult.OK)
                        {
                            // The callback's argument is not read. Any invocation produces the
                            // same "wait for restart" message.
                            Dipr.OperateDev.clearDev(CurDevCode, (type) =>
                            {
                                _dialogService.ShowDialog(
                                nameof(Messager),
                                new DialogParameters
                                {
                                    {Manager.ConstantHelper.MESSAGER_TEXT,"请等待设备重启后再进行操作"}
                                }, res => { });
                                LoggerHelper.Info("Dev Clear Device:" + CurDevCode);
                            });
                        }
                        else
                        {
                            // Ends the dialog callback without action when the result is anything
                            // other than OK.
                            return;
                        }
                    });
        }

        private void ExecuteFactoryResetCommand()
        {
            // Same confirm-then-act pattern as the clear command, but it calls factoryReset for
            // CurDevCode.
            _dialogService.ShowDialog(
                   nameof(Confirm),
                   new DialogParameters
                   {
                        {Manager.ConstantHelper.CONFIRM_TEXT,"是否确认恢复出厂?" }
                   }, r =>
                   {
                       if (r.Result == ButtonResult.OK)
                       {
                           Dipr.OperateDev.factoryReset(CurDevCode, (type) =>
                           {
                               _dialogService.ShowDialog(
                               nameof(Messager),
                               new DialogParameters
                               {
                                    {Manager.ConstantHelper.MESSAGER_TEXT,"请等待设备重启后再进行操作"}
                               }, res => { });
                               LoggerHelper.Info("Dev Reset Dev:" + CurDevCode);
                           });
                       }
                       else
                       {
                           return;
                       }
                   });
        }

        private void ExecuteRecoverCommand()
        {
            //recover
            _dialogService.ShowDialog(
                  nameof(Confirm),
                  new DialogParameters
                  {
                      {Manager.ConstantHelper.CONFIRM_TEXT,"是否确认重新生成?" }
                  }, r =>
                  {
                      if (r.Result == ButtonResult.OK)
                      {
                          // recovery takes no device code. It runs on a thread-pool task after a
                          // one-second sleep, so the dialog callback returns at once and the log
                          // line below is written before recovery starts.
                          Task.Run(delegate
                          {
                              Thread.Sleep(1000);
                              Dipr.OperateDev.recovery();
                          });
                          LoggerHelper.Info("Re generate");
                      }
                      else
                      {
                          return;
                      }
                  });
        }

        /// <summary>
        /// DHCP mode checks the MAC and sends dhcp = 1. Static mode hands off to SetIP, which
        /// validates every address field first.
        /// </summary>
        private void ExecuteUpdateIPCommand()
        {
            // Returns silently with no message when no device has been set through Initialize.
            if (CurDevCode == null)
                return;
            if (IsDHCP)
            {
                // In DHCP mode the MAC text must pass the Mac check. On failure one message is
                // shown and nothing is sent.
                if (!CommonHelper.CheckStr(new Check[] { Check.Mac }, MAC))
                {
                    _dialogService.ShowDialog(
                                nameof(Messager),
                              new DialogParameters
                              {
                                  {Manager.ConstantHelper.MESSAGER_TEXT,"请验证mac地址的正确性"}
                              }, r => { });
                    return;
                }
                // The device is named by its type and code; the network block carries no MAC.
                Dipr.OperateDev.setIpInfo(new DevNetSet { Aes_mdl_dhcp = 1 }, CurDevCode, (type) =>
                 {
                     // The success message is shown from setIpInfo's callback. In this branch
                     // Info.IP is left unchanged.
                     _dialogService.ShowDialog(
                                   nameof(Messager),
                                 new DialogParameters
                                 {
                                       {Manager.ConstantHelper.MESSAGER_TEXT,"设置成功"}
                                 }, r => { });
                     LoggerHelper.Info("Set Dev IP:" + CurDevCode);
                 });
            }
            else
            {
                SetIP();
            }
        }

        private void SetIP()
        {
            // Checks run in a fixed order: IP, mask, gateway, DNS. The first failure shows its own
            // message and returns, so one attempt never shows more than one message. IP and mask
            // are required; gateway and DNS may be left empty.
            if (string.IsNullOrEmpty(IP.ToString()))
            {
                _dialogService.ShowDialog(
                               nameof(Messager),
                             new DialogParameters
                             {
                                   {Manager.ConstantHelper.MESSAGER_TEXT,"Ip地址不能为空"}
                             }, r => { });
                return;
            }
            else if (!CommonHelper.CheckStr(new Check[] { Check.IPv4 }, IP.ToString()))
            {
                _dialogService.ShowDialog(
                           nameof(Messager),
                         new DialogParameters
                         {
                               {Manager.ConstantHelper.MESSAGER_TEXT,"请验证Ip地址的正确性"}
                         }, r => { });
                return;
            }
            if (string.IsNullOrEmpty(Mask.ToString()))
            {
                _dialogService.ShowDialog(
                               nameof(Messager),
                             new DialogParameters
                             {
                                   {Manager.ConstantHelper.MESSAGER_TEXT,"子网掩码不能为空"}
                             }, r => { });
                return;
            }
            else if (!CommonHelper.CheckStr(new Check[] { Check.IPv4 }, Mask.ToString()))
            {
                _dialogService.ShowDialog(
                           nameof(Messager),
                         new DialogParameters
                         {
                               {Manager.ConstantHelper.MESSAGER_TEXT,"请验证子网掩码的正确性"}
                         }, r => { });
                return;
            }
            IPAddress iaddress;
            // IPAddress.TryParse also accepts IPv6 text and short forms such as "10.1", so
            // anything it accepts still has to pass the IPv4 check. Non-empty text that TryParse
            // rejects falls to the else branch and fails with the same message.
            if (!string.IsNullOrEmpty(Gateway.ToString()) && IPAddress.TryParse(Gateway.ToString(), out iaddress))
            {
                if (!CommonHelper.CheckStr(new Check[] { Check.IPv4 }, Gateway.ToString()))
                {
                    _dialogService.ShowDialog(
                          nameof(Messager),
                        new DialogParameters
                        {
                              {Manager.ConstantHelper.MESSAGER_TEXT,"请验证网关的正确性"}
                        }, r => { });
                    return;
                }
            }
            else if (!string.IsNullOrEmpty(Gateway.ToString()))
            {
                _dialogService.ShowDialog(
                          nameof(Messager),
                        new DialogParameters
                        {
                              {Manager.ConstantHelper.MESSAGER_TEXT,"请验证网关的正确性"}
                        }, r => { });
                return;
            }

            // DNS follows the gateway rules: empty passes, and non-empty text must both parse and
            // pass the IPv4 check.
            if (!string.IsNullOrEmpty(DNS.ToString()) && IPAddress.TryParse(DNS.ToString(), out iaddress))
            {
                if (!CommonHelper.CheckStr(new Check[] { Check.IPv4 }, DNS.ToString()))
                {
                    _dialogService.ShowDialog(
                          nameof(Messager),
                        new DialogParameters
                        {
                              {Manager.ConstantHelper.MESSAGER_TEXT,"请验证dns服务器的正确性"}
                        }, r => { });
                    return;
                }
            }
            else if (!string.IsNullOrEmpty(DNS.ToString()))
            {
                _dialogService.ShowDialog(
                          nameof(Messager),
                        new DialogParameters
                        {
                              {Manager.ConstantHelper.MESSAGER_TEXT,"请验证dns服务器的正确性"}
                        }, r => { });
                return;
            }

            // Static mode sends dhcp = 0 with all four byte arrays. Gateway and DNS are included
            // even when left empty, as whatever bytes their IPModel holds.
            Dipr.OperateDev.setIpInfo(new DevNetSet { Aes_mdl_dhcp = 0, Aes_mdl_ip = IP.Address_bytes, Aes_mdl_mask = Mask.Address_bytes, Aes_mdl_gw = Gateway.Address_bytes, Aes_mdl_dns = DNS.Address_bytes }, CurDevCode, (type) =>
            {
                // The message tells the user that app control also needs the IP set in
                // server.conf. That file is not changed here.
                _dialogService.ShowDialog(
                              nameof(Messager),
                            new DialogParameters
                            {
                                  {Manager.ConstantHelper.MESSAGER_TEXT,"设置成功,如需APP控制请修改server.conf下的IP配置"}
                            }, r => { });
                // The device's row is updated only inside the callback, once the block is queued.
                Info.IP = IP.ToString();
                LoggerHelper.Info("Set Dev IP:" + CurDevCode);
            });
        }

        /// <summary>
        /// Same flow as ExecuteUpdateCodeCommand: both open the firmware upgrade dialog.
        /// </summary>
        private void ExecuteFirmwareUpgradeCommand()
        {
            // Both the firmware-upgrade and update-code buttons open the same dialog, so any
            // change to that flow affects both.
            ExecuteUpdateCodeCommand();
        }

        private void ExecuteEQCommand()
        {
            // Returns silently when no device code is set, before any EQ read.
            if (CurDevCode == null)
                return;

            // The dialog edits the bands of the device's EQ in place.
            Dipr.OperateDev.getEQInfo(CurDevCode, out Dev_EQ info);
            // The same Dev_EQ object returned by getEQInfo is handed to the dialog and later to
            // setEQInfo. Whatever the dialog changes on that object is what gets written.
            IDialogParameters p = new DialogParameters
            {
                {Manager.ConstantHelper.EQ_MODE,info }
            };
            _dialogService.ShowDialog(
                nameof(EQWindow), p, r =>
                {
                    // On cancel, any changes the dialog made to info stay local and are dropped,
                    // and the device keeps its current EQ.
                    if (r.Result == ButtonResult.OK)
                    {
                        // Nothing is written unless the result is OK.
                        Dipr.OperateDev.setEQInfo(CurDevCode, info);
                        LoggerHelper.Info("Dev EQ Setting");
                    }
                });
        }
    }
}
