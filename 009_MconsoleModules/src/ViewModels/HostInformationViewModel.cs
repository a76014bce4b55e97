/*
 * Bindable holder for a host's web and AES67 addresses, its software, firmware, panel and hardware
 * version strings, and a flag named for showing the web/AES67 information; every setter notifies
 * through SetProperty.
 */
using Prism.Mvvm;

namespace Mconsole.Modules.ViewModels
{
    /// <summary>
    /// 主机信息
    /// </summary>
    public class HostInformationViewModel : BindableBase
    {
        /// <summary>
        /// WEBIP
        /// </summary>
        private string _webip = "";
        /// <summary>
        /// Initialised to "" so a bound view shows an empty text rather than null before the first
        /// update.
        /// </summary>
        public string WebIp
        {
            get { return _webip; }
            set { SetProperty(ref _webip, value); }
        }

        private string _aes67ip = "";
        public string AES67Ip
        {
            get { return _aes67ip; }
            set { SetProperty(ref _aes67ip, value); }
        }

        private string _softwareVersion = "";
        public string SoftwareVersion
        {
            get { return _softwareVersion; }
            set { SetProperty(ref _softwareVersion, value); }
        }

        private string _firmwareVersion = "";
        public string FirmwareVersion
        {
            get { return _firmwareVersion; }
            set { SetProperty(ref _firmwareVersion, value); }
        }

        /// <summary>
        /// Unlike the fields above, which start as empty strings, PanelVersion and HardwareVersion
        /// start as null until they are assigned, so bindings see null rather than "".
        /// </summary>
        private string _panelVersion;
        public string PanelVersion
        {
            get { return _panelVersion; }
            set { SetProperty(ref _panelVersion, value); }
        }

        private string _hardwareVersion;
        public string HardwareVersion
        {
            get { return _hardwareVersion; }
            set { SetProperty(ref _hardwareVersion, value); }
        }

        private bool enable_Web_Aes67_Info;
        public bool Enable_Web_Aes67_Info
        {
            get { return enable_Web_Aes67_Info; }
            set { SetProperty(ref enable_Web_Aes67_Info, value); }
        }


    }
}
