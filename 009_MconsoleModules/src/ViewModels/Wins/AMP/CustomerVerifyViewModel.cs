/*
 * Lets a user edit two identifiers, a software customer ID written straight to the config cache
 * and a device customer ID that is updated or cleared either through a SetDeviceKey network
 * request (device types WEB and MC) or directly in the config cache (any other type).
 * OnNavigatedTo loads both IDs from DevOperate.Global and asks _verify whether the device ID
 * section is shown. IsDeviceCodeVisible and HasOldPassword decide OldDeviceCustomerIdEnabled,
 * CanUpdateDeviceId and CanResetDeviceId. Their setters raise nothing, so every path that changes
 * them ends with RefreshDeviceMenuStatus. Results appear as timestamped text in Tips.
 */
using DevOperate;
using Mconsole.Commom.Interface;
using Prism.Commands;
using Prism.Services.Dialogs;
using System;
using Prism.Regions;
using System.Threading.Tasks;
using Mconsole.Commom;
using Mconsole.Commom.Model;
using System.Collections.Generic;

namespace Mconsole.Modules.ViewModels.Wins.AMP
{
    public class CustomerVerifyViewModel : WinViewModelBase, INavigationAware
    {
        private readonly IDialogService _dialogService;
        private readonly ICustomerVerify _verify;
        private readonly IDataExecute<DevOperate.SystemConfig_DB> _DAL;
        private string _source;


        private string _softwareCustomerId;   // 软件客户 ID
        private string _deviceCustomerId;     // 设备客户 ID
        private string _oldDeviceCustomerId;  // 旧设备密钥

        private bool _isDeviceCodeVisible;    // 是否显示旧设备密钥
        private bool _hasOldPassword;         // 是否存在旧密钥标记
        private string _tips;                 // 操作提示

        private DelegateCommand _updateSoftwareIdCommand;
        private DelegateCommand _resetSoftwareIdCommand;
        private DelegateCommand _updateDeviceIdCommand;
        private DelegateCommand _resetDeviceIdCommand;


        public CustomerVerifyViewModel( IDialogService dialogService, ICustomerVerify verify, IDataExecute<DevOperate.SystemConfig_DB> dal )
        {

            this._dialogService = dialogService;
            this._verify = verify;
            _DAL = dal;
        }


        public string SoftwareCustomerId
        {
            get { return _softwareCustomerId; }
            set { _softwareCustomerId = value; RaisePropertyChanged(nameof(SoftwareCustomerId)); }
        }

        public string DeviceCustomerId
        {
            get { return _deviceCustomerId; }
            // Raising CanUpdateDeviceId here lets the derived flag follow each edit of the new
            // key; OldDeviceCustomerId does the same.
            set { _deviceCustomerId = value; RaisePropertyChanged(nameof(DeviceCustomerId)); RaisePropertyChanged(nameof(CanUpdateDeviceId)); }
        }

        public string OldDeviceCustomerId
        {
            get { return _oldDeviceCustomerId; }
            set { _oldDeviceCustomerId = value; RaisePropertyChanged(nameof(OldDeviceCustomerId)); RaisePropertyChanged(nameof(CanUpdateDeviceId)); }
        }

        /// <summary>
        /// Setter raises no PropertyChanged; RefreshDeviceMenuStatus raises it with the derived
        /// properties.
        /// </summary>
        public bool IsDeviceCodeVisible
        {
            get { return _isDeviceCodeVisible; }
            set { _isDeviceCodeVisible = value; }
        }

        /// <summary>
        /// Not set in OnNavigatedTo, so it keeps its last value, false on a new instance. It is set
        /// only after an update or reset, from _verify.IsDeviceCustomerId(OldDeviceCustomerId).
        /// </summary>
        public bool HasOldPassword
        {
            get { return _hasOldPassword; }
            set { _hasOldPassword = value; }
        }

        public bool OldDeviceCustomerIdEnabled
        {
            get { return IsDeviceCodeVisible && HasOldPassword; }
        }

        /// <summary>
        /// Example: visible with DeviceCustomerId "A1" and HasOldPassword false gives true. With
        /// HasOldPassword true and a blank old key it gives false, and typing an old key makes it
        /// true.
        /// </summary>
        public bool CanUpdateDeviceId
        {
            get
            {
                if (!IsDeviceCodeVisible || string.IsNullOrWhiteSpace(DeviceCustomerId))
                {
                    return false;
                }

                if (!HasOldPassword)
                {
                    return true;
                }

                return !string.IsNullOrWhiteSpace(OldDeviceCustomerId);
            }
        }

        /// <summary>
        /// Same condition as OldDeviceCustomerIdEnabled: a reset is offered only when an old key is
        /// flagged.
        /// </summary>
        public bool CanResetDeviceId
        {
            get { return IsDeviceCodeVisible && HasOldPassword; }
        }

        /// <summary>
        /// Written only through UpdateTips, which raises the change notification itself.
        /// </summary>
        public string Tips
        {
            get { return _tips; }
            set { _tips = value; }
        }

        /// <summary>
        /// Each command is created on first read and cached, so every binding gets the same
        /// instance.
        /// </summary>
        public DelegateCommand UpdateSoftwareIdCommand
        {
            get
            {
                if (_updateSoftwareIdCommand == null)
                {
                    _updateSoftwareIdCommand = new DelegateCommand(ExecuteUpdateSoftwareId);
                }

                return _updateSoftwareIdCommand;
            }
        }

        public DelegateCommand ResetSoftwareIdCommand
        {
            get
            {
                if (_resetSoftwareIdCommand == null)
                {
                    _resetSoftwareIdCommand = new DelegateCommand(ExecuteResetSoftwareId);
                }

                return _resetSoftwareIdCommand;
            }
        }

        /// <summary>
        /// No CanExecute predicate is given, so the command always runs and ExecuteUpdateDeviceId
        /// repeats the guards itself. DelegateCommand takes an Action, so the async lambda returns
        /// at its first await and the work finishes later.
        /// </summary>
        public DelegateCommand UpdateDeviceIdCommand
        {
            get
            {
                if (_updateDeviceIdCommand == null)
                {
                    _updateDeviceIdCommand = new DelegateCommand(async () => await ExecuteUpdateDeviceId());
                }

                return _updateDeviceIdCommand;
            }
        }

        public DelegateCommand ResetDeviceIdCommand
        {
            get
            {
                if (_resetDeviceIdCommand == null)
                {
                    _resetDeviceIdCommand = new DelegateCommand(async () => await ExecuteResetDeviceId());
                }

                return _resetDeviceIdCommand;
            }
        }

        /// <summary>
        /// Writes the current text as it is, including an empty value; the tip says it applies
        /// after a restart.
        /// </summary>
        private void ExecuteUpdateSoftwareId()
        {
            SetSoftwareID();
            UpdateTips("SoftwareID", "软件客户ID更新成功，重启APP配置生效!");
        }

        private void SetSoftwareID()
        {
            _DAL.Config.Set_cache_SoftwareCustomerId(SoftwareCustomerId);
        }

        private void ExecuteResetSoftwareId()
        {
            // Clearing the property first both empties the bound field and makes SetSoftwareID
            // store "".
            SoftwareCustomerId = "";
            SetSoftwareID();

            UpdateTips("SoftwareID", "软件客户ID已清空，重启APP生效!");
        }

        private async Task ExecuteUpdateDeviceId()
        {
            // These two checks repeat the CanUpdateDeviceId guards, so a direct command call still
            // respects them.
            if (!IsDeviceCodeVisible)
            {
                UpdateTips("DeviceID", "当前设备无需更新!");
                return;
            }

            if (HasOldPassword && string.IsNullOrWhiteSpace(OldDeviceCustomerId))
            {
                UpdateTips("DeviceID", "请先输入旧设备密钥");
                return;
            }

            // Starts as WEB so the finally block has a device type even if reading
            // Global.SoftwareDevice throws.
            var currentDevice = Enum_Device_Type.WEB;

            try
            {
                currentDevice = DevOperate.Global.SoftwareDevice;

                // WEB and MC must have the server accept the key before it is cached; other types
                // only save it locally.
                if ( currentDevice == Enum_Device_Type.WEB || currentDevice == Enum_Device_Type.MC )
                {
                    await ExecuteUpdateDeviceIdForWebAndMC();
                }
                else
                {
                    await ExecuteUpdateDeviceIdForMconsole();
                }
            }
            finally
            {
                // 更新后重新评估当前设备特征码是否需要修改
                IsDeviceCodeVisible = _verify.EvaluateDeviceIdVisibility(DevOperate.Global.DevicesCustomerID, currentDevice);
                // If _verify recognises the typed old key, the device section is hidden. So after
                // a successful change with an old key, no further edit is offered until the next
                // navigation.
                HasOldPassword = _verify.IsDeviceCustomerId(OldDeviceCustomerId);
                if (HasOldPassword)
                {
                    IsDeviceCodeVisible = false;
                }

                // Required because the two setters above raise no notifications; without it the
                // bound flags would keep their old values.
                RefreshDeviceMenuStatus();
            }
        }

        /// <summary>
        /// Sends the new and old key together. On a failed HttpResult the server message is shown
        /// and the cache is left unchanged. Exceptions from the post or the parse become tips, so
        /// the caller's finally runs normally.
        /// </summary>
        private async Task ExecuteUpdateDeviceIdForWebAndMC()
        {
            try
            {
                var parameters = new Dictionary<string, object>
                {
                    { "cmd", "SetDeviceKey" },
                    { "DeviceKeyNew", DeviceCustomerId },
                    { "DeviceKeyOld", OldDeviceCustomerId }
                };
                var json = await WebClientTools.NetPost( parameters );
                var hr = HttpResult.FromJson( json );

                if (!hr.Success)
                {
                    UpdateTips("DeviceID", hr.Message);
                    return;
                }

                // 保存到配置与缓存
                _DAL.Config.Set_cache_DeviceCustomerId(DeviceCustomerId);
                UpdateTips("DeviceID", "设备程序识别号更新成功!");
            }
            catch (Exception ex)
            {
                UpdateTips("DeviceID", ex.Message);
            }
        }

        /// <summary>
        /// Contains no await, so it completes synchronously inside the caller's try.
        /// </summary>
        private async Task ExecuteUpdateDeviceIdForMconsole()
        {
            // 保存到配置与缓存
            _DAL.Config.Set_cache_DeviceCustomerId(DeviceCustomerId);
            UpdateTips("DeviceID", "设备程序识别号更新成功!");
        }
        /// <summary>
        /// Same guards and same re-evaluation in finally as the update path, but the new key sent
        /// or stored is empty.
        /// </summary>
        private async Task ExecuteResetDeviceId()
        {
            if (!IsDeviceCodeVisible)
            {
                UpdateTips("DeviceID", "仅当用户已设置旧密钥时才能重置设备ID");
                return;
            }

            if (HasOldPassword && string.IsNullOrWhiteSpace(OldDeviceCustomerId))
            {
                UpdateTips("DeviceID", "请输入旧设备密钥，重置失败!");
                return;
            }

            var currentDevice = Enum_Device_Type.WEB;

            try
            {
                currentDevice = DevOperate.Global.SoftwareDevice;

                if ( currentDevice == Enum_Device_Type.WEB || currentDevice == Enum_Device_Type.MC )
                {
                    await ExecuteResetDeviceIdForWebAndMC();
                }
                else
                {
                    await ExecuteResetDeviceIdForMconsole();
                }
            }
            finally
            {
                IsDeviceCodeVisible = _verify.EvaluateDeviceIdVisibility(DevOperate.Global.DevicesCustomerID, currentDevice);
                HasOldPassword = _verify.IsDeviceCustomerId(OldDeviceCustomerId);
                if (HasOldPassword)
                {
                    IsDeviceCodeVisible = false;
                }

                RefreshDeviceMenuStatus();
            }
        }

        private async Task ExecuteResetDeviceIdForWebAndMC()
        {
            try
            {
                var parameters = new Dictionary<string, object>
                {
                    { "cmd", "SetDeviceKey" },
                    { "DeviceKeyNew", "" },
                    { "DeviceKeyOld", OldDeviceCustomerId }
                };
                var json = await WebClientTools.NetPost( parameters );
                var hr = HttpResult.FromJson( json );

                if (!hr.Success)
                {
                    UpdateTips("DeviceID", hr.Message);
                    return;
                }

                // The cache is cleared only after the server reports success.
                _DAL.Config.Set_cache_DeviceCustomerId("");
                DeviceCustomerId = "";
                UpdateTips("DeviceID", "设备程序识别号已清空!");
                // Hidden at once, but the caller's finally recomputes IsDeviceCodeVisible from
                // _verify and overwrites this value.
                IsDeviceCodeVisible = false;
            }
            catch (Exception ex)
            {
                UpdateTips("DeviceID", ex.Message);
            }
        }

        private async Task ExecuteResetDeviceIdForMconsole()
        {
            _DAL.Config.Set_cache_DeviceCustomerId("");
            DeviceCustomerId = "";
            UpdateTips("DeviceID", "设备程序识别号已清空!");
            IsDeviceCodeVisible = false;
            // Refreshes here, and the caller's finally refreshes again after re-evaluating the
            // flags.
            RefreshDeviceMenuStatus();
        }

        public override void OKClick(IDialogParameters dp)
        {

        }

        private void UpdateTips(string key, string message)
        {
            // Example: key "DeviceID" at 14:05:09 gives "[14:05:09]DeviceID：设备程序识别号已清空!", with a
            // full-width colon.
            Tips = $"[{DateTime.Now:HH:mm:ss}]{key}：{message}";
            RaisePropertyChanged(nameof(Tips));
        }

        private void RefreshDeviceMenuStatus()
        {
            RaisePropertyChanged(nameof(IsDeviceCodeVisible));
            RaisePropertyChanged(nameof(OldDeviceCustomerIdEnabled));
            RaisePropertyChanged(nameof(CanUpdateDeviceId));
            RaisePropertyChanged(nameof(CanResetDeviceId));
        }

        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            // Returning true makes Prism reuse this instance for every navigation to the view, so
            // state persists between visits.
            return true;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
        }

        /// <summary>
        /// Reloads both IDs from the globals on each visit. The DeviceCustomerId setter raises
        /// CanUpdateDeviceId before visibility is recomputed, so the final RefreshDeviceMenuStatus
        /// republishes all flags with the new visibility.
        /// </summary>
        public void OnNavigatedTo(NavigationContext navigationContext)
        {

            SoftwareCustomerId = DevOperate.Global.SoftwareCustomerID;
            DeviceCustomerId = DevOperate.Global.DevicesCustomerID;

            IsDeviceCodeVisible = _verify.EvaluateDeviceIdVisibility(DevOperate.Global.DevicesCustomerID, DevOperate.Global.SoftwareDevice);

            RefreshDeviceMenuStatus();
        }
    }
}
