/*
 * Backs the connection-settings screen. The constructor reads the saved ConnSettingConfig model
 * and fills the serial port list with the sorted names from AssemblyHelper.SortPortNames and the
 * baud rate list with fixed values. It then restores the saved port, baud rate and four IP octets,
 * and copies the debug flag and the test and upgrade file paths into GCManager. Next it lists the
 * network adapters that are up and have an IPv4 address and selects the first, which through the
 * SelectedInterface setter fills SelectedIP. Each octet setter passes its new text through
 * IsValidUShort. AddIP builds an address on the selected adapter's subnet, GetIP joins the octets,
 * and SaveConnSetting writes the fields back under the same config key.
 */
using AppHelper.ConfigHelper;
using AppHelper.LogHelper;
using DevOperate.MessageBox;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Prism.Commands;
using Prism.Mvvm;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO.Ports;
using System.Linq;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Windows;

namespace ToolModule.ViewModels
{
    public class ConnSettingViewModel : BindableBase
    {

        #region 弃用
        /// <summary>
        /// Backing field of SelectConnType; Loading sets it to 0 and SaveConnSetting stores it as
        /// ConnType.
        /// </summary>
        private int _connType;
        private bool _autoIP = true;
        /// <summary>
        /// Starts at this default; Loading does not read it from the config, but SaveConnSetting
        /// writes it.
        /// </summary>
        private uint _port = 502;
        /// <summary>
        /// Public backing field of SerialPortNameList; assigning it directly skips the change
        /// notification that the property setter raises.
        /// </summary>
        public List<string> _serialPortNameList;
        #endregion
        #region 在用
        private string _serialPortName;
        private string _serialPorteBaudRate;
        /// <summary>
        /// Upper bound that IsValidUShort checks for each IP octet.
        /// </summary>
        private ushort numMax = 255;

        // IP地址字段
        private string _ipA = "192";
        private string _ipB = "168";
        private string _ipC = "1";
        private string _ipD = "100";

        // 网卡列表
        private ObservableCollection<NetworkInterface> _networkInterfaces;

        // 选中的网卡
        private NetworkInterface _selectedInterface;

        // 选中的IP地址
        private string _selectedIP;

        #endregion

        public ConnSettingViewModel()
        {
            //加载UI
            Loading();

        }

        #region 加载

        private void Loading()
        {
            // If this returns null, the first property read inside the try below throws, and the
            // catch leaves every default in place.
            ConnSettingInfo _settingInfo = Config.GetConfigModel<ConnSettingInfo>("ConnSettingConfig");
            #region 必要初始化
            SelectConnType = 0;
            // Assigned twice: first the raw names, so SortPortNames can read them through the
            // property, then the sorted result, so the bound list notifies with the final order.
            SerialPortNameList = SerialPort.GetPortNames().ToList();
            List<string> sortedPortList = AssemblyHelper.SortPortNames(SerialPortNameList);
            SerialPortNameList = sortedPortList;
            #endregion 必要初始化
            // A saved SerialPorteBaudRate that is not in this list is still assigned below.
            SerialPorteBaudRateList = new List<string>() { "1200", "2400", "9600", "115200" };

            try
            {
                SerialPortName = _settingInfo.SerialPortName;
                SerialPorteBaudRate = _settingInfo.SerialPorteBaudRate;

                // The ?? keeps a default only for null; a saved value still goes through the octet
                // setter, so a saved text that fails validation also leaves the default.
                IPA = _settingInfo.IpA ?? IPA;
                IPB = _settingInfo.IpB ?? IPB;
                IPC = _settingInfo.IpC ?? IPC;
                IPD = _settingInfo.IpD ?? IPD;

                // These globals are overwritten each time a ConnSettingViewModel is constructed.
                GCManager.Debug = _settingInfo.Debug;
                GCManager.TestPath = _settingInfo.TestFilePath;
                GCManager.FileUploadAddress = _settingInfo.UpgradeFilePath;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }

            // An empty result makes FirstOrDefault return null, so SelectedInterface stays null
            // and SelectedIP is never set.
            NetworkInterfaces = new ObservableCollection<NetworkInterface>(
            NetworkInterface.GetAllNetworkInterfaces()
                .Where(nic => nic.OperationalStatus == OperationalStatus.Up)
                .Where(nic => nic.GetIPProperties().UnicastAddresses
                .Any(ip => ip.Address.AddressFamily == AddressFamily.InterNetwork)));

            // Assigned through the property rather than the field, so the setter runs
            // UpdateSelectedIP.
            SelectedInterface = NetworkInterfaces.FirstOrDefault();

        }

        /// <summary>
        /// 连接类型
        /// </summary>
        public int SelectConnType
        {
            get { return _connType; }
            set { SetProperty(ref _connType, value); }
        }
        // 是否自动连接IP地址
        public bool AutoIP
        {
            get { return _autoIP; }
            set { SetProperty(ref _autoIP, value); }
        }
        // 端口号
        public uint Port
        {
            get { return _port; }
            set { SetProperty(ref _port, value); }
        }
        // 串口名称列表
        public List<string> SerialPortNameList
        {
            get { return _serialPortNameList; }
            set { SetProperty(ref _serialPortNameList, value); }
        }
        /// <summary>
        /// 串口选择波特率
        /// </summary>
        public List<string> SerialPorteBaudRateList { get; set; }

        
        //串口选择选项Data
        public string SerialPortName { get => _serialPortName; set => SetProperty(ref _serialPortName, value); }
        public string SerialPorteBaudRate { get => _serialPorteBaudRate; set => SetProperty(ref _serialPorteBaudRate, value); }


        // IP地址属性
        public string IPA { get => _ipA; set => SetProperty(ref _ipA, IsValidUShort(value, IPA)); }
        public string IPB { get => _ipB; set => SetProperty(ref _ipB, IsValidUShort(value, IPB)); }
        public string IPC { get => _ipC; set => SetProperty(ref _ipC, IsValidUShort(value, IPC)); }
        public string IPD { get => _ipD; set => SetProperty(ref _ipD, IsValidUShort(value, IPD)); }

        // 网卡列表属性
        public ObservableCollection<NetworkInterface> NetworkInterfaces
        {
            get { return _networkInterfaces; }
            set { SetProperty(ref _networkInterfaces, value); }
        }

        // 选中的网卡属性
        public NetworkInterface SelectedInterface
        {
            get { return _selectedInterface; }
            set
            {
                SetProperty(ref _selectedInterface, value);
                // SetProperty runs first, so UpdateSelectedIP reads the new adapter; a null value
                // skips the update and SelectedIP keeps its old text.
                if (value != null)
                {
                    // 当选择的网络接口发生变化时，更新选中的IP地址
                    UpdateSelectedIP();
                }
            }
        }

        // 选中的IP地址属性
        public string SelectedIP
        {
            get { return _selectedIP; }
            set { SetProperty(ref _selectedIP, value); }
        }
        #endregion 加载

        #region 获取IP

        /// <summary>
        /// 当选择的网络接口发生变化时，更新选中的IP地址
        /// </summary>
        private void UpdateSelectedIP()
        {
            var ipAdress = SelectedInterface.GetIPProperties().UnicastAddresses
                    .Where(ip => ip.Address.AddressFamily == AddressFamily.InterNetwork)
                    .FirstOrDefault();

            // 如果存在满足条件的IP地址，将其格式化为字符串
            SelectedIP = ipAdress != null
                ? $"{ipAdress.Address.GetAddressBytes()[0]}.{ipAdress.Address.GetAddressBytes()[1]}.{ipAdress.Address.GetAddressBytes()[2]}.{ipAdress.Address.GetAddressBytes()[3]}"
                : "No IP address found";
        }
        /// <summary>
        /// 点击app_Container_AddIP 调用此方法
        /// </summary>
        public void AddIP() {
            // Does nothing when no adapter is selected or when the adapter has no IPv4 address.
            if (SelectedInterface != null)
            {
                var address = SelectedInterface.GetIPProperties().UnicastAddresses.Where(ip => ip.Address.AddressFamily == AddressFamily.InterNetwork).FirstOrDefault();
                if (address != null)
                {
                    // The first three octets come from the adapter's address, and each one passes
                    // through the validating setter.
                    IPA = address.Address.GetAddressBytes()[0].ToString();
                    IPB = address.Address.GetAddressBytes()[1].ToString();
                    IPC = address.Address.GetAddressBytes()[2].ToString();

                    IPD = new Random().Next(1, 254).ToString();

                }
            }
        }

        /// <summary>
        /// 保存配置 ip
        /// </summary>
        private void SaveConnSetting()
        {
            // Reloads the stored model and overwrites only these fields, so other stored values
            // such as Debug and the file paths are written back unchanged.
            ConnSettingInfo _settingInfo = Config.GetConfigModel<ConnSettingInfo>("ConnSettingConfig");

            _settingInfo.ConnType = SelectConnType;
            _settingInfo.AutoIP = AutoIP;
            _settingInfo.Port = Port;

            _settingInfo.SerialPortName = SerialPortName;
            _settingInfo.SerialPorteBaudRate = SerialPorteBaudRate;

            _settingInfo.IpA = IPA;
            _settingInfo.IpB = IPB;
            _settingInfo.IpC = IPC;
            _settingInfo.IpD = IPD;

            Config.SetConfigModel("ConnSettingConfig", _settingInfo);
        }

        #endregion

        #region byte检查
        /// <summary>
        /// IP
        /// </summary>
        /// <param name="newText"></param>
        /// <param name="oldText"></param>
        /// <returns></returns>
        private string IsValidUShort(string newText, string oldText)
        {
            try
            {
                // Convert.ToByte throws for empty or non-numeric text and for numbers outside 0 to
                // 255, and the catch then returns oldText; for example, "300" keeps the old octet.
                ushort i = Convert.ToByte(newText);
                Console.WriteLine(i);
                if (i > numMax)
                    return oldText;

                // Returns the parsed number's text, so "007" becomes "7".
                return Convert.ToByte(newText).ToString();
            }
            catch (Exception)
            {
                return oldText;
            }
        }


        /// <summary>
        /// Joins the octets with dots; the defaults give 192.168.1.100.
        /// </summary>
        public string GetIP()
        {
            string str = IPA + "." + IPB + "." + IPC + "." + IPD;
            return str;
        }

        /// <summary>
        /// 状态判断
        /// </summary>
        /// <param name="newText"></param>
        /// <returns></returns>
        private string IsValueNull(string newText)
        {
            // Blank or whitespace-only text maps to "0"; any other text is returned unchanged.
            if (string.IsNullOrWhiteSpace(newText))
                return "0";
            return newText;
        }
        #endregion

    }

    public class CobItem
    {
        public string Name { get; set; }

        public string Value { get; set; }
    }
}
