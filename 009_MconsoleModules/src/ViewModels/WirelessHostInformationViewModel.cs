/*
 * Holds the text fields of an information dialog for a wireless host; every setter goes through
 * SetProperty, so bound views update only when a value actually changes. Opening the dialog reads
 * no parameters: it clears AESIp and HardwareVersion to empty strings, leaves Ip, FirmwareVersion
 * and Title as they were assigned, and closing does nothing.
 */
using Prism.Mvvm;
using Prism.Services.Dialogs;
using System;

namespace Mconsole.Modules.ViewModels
{
    public class WirelessHostInformationViewModel : BindableBase, IDialogAware
    {
        #region 属性
        
        private string _ip;
        /// <summary>
        /// IP地址
        /// </summary>
        public string Ip
        {
            get { return _ip; }
            set { SetProperty(ref _ip, value); }
        }

        private string _aesIp;
        /// <summary>
        /// AES模式接收端IP 用户转发模式下
        /// </summary>
        public string AESIp
        {
            get { return _aesIp; }
            set { SetProperty(ref _aesIp, value); }
        }

        private string _firmwareVersion;
        /// <summary>
        /// 固件版本
        /// </summary>
        public string FirmwareVersion
        {
            get { return _firmwareVersion; }
            set { SetProperty(ref _firmwareVersion, value); }
        }

        private string _hardwareVersion;
        /// <summary>
        /// 硬件版本
        /// </summary>
        public string HardwareVersion
        {
            get { return _hardwareVersion; }
            set { SetProperty(ref _hardwareVersion, value); }
        }

        public event Action<IDialogResult> RequestClose;

        /// <summary>
        /// 对话框标题
        /// </summary>
        public string Title { get; set; }

        #endregion

        #region 构造方法

        public WirelessHostInformationViewModel()
        {

        }

        #endregion

        #region 公共方法

        public bool CanCloseDialog()
        {
            return true;
        }

        public void OnDialogClosed()
        {

        }

        public void OnDialogOpened(IDialogParameters parameters)
        {
            // Reset on every open, so an instance that is reused shows no AES receiver IP or
            // hardware version left from an earlier opening.
            AESIp = "";
            HardwareVersion = "";
        }

        #endregion
    }
}
