using DevOperate;
using Calvonia.Modules.Models;
using Mconsole.Controls.MsgBox.Helper;
using Mconsole.Modules.ViewModels;
using Mconsole.Services;
using PeltaNix.Model;
using Prism.Commands;
using Prism.Services.Dialogs;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using ToolModule.Models;

namespace Calvonia.Modules.ViewModels
{
    /// <summary>
    /// The device menu's firmware upgrade: the images of an upgrade table go to the device over
    /// its link in the tool's frames (start request twice, length, 1024-byte blocks, end request),
    /// each frame after the device acked the one before.
    /// </summary>
    public class FirmwareUpgradeViewModel : WinViewModelBase
    {
        #region Commands
        private DelegateCommand _openFileCommand;
        public DelegateCommand OpenFileCommand => _openFileCommand ?? (_openFileCommand = new DelegateCommand(this.SelectUpdateFile));
        private DelegateCommand _cancelUpdataCommand;
        public DelegateCommand _CancelUpdataCommand => _cancelUpdataCommand ?? (_cancelUpdataCommand = new DelegateCommand(this.CancelUpdata_Click));
        private string _filePath;
        public string FilePath
        {
            get { return _filePath; }
            set
            {
                _filePath = value;
                RaisePropertyChanged(nameof(FilePath));
            }
        }
        private string _message;

        public string Message
        {
            get { return _message; }
            set
            {
                _message = value;
                RaisePropertyChanged(nameof(Message));
            }
        }
        private string _deviceInfo;

        public string DeviceInfo
        {
            get { return _deviceInfo; }
            set
            {
                _deviceInfo = value;
                RaisePropertyChanged(nameof(DeviceInfo));
            }
        }


        private int _barMaxValue;

        public int BarMaxValue
        {
            get { return _barMaxValue; }
            set
            {
                _barMaxValue = value;
                RaisePropertyChanged(nameof(BarMaxValue));
            }
        }
        private int _barValue;

        public int BarValue
        {
            get { return _barValue; }
            set
            {
                _barValue = value;
                RaisePropertyChanged(nameof(BarValue));
            }
        }
        private float? _barRatio;

        public float? BarRatio
        {
            get { return _barRatio; }
            set
            {
                if (value.HasValue)
                {
                    _barRatio = value;
                    RaisePropertyChanged(nameof(BarRatio));
                }
            }
        }
        #endregion
        #region Parameter
        DataTable dt;

        #region Parameter
        uint proId;

        private List<BinDataModel> _binList;

        private Queue<UpdateFrame> _tempList;

        int sendDataLength;
        #endregion

        #region 通道打开

        private string IP;
        private DevRelatedInfo Device;
        private DevConnection _link;

        #endregion

        private CancellationTokenSource _cts;
        private int ReissueCount;
        /// <summary>
        /// Set by each write-back (ack) that comes in on the device's link.
        /// </summary>
        private readonly AutoResetEvent _ack = new AutoResetEvent(false);

        #endregion

        /// <summary>
        /// The address a device answers on after an upgrade that resets it (its factory address):
        /// a setting of AppKeyValue.json, handed in by the start.
        /// </summary>
        public static string DefaultIP { get; set; }

        /// <summary>
        /// 打开窗体时需要传入的参数
        /// </summary>
        /// <param name="parameters"></param>
        public override void OnDialogOpened(IDialogParameters parameters)
        {
            if (parameters.ContainsKey("DeviceInfo"))
            {
                // 获取 model 对象
                DeviceMenuModel model = parameters.GetValue<DeviceMenuModel>("DeviceInfo");
                IP = model.IP;
                Device = model.DevRelated;
                LoadUpdateFile();
            }
        }
        #region 按钮点击事件
        bool _isUpdata;
        public override async void OKClick(IDialogParameters dp)
        {
            if (_isUpdata)
            {
                MessageAdd(Language.Get("Calvonia.Modules_Msg_Updata"));
                return;
            }
            _isUpdata = true;
            _cts = new CancellationTokenSource();
            // The table is read from the path in the box, picked or typed.
            LoadUpdateFile();
            try
            {
                await Updata();
            }
            catch (Exception ex)
            {
                _isUpdata = false;
                LoggerHelper.Error("OKClick", ex);
            }
        }
        private void LoadUpdateFile()
        {
            OpenFile();
        }

        /// <summary>
        /// The "..." button: the upgrade table is picked in a file dialog, then read.
        /// </summary>
        private void SelectUpdateFile()
        {
            string path = FilePath;
            FileDialogHelper.OpenFileDialog(ref path, "csv(*.csv)|*.csv");
            FilePath = path;
            LoadUpdateFile();
        }

        private  void CancelUpdata_Click()
        {
            try
            {
                if (_cts != null)
                {
                    _cts.Cancel();
                }
            }
            catch (Exception)
            {
                
            }
            
        }


        #endregion
        public override void OnDialogClosed()
        {
            _cts?.Cancel();
            DevOperateRelevantMethod.Instance.ReceiveBLL.DevWriteBack_Event -= DevDataWrite;
            base.OnDialogClosed();
        }

        #region 点击命令
        /// <summary>
        /// Cancel stops a running upgrade, then closes the dialog: with OK once the upgrade is
        /// done, so the opener (a batch row) shows its own result.
        /// </summary>
        public override void CancelClick(string Key)
        {
            CancelUpdata_Click();
            if (BarRatio == 1)
                RaiseRequestClose(new DialogResult(ButtonResult.OK));
            else
                base.CancelClick(Key);
        }
        private void OpenFile()
        {
            InitiTable(FilePath);
            if (this.dt != null && this.dt.Rows.Count != 0)
            {
                ReadBinMess();
                Message = Language.Get("Calvonia.Modules_Msg_Ready");
            }
        }
        private void InitiTable(string path)
        {
            this.dt = new DataTable();
            this.dt.Columns.Add("Num");
            this.dt.Columns.Add("ProductId");
            this.dt.Columns.Add("ProductName");
            this.dt.Columns.Add("HW_Ver");
            this.dt.Columns.Add("FW_Ver");
            this.dt.Columns.Add("UpdataFW");
            this.dt.Columns.Add("UpdateBoot");
            this.dt.Columns.Add("Note");
            this.dt.Columns.Add("BootFW_path");
            this.dt.Columns.Add("BootFW_Ver");
            this.dt.Columns.Add("BootUpdate_path");
            this.dt.Columns.Add("BootUpdate_Ver");
            this.dt.Columns.Add("AppFW_path");
            this.dt.Columns.Add("AppFW_Ver");
            this.dt.Columns.Add("AppUpdate_path");
            this.dt.Columns.Add("AppUpdate_Ver");
            this.dt.Columns.Add("PID");
            if (string.IsNullOrWhiteSpace(path))
            {
                Message = Language.Get("Calvonia.Modules_Msg_NoFile");
                return;
            }
            try
            {
                //检测文件编码格式
                using StreamReader reader = new StreamReader(path, true);
                String CSV_head = String.Empty;
                CSV_head = reader.ReadLine(); //文件头转字符串
                CSV_head = CSV_head.Replace("\"", "");
                String[] str = CSV_head.Split(',');      //文件头转换为数组
                String UpFileString = String.Empty;
                while ((UpFileString = reader.ReadLine()) != null)      //整行字符读出文件尾部
                {
                    String[] strField = UpFileString.Split(',');        //行整数分离
                    DataRow newRow = dt.NewRow();               //定义新行
                    for (int j = 0, y = 0; j < str.Length - 1; j++, y++)    //字段循环
                    {
                        str[j] = str[j].Replace("\"", "");
                        strField[y] = strField[y].Replace("\"", "");
                        newRow[str[j]] = strField[y];                       //字符加入列中
                    }
                    dt.Rows.Add(newRow);                                   //行加入表中
                }
            }
            catch (Exception)
            {
                this.dt = null;
                Message = Language.Get("Calvonia.Modules_Msg_NewFile");
            }
        }

        #endregion


        /// <summary>
        /// Up to three tries; a try ends at a frame the device does not ack in time. Cancel ends it.
        /// </summary>
        private async Task Updata()
        {
            try
            {
                if (_binList != null && _binList.Count != 0)
                {
                    int i = 0;
                    for (; i < 3; i++)
                    {
                        if (!CreateNewConnection())
                        {
                            MessageAdd(Language.Get("Calvonia.Modules:RS232Setting_Disconnected"));
                            BarRatio = -1;
                            goto OUT;
                        }
                        CheckDevID();
                        ReissueCount = 100;
                        sendDataLength = 0;
                        BarValue = 0;
                        BarMaxValue = _tempList.Sum(p => p.Size);
                        bool result = await Task.Run(StartSendData);

                        if (_cts.IsCancellationRequested)
                        {
                            Message = Language.Get("Calvonia.Modules:WinUpgradeProduct_9");
                            BarRatio = -1;
                            goto OUT;
                        }
                        if (!result)
                        {
                            MessageAdd($"{Language.Get("Calvonia.Modules:WinUpgradeProduct_10")}——{Language.Get("Calvonia.Modules:Reissue_Timeout")}");
                            continue;
                        }
                        MessageAdd($"{Language.Get("Calvonia.Modules:WinUpgradeProduct_10")}——{Language.Get("Calvonia.Modules:WinUpgradeProduct_13")}");
                        BarRatio = 1;
                        // A device on its factory address is told to the user with that address.
                        if (IP == DefaultIP)
                        {
                            MessageAdd($"{Language.Get("Calvonia.Modules_Msg_W2")}:{DefaultIP},{Language.Get("Calvonia.Modules_Msg_W3")}:08-02-11-14-42-9E{Language.Get("Calvonia.Modules_Msg_W4")}:255.255.0.0,Calvonia.Modules:FirmwareUpgrade_Success");
                            RaiseRequestClose(new DialogResult(ButtonResult.OK));
                        }
                        goto OUT;
                    }
                    if (i == 3)
                    {
                        BarRatio = -1;
                        MessageAdd($"{Language.Get("Calvonia.Modules:WinUpgradeProduct_6")}");
                    }
                }
                else
                {
                    BarRatio = -1;
                    MessageAdd($"{Language.Get("Calvonia.Modules_Msg_W")}:({proId})");
                }

            }
            catch (Exception)
            {
                MessageAdd(Language.Get("Calvonia.Modules:WinUpgradeProduct_6"));
                BarRatio = -1;
            }
        OUT:
            _isUpdata = false;
        }


        #region Helper
        /// <summary>
        /// 添加消息
        /// </summary>
        private void MessageAdd(string info)
        {
            Message = info;
        }
        /// <summary>
        /// The table's images by index: the boot and app firmware (0) go before their update parts (1).
        /// </summary>
        private void ReadBinMess()
        {
            proId = Convert.ToUInt32(Convert.ToUInt32(dt.Rows[0]["ProductId"].ToString()).ToString("X8"), 16);
            _binList = new[] { "BootFW_path", "AppFW_path", "BootUpdate_path", "AppUpdate_path" }
                .Select(column => Convert.FromBase64String(dt.Rows[0][column].ToString()))
                .Select(data => new BinDataModel { ProId = proId.ToString("X8"), Size = data.Length, Data = data }).ToList();
        }

        /// <summary>
        /// Queues each image in the tool's order: the start request (twice), the length, the
        /// 1024-byte blocks (the last one padded with 0xFF), the end request.
        /// </summary>
        private void CheckDevID()
        {
            _tempList = new Queue<UpdateFrame>();
            foreach (var item in _binList)
            {
                //固件升级请求
                UpdateFrame start = GetDataFrame(proId, new Ask { AskId = 0 }, CFunIndex.UpgradeRequest);
                _tempList.Enqueue(start);
                _tempList.Enqueue(start);
                //命令数据长度
                _tempList.Enqueue(GetDataFrame(proId, new DataLen { Len = (uint)item.Data.Length }, CFunIndex.DataSize));
                //截断补齐
                byte[] data = item.Data.Concat(Enumerable.Repeat((byte)0xFF, (1024 - item.Data.Length % 1024) % 1024)).ToArray();
                for (int n = 0; n < data.Length / 1024; n++)
                    _tempList.Enqueue(GetDataFrame(proId, new DataBlock { BlockNum = (uint)n, BlockDatas = SubArray(data, n * 1024, 1024) }, CFunIndex.SendData1024));
                //结束升级请求
                _tempList.Enqueue(GetDataFrame(proId, new Ask { AskId = 1 }, CFunIndex.UpgradeRequest));
            }
        }
        /// <summary>
        /// Sends the frames one at a time, each after the device acked the one before; false when
        /// one is not acked within 100 * ReissueCount ms or the upgrade is cancelled.
        /// </summary>
        private bool StartSendData()
        {
            foreach (var item in _tempList)
            {
                _ack.Reset();
                DevOperateRelevantMethod.Instance.DevConn.SendFrameAdd(_link.Conn._key, item);
                if (WaitHandle.WaitAny(new[] { _cts.Token.WaitHandle, _ack }, 100 * ReissueCount) != 1)
                    return false;
                sendDataLength += item.Size;
                BarValue = sendDataLength;
                BarRatio = (float)Math.Round((double)BarValue / BarMaxValue, 2);
            }
            return true;
        }

        private void DevDataWrite(string key, object obj)
        {
            if (_link != null && key == _link.Conn._key)
                _ack.Set();
        }
        private UpdateFrame GetDataFrame(uint proId, object dataModel, CFunIndex funIndex)
        {
            DataFrame dataFrame = DataAnalysis.BuildFrame(new BaseMode { ProductID = proId, DevAddr = Device.addr }, dataModel, funIndex);
            return new UpdateFrame { FunIndex = funIndex, Data = dataFrame.Data, Offset = dataFrame.Offset, Size = dataFrame.Size };
        }
        /// <summary>
        /// 切片字符
        /// </summary>
        /// <param name="src"></param>
        /// <param name="begin">开始</param>
        /// <param name="length">结束</param>
        /// <returns></returns>
        private byte[] SubArray(byte[] src, int begin, int length)
        {
            byte[] bs = new byte[length];
            Array.Copy(src, begin, bs, 0, length);
            return bs;
        }

        /// <summary>
        /// The upgrade goes over the device's link of the menu (opened here when it is not yet),
        /// and listens to the link's write-backs.
        /// </summary>
        private bool CreateNewConnection()
        {
            DevOperateRelevantMethod link = DevOperateRelevantMethod.Instance;
            _link = link.ClientConnectCollection.GetValueOrDefault(IP ?? string.Empty) ?? link.GetConnection(IP).Result;
            link.ReceiveBLL.DevWriteBack_Event -= DevDataWrite;
            link.ReceiveBLL.DevWriteBack_Event += DevDataWrite;
            return _link != null;
        }
        public void GetHostIP(ref AppHelper.NetworkInfo info)
        {
            info.HostName = System.Net.Dns.GetHostName();
            System.Net.IPHostEntry ips = System.Net.Dns.GetHostEntry(info.HostName);
            foreach (var item in ips.AddressList)
            {
                info.IPAddress = item;
                return;
            }
        }

        /// <summary>
        /// Text of a language resource key.
        /// </summary>
        private static class Language
        {
            public static string Get(string key) => LanguageResources.Lookup?.Invoke(key) ?? key;
        }
        #endregion
    }
}
