using DevOperate;
using Mconsole.Commom;
using Mconsole.Modules.Models.Win;
using Mconsole.Services;
using Prism.Events;
using Prism.Regions;
using Prism.Services.Dialogs;
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Timers;
using System.Windows;

namespace Mconsole.Modules.ViewModels
{
    /// <summary>
    /// View model for the dialog that registers a network device and connects to it, showing a
    /// progress message while the connection runs on a background task.
    /// </summary>
    public class AddNetDeviceViewModel : WinViewModelBase
    {

        /// <summary>
        /// 通信事件管理
        /// </summary>
        private readonly IEventAggregator _eventAggregator;

        /// <summary>
        /// 弹出框服务
        /// </summary>
        private readonly IDialogService _dialogService;

        private ObservableCollection<ComboxItem> _cobList;

        /// <summary>
        /// 枚举操作模式集合
        /// </summary>
        public ObservableCollection<ComboxItem> CobList
        {
            get { return _cobList; }
            set { _cobList = value; }
        }

        private ComboxItem _selectMode;

        /// <summary>
        /// 选择的操作模式
        /// </summary>
        public ComboxItem SelectMode
        {
            get { return _selectMode; }
            set { _selectMode = value; }
        }

        private DeviceInfoModel _deviceInfo;

        /// <summary>
        /// 新注册的设备信息
        /// </summary>
        public DeviceInfoModel DeviceInfo
        {
            get { return _deviceInfo; }
            set { _deviceInfo = value; }
        }

        /// <summary>
        /// 传递给弹出框父类的关闭事件
        /// </summary>
        public override event Action<IDialogResult> RequestClose;
        private Timer _timer;
        /// <summary>
        /// The device the dialog linked, handed to the menu when it closes.
        /// </summary>
        private DevRelatedInfo _device;
        /// <summary>
        /// Tick counter for the progress dots; it is reset to 0 whenever the timer is stopped, so
        /// the next connection starts from no dots.
        /// </summary>
        private int i = 0;
        /// <summary>
        /// Timer period in milliseconds; 500 ms per tick gives up to four dots in about two
        /// seconds.
        /// </summary>
        private int timeInterval = 500;
        public AddNetDeviceViewModel(IEventAggregator eventAggregator, IDialogService dialogService)
        {
            _eventAggregator = eventAggregator;
            _dialogService = dialogService;
            CobList = CreateComboxItemData();
            DeviceInfo = new DeviceInfoModel { IP = new IPModel() };

        }

        /// <summary>
        /// 弹出框已打开事件
        /// </summary>
        /// <param name="parameters"></param>
        public override void OnDialogOpened(IDialogParameters parameters)
        {
        }
        /// <summary>
        /// 弹出框已关闭事件
        /// </summary>
        public override void OnDialogClosed()
        {
        }

        /// <summary>
        /// 取消按键
        /// </summary>
        /// <param name="Key"></param>
        public override void CancelClick(string Key)
        {
            // "Close" comes from the window's own close button and is refused while the dialog is
            // busy; any other key closes the dialog with ButtonResult.No.
            if (Key == "Close")
            {
                XMessageBox.Show("操作中，无法关闭窗口", "提示", MessageBoxButton.OK, MessageBoxImage.None);
                return;
            }
            IDialogParameters dp = new DialogParameters();
            dp.Add("args", "关闭");
            OnDialogClosed();
            this.RequestClose(new DialogResult(ButtonResult.No, dp));
        }

        /// <summary>
        /// Reports the outcome of reading device info and always closes the dialog afterwards with
        /// ButtonResult.No, whichever way it went.
        /// </summary>
        private void ParamGetFinish(string key)
        {
            if (key == "OK")
            {
                XMessageBox.Show("设备信息获取成功", "提示", MessageBoxButton.OK, MessageBoxImage.Information);
            }
            else
            {
                XMessageBox.Show("设备信息获取失败", "提示", MessageBoxButton.OK, MessageBoxImage.Information);
            }
            IDialogParameters dp = new DialogParameters();
            dp.Add("args", "关闭");
            this.RequestClose(new DialogResult(ButtonResult.No, dp));
        }
        /// <summary>
        /// 确定按钮
        /// </summary>
        /// <param name="dp"></param>
        public override void OKClick(IDialogParameters dp)
        {
            // A cancel argument takes priority: when both cancel and OK arguments are present,
            // only the cancel path runs.
            if (dp.TryGetValue(CommomParam.ArgCancel, out string Key))
            {
                CancelClick(Key);
            }
            else if (dp.TryGetValue(CommomParam.ArgOK, out string key))
            {
                // "Open" starts an asynchronous connection and leaves the dialog open; any other
                // OK key raises OKEvent and closes at once.
                if (key.Equals("Open"))
                {
                    ConnectDevice();
                }
                else
                {
                    OKEvent?.Invoke();
                    XMessageBox.Show("设备信息获取成功", "提示", MessageBoxButton.OK, MessageBoxImage.Information);
                    IDialogParameters dps = new DialogParameters();
                    dps.Add("args", "关闭");
                    OnDialogClosed();
                    RequestClose(new DialogResult(ButtonResult.No, dps));
                }
                
            }
        }

        #region

        /// <summary>
        /// 连接设备
        /// </summary>
        private async void ConnectDevice()
        {
            
            //判断设备是否已检测连接
            if (DeviceInfo.IsConnected)
            {
                // Connecting again to an already connected device overwrites it, so the user must
                // confirm with OK before going on.
                if (XMessageBox.Show("继续操作将覆盖原有设备", "警告", MessageBoxButton.OKCancel, MessageBoxImage.Warning) != MessageBoxResult.OK)
                    return;
            }
            bool result = false;   //获取设备参数信息
            //获取连接方式
            Enum_ConnectType connType = Isdevice.GetConnType(DeviceInfo.TrafficWay);
            //获取IP地址
            string ip = DeviceInfo.IP.GetIP().Trim();
            //获取端口号
            uint port = DeviceInfo.Port;
            // Set once the link has opened or failed.
            string key = "";
            IDialogParameters dp = new DialogParameters();
            // A new timer is made for each attempt, and both the timer callback and the close step
            // below stop and dispose it.
            _timer = new Timer();
            _timer.Interval = timeInterval;
            _timer.Elapsed += Timer_SetValue;
            _timer.Start();
            dp.Add("mess", "正在连接设备,请稍后...");
            // Sets the initial progress message before the background work begins.
            EventParam = dp;

            // The link opens on a thread-pool thread; the dialog then closes back on the UI thread.
            //并获取设备基本参数
            result = await Task.Run(() => OpenConnect(connType, ip, (int)port));
            Action bss = () =>
            {
                IDialogParameters r = new DialogParameters();
                if (result)
                {
                    // Takes the device object registered under this serial number (or address).
                    DeviceInfo.DeviceObject = AppDev.DeviceInfoList[DeviceInfo.SerialNumber];
                    _timer.Stop();
                    _timer.Dispose();
                    i = 0;
                    UpInfo = "获取设备基本参数成功！";
                    key = "OK";
                    r.Add(CommomParam.ArgOK, key);
                    r.Add(CommomParam.ArgOperate, OperateType.Open);
                    r.Add(nameof(DevRelatedInfo), _device);
                    OnDialogClosed();
                    // On success the dialog closes with ButtonResult.No but carries ArgOK = "OK"
                    // and OperateType.Open, so callers must read the parameters, not the button
                    // result.
                    this.RequestClose(new DialogResult(ButtonResult.No, r));
                }
                else
                {
                    _timer.Stop();
                    _timer.Dispose();
                    i = 0;
                    UpInfo = "获取设备基本参数失败！";
                    key = "No";
                    r.Add(CommomParam.ArgOK, key);
                    OnDialogClosed();
                    // On failure the dialog closes with ButtonResult.Abort and ArgOK = "No".
                    this.RequestClose(new DialogResult(ButtonResult.Abort, r));
                }
            };
            bss();
        }

        /// <summary>
        /// Adds one dot per tick until four dots are shown; on the next tick (i &gt; 3) the timer
        /// stops itself even if the connection has not finished yet.
        /// </summary>
        private void Timer_SetValue(object sender, EventArgs e)
        {
            if (i > 3)
            {
                _timer.Stop();
                _timer.Dispose();
                i = 0;
                return;
            }
            i++;
            string show = "正在连接设备,请稍后";
            // With i = 3 the message shows the base text followed by three dots.
            for (int j = 0; j < i; j++)
            {
                show = show + ".";
            }
            UpInfo = show;
        }


        /// <summary>
        /// 连接设备
        /// </summary>
        /// <param name="tppe"></param>
        /// <param name="ip"></param>
        /// <param name="prot"></param>
        /// <returns></returns>
        private bool OpenConnect(Enum_ConnectType tppe,string ip,int prot)
        {
            // The link opens over the device route (started by the menu) on the typed port (the
            // devices' port when none is typed) and traffic way (the data return over UDP, else
            // TCP, as the tool maps them); a refused or failed link gives false.
            PeltaNix.Model.ConnType type = tppe == Enum_ConnectType.DataReturn ? PeltaNix.Model.ConnType.DataReturn : PeltaNix.Model.ConnType.Net;
            bool r = DevOperateRelevantMethod.Instance.GetConnection(ip, prot, type).Result != null;
            if (r)
            {
                // The dialog's device: its record (at that address, with a guid of its own) and its
                // data under its serial number, or its address when no serial number is typed.
                _device = new DevRelatedInfo { guid = Guid.NewGuid().ToString(), ip = ip };
                if (string.IsNullOrEmpty(DeviceInfo.SerialNumber))
                    DeviceInfo.SerialNumber = ip;
                AppDev.DeviceInfoList.TryAdd(DeviceInfo.SerialNumber, new DevMess { DevGuid = _device.guid });
                DeviceInfo.IsConnected = true;
            }
            return r;
        }

        /// <summary>
        /// 创建Combox数据集合
        /// </summary>
        /// <returns></returns>
        private ObservableCollection<ComboxItem> CreateComboxItemData()
        {
            // The display text of each item maps to an Enum_ChannelMode value, which is the value
            // code reads back from SelectMode.
            ObservableCollection<ComboxItem> tempItems = new ObservableCollection<ComboxItem>
            {
                new ComboxItem { ProName ="全部通道设置", Value=Enum_ChannelMode.AllChannel},
                new ComboxItem { ProName ="手动设置", Value= Enum_ChannelMode.ManChannel},
                new ComboxItem { ProName ="复制设置", Value= Enum_ChannelMode.CopyChannel}
            };
            return tempItems;
        }
        #endregion
    }
}
