/*
 * Loads the stored connection settings from Global.SysParam into bindable properties when
 * constructed. The baud rate becomes "N bps" text and the serial port list comes from the
 * machine's current ports. The stored IP is split into four octet fields, and the connection type,
 * port and auto-IP flag are copied across. After that, usable network adapters are listed and one
 * is preselected. The octet setters pass input through IsValidUShort, so each field holds a number
 * from 0 to 255 or is empty. Choosing an adapter writes its first IPv4 address to
 * Global.SysParam.UDPLastIP, which AddIP reads on the next load to reselect that adapter.
 * SaveConnSetting writes values back to SysParam, depending on the connection type.
 */
using TeltaRex;
using PeltaNix.Model;
using Prism.Mvvm;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO.Ports;
using System.Linq;
using System.Net.NetworkInformation;
using System.Net.Sockets;

namespace ToolModule.ViewModels
{
    public class ConnSettingViewModel : BindableBase
    {

        #region USB连接方式聚合

        /// <summary>
        /// Integer form of the ConnType enum; Loading casts the enum to it and SaveConnSetting
        /// casts it back.
        /// </summary>
        private int _connType;
        private bool _autoIP;
        private uint _port;


        /// <summary>
        /// 串口列表
        /// </summary>
        public List<string> _serialPortNameList;
        /// <summary>
        /// 串口号
        /// </summary>
        private string _serialPortName;
        /// <summary>
        /// Baud rate as display text with a " bps" suffix, such as "9600 bps"; SaveConnSetting
        /// strips "bps" and parses the number.
        /// </summary>
        private string _serialPorteBaudRate;

        /// <summary>
        /// 本机IP聚合
        /// </summary>
        private string _ipA;
        private string _ipB;
        private string _ipC;
        private string _ipD;

        /// <summary>
        /// Only adapters that pass the filter in AddIP: up, not loopback or tunnel, "virtual"
        /// absent from the description, and holding an IPv4 address.
        /// </summary>
        private ObservableCollection<NetworkInterface> _networkInterfaces;
        private NetworkInterface _selectedInterface;
        private string _selectedIP;



        #endregion
        public ConnSettingViewModel()
        {


            // Entries use the same "number + bps" form Loading builds, so a stored rate of 9600
            // yields "9600 bps" and matches an entry; a stored rate not in this list yields text
            // with no matching entry.
            List<string> list = new List<string>();
            list.Add("2400 bps");
            list.Add("4800 bps");
            list.Add("9600 bps");
            list.Add("19200 bps");
            list.Add("57600 bps");
            list.Add("115200 bps");
            SerialPorteBaudRateList = list;
            Loading();
        }

        private void Loading()
        {
            SerialPorteBaudRate = Global.SysParam.SerialPorteBaudRate.ToString() + " bps";
            // The stored SerialPortName is assigned even when that port is absent from the list
            // just read.
            string[] strings = SerialPort.GetPortNames();
            SerialPortNameList = strings.ToList();
            SerialPortName = Global.SysParam.SerialPortName;

            // Only a four-part address fills the octet fields, and each part goes through the
            // IPA..IPD setters: "10.0.300.x" gives "10", "0", "255", and the last field keeps its
            // old value (null here) because "x" does not parse.
            string[] data = Global.SysParam.IP.Split('.');
            if (data.Length == 4)
            {
                IPA = data[0];
                IPB = data[1];
                IPC = data[2];
                IPD = data[3];
            }

            SelectConnType = (int)Global.SysParam.connType;
            Port = Global.SysParam.PortNo;
            AutoIP = Global.SysParam.AutoIP;
            // Runs last because it reads Global.SysParam.UDPLastIP to choose the adapter.
            AddIP();
        }

        /// <summary>
        /// 当前连接方式
        /// </summary>
        public int SelectConnType
        {
            get
            {
                return _connType;
            }
            set
            {
                SetProperty(ref _connType, value);
            }
        }
        /// <summary>
        /// 自动IP
        /// </summary>
        public bool AutoIP
        {
            get
            {
                return _autoIP;
            }
            set { SetProperty(ref _autoIP, value); }
        }
        /// <summary>
        /// 端口
        /// </summary>
        public uint Port
        {
            get
            {
                return _port;
            }
            set { SetProperty(ref _port, value); }
        }
        /// <summary>
        /// COM口列表
        /// </summary>
        public List<string> SerialPortNameList
        {
            get
            {
                return _serialPortNameList;
            }
            set { SetProperty(ref _serialPortNameList, value); }
        }
        /// <summary>
        /// USB波特率列表
        /// </summary>
        public List<string> SerialPorteBaudRateList { get; set; }
        public string SerialPortName
        {
            get
            {
                return _serialPortName;
            }
            set
            {
                SetProperty(ref _serialPortName, value);
            }
        }
        public string SerialPorteBaudRate
        {
            get
            {
                return _serialPorteBaudRate;
            }
            set
            {
                SetProperty(ref _serialPorteBaudRate, value);
            }
        }
        public string IPA
        {
            get
            {
                return _ipA;
            }
            set
            {
                // The check compares raw input, but the value stored can differ. For example,
                // "256" is stored as "255", and invalid text keeps the old value. The change is
                // still raised so the bound field shows what was actually kept.
                if (_ipA != value)
                {
                    _ipA = IsValidUShort(value, _ipA);
                    RaisePropertyChanged();
                }
            }
        }
        public string IPB
        {
            get
            {
                return _ipB;
            }
            // Same validation and notification rule as IPA.
            set { if (_ipB != value) { _ipB = IsValidUShort(value, _ipB); RaisePropertyChanged(); } }
        }
        public string IPC
        {
            get
            {
                return _ipC;
            }
            // Same validation and notification rule as IPA.
            set { if (_ipC != value) { _ipC = IsValidUShort(value, _ipC); RaisePropertyChanged(); } }
        }
        public string IPD
        {
            get
            {
                return _ipD;
            }
            // Same validation and notification rule as IPA.
            set { if (_ipD != value) { _ipD = IsValidUShort(value, _ipD); RaisePropertyChanged(); } }
        }
        /// <summary>
        /// 本地IP集合
        /// </summary>
        public ObservableCollection<NetworkInterface> NetworkInterfaces
        {
            get
            {
                return _networkInterfaces;
            }
            set { SetProperty(ref _networkInterfaces, value); }
        }
        /// <summary>
        /// 本地IP
        /// </summary>
        public NetworkInterface SelectedInterface
        {
            get
            {
                return _selectedInterface;
            }
            set
            {
                // UpdateSelectedIP runs on every assignment, even when SetProperty sees no change.
                SetProperty(ref _selectedInterface, value);
                UpdateSelectedIP();
            }
        }
        /// <summary>
        /// 本地IP
        /// </summary>
        public string SelectedIP
        {
            get
            {
                return _selectedIP;
            }
            set { SetProperty(ref _selectedIP, value); }
        }
        /// <summary>
        /// Takes the adapter's first IPv4 unicast address; whatever SelectedIP becomes, including
        /// the no-address text, is stored as UDPLastIP. With no adapter, only the displayed text
        /// changes and UDPLastIP is left alone.
        /// </summary>
        private void UpdateSelectedIP()
        {
            if (this.SelectedInterface != null)
            {
                IPInterfaceProperties properties = this.SelectedInterface.GetIPProperties();
                var ipAddress = properties.UnicastAddresses
                            .FirstOrDefault(ip => ip.Address.AddressFamily == AddressFamily.InterNetwork);
                this.SelectedIP = ipAddress?.Address.ToString() ?? "无IP地址";
                Global.SysParam.UDPLastIP = this.SelectedIP;
            }
            else
            {
                this.SelectedIP = "未选择网卡";
            }
        }

        public void AddIP()
        {
            // The description is lowercased before the "virtual" test, so "VirtualBox Adapter" and
            // "Hyper-V Virtual" are both dropped.
            this.NetworkInterfaces = new ObservableCollection<NetworkInterface>(
                  NetworkInterface.GetAllNetworkInterfaces()
              .Where(nic => nic.OperationalStatus == OperationalStatus.Up &&
                            nic.NetworkInterfaceType != NetworkInterfaceType.Loopback &&
                            nic.NetworkInterfaceType != NetworkInterfaceType.Tunnel &&
                            !nic.Description.ToLower().Contains("virtual") &&
                            nic.GetIPProperties().UnicastAddresses.Any(ip => ip.Address.AddressFamily == AddressFamily.InterNetwork)));
            // 检查是否已存储了上次的 IP 地址，如果存在，则尝试使用它
            if (!String.IsNullOrEmpty(Global.SysParam.UDPLastIP))
            {
                // Prefers the adapter owning an IPv4 address equal to UDPLastIP and falls back to
                // the first listed adapter. The result is null when the list is empty.
                this.SelectedInterface = NetworkInterfaces.FirstOrDefault(nic =>
                              nic.GetIPProperties().UnicastAddresses.Any(ip => ip.Address.AddressFamily == AddressFamily.InterNetwork && ip.Address.ToString() == Global.SysParam.UDPLastIP))
                              ?? NetworkInterfaces.FirstOrDefault(); // 默认选择第一个网卡
                // Update the SelectedIP property
                if (this.SelectedInterface != null)
                {
                    var selectIP = this.SelectedInterface.GetIPProperties();
                    var ipAddress = selectIP.UnicastAddresses
                                .FirstOrDefault(ip => ip.Address.AddressFamily == AddressFamily.InterNetwork);
                    this.SelectedIP = ipAddress?.Address.ToString() ?? "无IP地址";
                    Global.SysParam.UDPLastIP = this.SelectedIP;
                }
            }
            else
            {
                // 如果没有记录，选择第一个网卡
                this.SelectedInterface = NetworkInterfaces.FirstOrDefault();

            }
        }

        #region 保存

        /// <summary>
        /// The connection type is always written; only USB copies port name and baud, and only WIFI
        /// copies the IP. BTE, BLE and other values change nothing else.
        /// </summary>
        private void SaveConnSetting()
        {
            Global.SysParam.connType = (ConnType)SelectConnType;
            switch (Global.SysParam.connType)
            {
                case ConnType.USB:
                    Global.SysParam.SerialPortName = SerialPortName;

                    try
                    {
                        // "115200 bps" becomes "115200 " and parses to 115200, since trailing
                        // whitespace is accepted; if the text is null or does not parse, the
                        // exception is swallowed and the previous rate stays.
                        Global.SysParam.SerialPorteBaudRate = Convert.ToInt32(SerialPorteBaudRate.Replace("bps", ""));
                    }
                    catch (Exception)
                    {

                    }
                    break;
                case ConnType.BTE:


                    break;
                case ConnType.WIFI:

                    Global.SysParam.IP = GetIP();
                    break;
                case ConnType.BLE:

                    break;
                default:
                    break;
            }
        }
        #endregion


        /// <summary>
        /// 处理值正确
        /// </summary>
        private ushort numMax = 255;
        /// <summary>
        /// Null or empty input clears the field to "". Text parsing as ushort is clamped to numMax,
        /// so "300" gives "255" and "07" gives "7". Negative numbers, values over 65535 and letters
        /// all return oldText unchanged.
        /// </summary>
        private string IsValidUShort(string newText, string oldText)
        {
            if (string.IsNullOrEmpty(newText))
            {
                return "";
            }

            if (ushort.TryParse(newText, out ushort result))
            {
                return result > numMax ? numMax.ToString() : result.ToString();
            }
            else
            {
                return oldText;
            }
        }
        public string GetIP()
        {
            return IsValueNull(IPA) + "." + IsValueNull(IPB) + "." + IsValueNull(IPC) + "." + IsValueNull(IPD);
        }
        /// <summary>
        /// Null or empty becomes "1"; any other text, even non-numeric, passes through.
        /// </summary>
        private string IsValueNull(string newText)
        {
            if (string.IsNullOrEmpty(newText))
            {
                return "1";
            }
            else
            {
                return newText;
            }
        }
    }
}
