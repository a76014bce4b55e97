using DevOperate;
using DevOperate.MessageBox;
using Calvonia.Commom;
using Calvonia.Commom.Communication.ModbusCmd;
using Calvonia.Controls.DialogHandle;
using Calvonia.Modules.Models;
using Calvonia.Modules.Views;
using Prism.Commands;
using Prism.Events;
using Prism.Services;
using Prism.Services.Dialogs;
using Serilog;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using AppHelper.SSDP;
using AppHelper;
using Microsoft.Win32;
using Calvonia.Commom.Mess;
using Calvonia.Commom.Communication.ToolsConn;
using Calvonia.Commom.Communication.PCToolCmd;
using Calvonia.Commom.Services;
using System.Runtime.CompilerServices;
using Calvonia.Commom.Extensions;
using Calvonia.Commom.Tags;
using Calvonia.Commom.Interface;
using Calvonia.Modules.Common;
using Calvonia.Commom.Communication.CheckCommon;
using Calvonia.Commom.Update;

namespace Calvonia.Modules.ViewModels
{
    public class FirmwareUpgradeViewModel : WinViewModelBase
    {
        #region Commands
        private DelegateCommand _openFileCommand;
        public DelegateCommand OpenFileCommand => _openFileCommand ?? (_openFileCommand = new DelegateCommand(this.LoadUpdateFile));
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

        string StartupPath;
        IdentifyEncoding identifyEncoding;
        #region Parameter
        private bool _del;
        uint proId;
        private byte[] _binData;

        private List<BinDataModel> _binList;

        private Enum_ConnectType _portType;

        private Queue<UpdateFrame> _tempList;

        int sendDataLength;
        #endregion

        #region dataPr
        bool _stop;
        int _num;
        bool _addData;
        #endregion

        #region 通道打开

        bool _online;
        private string _ip;
        public string _localIP;
        public uint _portNo;
        public string _portName;
        public int _brate;
        public bool _isRegisterbBroadcast;
        public bool _isWrite;
        private string DevIP;
        public int DevPort;
        private Enum_ConnectType connectType;

        #endregion

        private CancellationTokenSource _cts;
        private UpdateFrame tempdata;
        private int ReissueCount;
        private ConnManage _connManage;
        private string _newKey;

        #endregion



        /// <summary>
        /// 打开窗体时需要传入的参数
        /// </summary>
        /// <param name="parameters"></param>
        public override void OnDialogOpened(IDialogParameters parameters)
        {
            if (parameters.ContainsKey("Model"))
            {
                // 获取 model 对象
                DevModel model = parameters.GetValue<DevModel>("Model");
                if (model.Device != null)
                {
                    IP = model.Device.Ip;
                    FilePath = model.Device.LowerPath;
                }

                _portName = model._portName;
                Devbaudrate = model._portbrate;
                FilePath = model._fileName;
                _brate = model._brate;
                DevMess = model.DevMess;
                _ip = model._ip;
                _localIP = model._localIP;
                _portNo = model._portNo;
                _isRegisterbBroadcast = model._isRegisterbBroadcast;
                _isWrite = model._isWrite;
                connectType = DevMess.ConnectType;
                LoadUpdateFile();
            }
        }
        #region 按钮点击事件
        bool _isUpdata;
        public override async void OKClick(IDialogParameters dp)
        {
            if (_isUpdata)
            {
                Messagebox.Show(Language.Get("Calvonia.Modules_Msg_Updata"));
                return;
            }
            _isUpdata = true;
            _cts = new CancellationTokenSource();
            try
            {
                if (DevMess.DevType == Enum_DevType.WEB)
                    await UpDate_Web();
                else
                    await Updata();
            }
            catch (TaskCanceledException)
            {
                _isUpdata = false;
                MessageAdd(Language.Get("Calvonia.Modules:WinUpgradeProduct_9"));
            }
            catch (Exception ex)
            {
                _isUpdata = false;
                Log.Logger.Error($"OKClick:{ex.Message}");
            }
        }
        private void LoadUpdateFile()
        {
            OpenFile();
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
            UpdateFrame.Stop = true;
#if DEBUG
            Reissue_Event -= _dataProcessing_Reissue_Event;
#endif
            if (_isWrite)
                _eventAggregator.GetEvent<DataReceiveEvent>().Unsubscribe(DataReceiveListen);
            base.OnDialogClosed();
        }
        public override event Action<IDialogResult> RequestClose;

        #region 点击命令
        public override void CancelClick(string Key)
        {
        }
        private void OpenFile()
        {
            if (DevMess.DevType == Enum_DevType.WEB)
            {
                InitiTable(FilePath);
                Message = Language.Get("Calvonia.Modules_Msg_Ready");
            }
            else
            {
                InitiTable(FilePath);
                if (this.dt != null)
                {
                    ReadBinMess();
                    Message = Language.Get("Calvonia.Modules_Msg_Ready");
                }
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
                identifyEncoding = new IdentifyEncoding();
                identifyEncoding.GetEncoding(path); //检测文件编码格式
                StreamReader reader = new StreamReader(path, identifyEncoding.FileEncoding);
                StartupPath = System.IO.Path.GetDirectoryName(path);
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


        private async Task Updata()
        {
            List<string> fileName;
            try
            {
                string itemFilePath = System.IO.Path.GetDirectoryName(FilePath);
                fileName = GetDevDataFilePath(proId.ToString());
                if (fileName.Count != 0)
                {
                    int i = 0;

                WEB:
                    for (; i < 3; i++)
                    {
                        foreach (var item in fileName)
                        {
                            CloseNewCloseThread();
                            Stopwatch st = new Stopwatch();
                            string binPath = item;
                            st.Start();
                            UpdateFrame[] frames = GetMessage(DevMess.DevName, proId.ToString(), binPath);
                            if (frames == null)
                            {
                                Message = $"{Language.Get("Calvonia.Modules:WinUpgradeProduct_7")}------{item}——{Language.Get("Calvonia.Modules:WinUpgradeProduct_8")}";
                                this._eventAggregator.GetEvent<AllConnectEvents>().Publish(new AllConnectModel
                                {
                                    IsOpen = true
                                });
                                return;
                            }
                            //数据帧
                            List<UpdateFrame> frameLists = frames.Skip(1).ToList();
                            //设备帧
                            DevMess devMess = DevMess;
                            if (DevMess.ConnectType == Enum_ConnectType.Uart)
                            {
                            }
                            else
                            {
                                var remoteIp = Network.LocalEndPoint.Address.ToString();
                                bool canReach = CanReachTargetViaUDP(remoteIp, this.Device.Ip, Device.Port);
                                if (!canReach)
                                {
                                    await ShowMessageAsync($"{Device.Ip}{Language.Get("Calvonia.Modules:RS232Setting_NetworkFailure")}");
                                    CloseNewConnection();
                                    goto OUT;
                                }
                                if (!CreateNewConnection())
                                {
                                    await ShowMessageAsync(Language.Get("Calvonia.Modules:RS232Setting_Disconnected"));
                                    CloseNewConnection();
                                    goto OUT;
                                }
                            }
                            StartSendData(devMess);

                            if (_cts.IsCancellationRequested)
                            {
                                System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
                                {
                                    Message = Language.Get("Calvonia.Modules:WinUpgradeProduct_9");
                                    MessageAdd(Language.Get("Calvonia.Modules:WinUpgradeProduct_9"));
                                    BarRatio = -1;
                                }));
                                this._eventAggregator.GetEvent<AllConnectEvents>().Publish(new AllConnectModel
                                {
                                    IsOpen = true
                                });
                                goto OUT;
                            }


                            ReissueCount = 100;
                            sendDataLength = 0;
                            FilterTarget.SendProgress = 0;
                            BarMaxValue = frames.Length * 100;
#if DEBUG
                            if (frameLists[0].NewFrame != null)
                                FirstFrameTips();
#endif

                            DataFrame dataFrame_nt = SendNtfis(Enum_Dev_FW_Status.Tsfr_Frame_Sta);
                            dataFrame_nt = GetDataFrame(proId, devMess, dataFrame_nt, CFunIndex.SendNtfis).NewFrame;
                            try
                            {
                                await Task.Run(() =>
                                {

                                    new Task(() =>
                                    {
                                        AutoRunFun.StartWork(() =>
                                        {
                                            while (BarValue <= BarMaxValue && true)
                                            {
                                                double ratio = BarMaxValue == 0 ? 100 : Math.Round((BarValue / BarMaxValue) / 100.0, 3);
                                                BarRatio = (float)Math.Round(ratio, 2);
                                                if (_cts.IsCancellationRequested) { UpdateFrame.Stop = true; }
                                                if (_cts.IsCancellationRequested || BarValue == BarMaxValue)
                                                    break;
                                                Thread.Sleep(100);
                                            }
                                        }, null, 100, true, null);
                                    }).Start();
                                    WriteCmd(dataFrame_nt, item);
                                    var frame = new UpdateFrame();
                                    byte[] data = new byte[6] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };
                                    DataFrame data1 = DevDataSend.ACK(proId, DevMess, data);
                                    UpdateFrame start = new UpdateFrame(20);
                                    FilterTarget.CMD = data1.Data;
                                    start.NewFrame = data1;
                                    foreach (var data_item in frameLists)
                                    {
                                        CancellationTokenSource cancellationTokenSource = new CancellationTokenSource(Convert.ToInt32(100 * ReissueCount));
                                        this.tempdata = data_item;
                                        if (_port.ProductID == "PE490G4")
                                        {
                                            if (data_item.NewFrame.Data[2] == (byte)CFunIndex.SendRegister)
                                            {
                                                var it = data_item;
                                                it.IsTraget = false;
                                                data_item.NewFrame = GetDataFrame(proId, devMess, it.NewFrame, CFunIndex.SendRegister).NewFrame;
                                            }

                                        }
                                        WriteCmd(data_item.NewFrame, item);
                                        var (Result, Data) = frame.WaitOneResult(cancellationTokenSource.Token);
                                        AdDataFrame(_port.Port, binPath, data_item.NewFrame);

                                        data_item.NewFrame.SetTimeEnd();
                                        cancellationTokenSource.Dispose();
                                        UpdateFrame.Stop = Result != WaitOnResult.Success;
                                        if (UpdateFrame.Stop)
                                        {

                                            data_item.NewFrame.Result = false;
                                            switch (Result)
                                            {
                                                case WaitOnResult.Success: break;
                                                case WaitOnResult.TimedOut: data_item.NewFrame.Remark = Language.Get("Calvonia.Modules:Reissue_Timeout"); break;
                                                case WaitOnResult.Cancelled: break;
                                                case WaitOnResult.Error: break;
                                                case WaitOnResult.ThreadExit: break;
                                            }
                                            break;
                                        }
                                        data_item.NewFrame.Result = true;
                                        sendDataLength += data_item.PackageSize == 0 ? data_item.NewFrame.Len * 100 : data_item.PackageSize * 100;
                                        FilterTarget.SendProgress = sendDataLength / BarMaxValue;
                                        if (UpdateFrame.MessageData != null && UpdateFrame.MessageData.CMD == 0x82)
                                        {
                                            if (UpdateFrame.MessageData.Data[0] == 0x69 || UpdateFrame.MessageData.Data[0] == 0x01)
                                            {
                                                data_item.NewFrame.Result = false;
                                                UpdateFrame.MessageData = null;
                                                break;
                                            }
                                        }
                                        UpdateFrame.MessageData = null;
                                    }

                                    frame.Close();

                                    //绘画命令
                                    if (UpdateFrame.Dispose.IsCancellationRequested)
                                    {
                                        return;
                                    }
                                    UpdateFrame.Dispose?.Dispose();
                                    UpdateFrame.Dispose = null;


                                });
                                CloseNewCloseThread();
                                BarMaxValue = BarValue == BarMaxValue ? BarValue : BarMaxValue;
                                BarRatio = (float)Math.Round(BarRatio.Value, 2);
                                (byte[] ConfirmContent, byte[] ErrorContent) = GetFrameList(UpdateConfirmationType.Check, out bool ResultUpdateCheck);
                                if (!ResultUpdateCheck)
                                {
                                    int index = Message.LastIndexOf(@"\") + 1;
                                    MessageAdd($"更新{Message.Substring(index)}文件,{ErrorContent.ToString(1)},{ConfirmContent.ToString(1)}");
                                    await Task.Delay(1000);
                                    MessageAdd($"{Language.Get("Calvonia.Modules:WinUpgradeProduct_10")}-------{item}——{Language.Get("Calvonia.Modules:WinUpgradeProduct_11")}");
                                    string ename = Messagebox.Wait(Language.Get("Calvonia.Modules_Msg_FailTitle"), Language.Get("Calvonia.Modules_Msg_ReUpdata"), null, Language.Get("Calvonia.Modules:WinUpgradeProduct_12"));
                                    if (ename == "OK")
                                    {
                                        goto WEB;
                                    }
                                    else
                                        goto OUT;
                                }
                                else
                                {
                                    MessageAdd($"{Language.Get("Calvonia.Modules:WinUpgradeProduct_10")}----{item}——{Language.Get("Calvonia.Modules:WinUpgradeProduct_13")}");
                                    BarRatio = 1;
                                    string saveDevInfo;
                                    if (DevMess.DeviceModel == "U63" || DevMess.DeviceModel == "U63A" || DevMess.DeviceModel == "U62")
                                    {
                                        if (IP == _ip && _numOutdata == 0)
                                        {
                                            this._eventAggregator.GetEvent<WindowMessage>().Publish(new WindowMess { IsOpen = true, IsNull = Language.Get("Calvonia.Modules_Msg_SetIP"), Device = DevMess });
                                        }
                                        saveDevInfo = $"IP:{IP}\r\n";
                                    }
                                    else
                                    {
                                        saveDevInfo = $"{Language.Get("Calvonia.Modules_Msg_A")}:{serialStr.Com}\r\n{Language.Get("Calvonia.Modules_Msg_B")}:{serialStr.BaudRate}";
                                    }
                                    // 发送成功后数据保存
                                    await DevMess.AsyncUpdate_DevInfo(proId.ToString(), saveDevInfo, IP);
                                    _eventAggregator.GetEvent<WindowMessage>().Publish(new WindowMess()
                                    {
                                        IsOpen = true,
                                        IsMenu = true,
                                        IsNull = $"{Language.Get("Calvonia.Modules_UpData_Message6_Four")}{item}{Language.Get("Calvonia.Modules_Msg_End")}",
                                        Device = DevMess
                                    });
                                    this._eventAggregator.GetEvent<AllConnectEvents>().Publish(new AllConnectModel
                                    {
                                        IsOpen = false
                                    });
                                    _isUpdata = false;
                                    if (binPath.Contains("SystemApp.bin"))
                                        goto WEB;
                                    return;
                                }
                            }
                            catch (AggregateException)
                            {
                                BarRatio = -1;
                                Message = Language.Get("Calvonia.Modules:WinUpgradeProduct_6");
                                MessageAdd(Language.Get("Calvonia.Modules:WinUpgradeProduct_6"));
                                break;
                            }
                            catch (Exception ex)
                            {
                                Message = Language.Get("Calvonia.Modules:WinUpgradeProduct_17");
                                MessageAdd(Language.Get("Calvonia.Modules:WinUpgradeProduct_17"));
                                Log.Logger.Error($"Upda_Error:{ex.Message}");
                            }


                        OUT:
                            break;
                        }
                    }
                    if (i == 3)
                    {
                        BarRatio = -1;
                        MessageAdd($"{Language.Get("Calvonia.Modules:WinUpgradeProduct_6")}");
                        _isUpdata = false;
                        Messagebox.Show(Language.Get("Calvonia.Modules_Msg_R"));
                    }
                    this._eventAggregator.GetEvent<AllConnectEvents>().Publish(new AllConnectModel
                    {
                        IsOpen = true
                    });
                }
                else
                {
                    // 关闭端口
                    CloseNewCloseThread();
                    BarRatio = -1;
                    MessageAdd($"{Language.Get("Calvonia.Modules_Msg_W")}:({proId})");
                    this._eventAggregator.GetEvent<AllConnectEvents>().Publish(new AllConnectModel
                    {
                        IsOpen = true
                    });
                    _isUpdata = false;
                    Messagebox.Show($"{Language.Get("Calvonia.Modules_Msg_W1")}:{proId}");
                }

            }
            catch (Exception)
            {
                MessageAdd(Language.Get("Calvonia.Modules:WinUpgradeProduct_6"));
                BarRatio = -1;
                _isUpdata = false;
                Messagebox.Show(MessageBoxTitle.Info, Language.Get("Calvonia.Modules:Message_ObtainData_default"));
            }
        }
        /// <summary>
        /// 通过web升级通道
        /// </summary>
        private async Task UpDate_Web()
        {
            try
            {
                #region 整合数据
                List<string> list = new List<string>();
                uint proId = 0;
                string itemFilePath = System.IO.Path.GetDirectoryName(FilePath);
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    string strId = dt.Rows[i]["ProductId"].ToString();
                    string FW_Ver = dt.Rows[i]["FW_Ver"].ToString();
                    list.AddRange(GetDevDataFilePath(dt.Rows[i]["ProductName"].ToString(), strId, FW_Ver, StartupPath));
                    if (list.Count == 0) continue;
                    proId = Convert.ToUInt32(Convert.ToUInt32(strId).ToString("X8"), 16);
                    break;
                }
                #endregion
                if (list.Count != 0)
                {
                    int i = 0;
                    bool value;
                    bool result;
                    string key;
                    if (Device.Channels != null)
                    {
                        value = true;
                        BarMaxValue = 0;
                        key = Device.Channels[0].ConnectionKey;
                        string path = list[list.Count-1];
                        _eventAggregator.GetEvent<FirUpdateDataEvent>().Publish(new FirData { key = key, path = path, portType = _portType, isTrue = false });
                        foreach (var item in list)
                        {
                            byte[] buffer_Bin = File.ReadAllBytes(item);
                            string temp = item.ToLower();
                            sbyte cmdIndex;
                            if (temp.Contains("bootfw"))          //U130 平台 boot文件
                                cmdIndex = (sbyte)CFunIndex.SendUBootBuffer;
                            else if (temp.Contains("bootupdate"))         //U130 平台 boot文件
                                cmdIndex = (sbyte)CFunIndex.SendUBootBuffer;
                            else if (temp.Contains("appfw"))         //U130 平台 boot文件
                                cmdIndex = (sbyte)CFunIndex.SendUAPPBuffer;
                            else if (temp.Contains("appupdate"))         //U130 平台 boot文件
                                cmdIndex = (sbyte)CFunIndex.SendUAPPBuffer;
                            else cmdIndex = (sbyte)CFunIndex.SendFirwareLiceseBuffer;

                            DataFrame start_dataFrame = new DataFrame(proId, new byte[] { 0x01, 0x00, 0x04, 0x4d, 0x57,0x5f}, cmdIndex);
                            BarMaxValue += (buffer_Bin.Length / 1000) * 100;


                        WEB:
                            for (; i < 3; i++)
                            {
                                // 初始化数据分包传输
                                // 0 查询   mw_Write课程未知数据项有所不知
                                // 1 初始化UBOOT传输             17M
                                // 2 初始化APP传输               10M



                                //（整个流程：查询 -》 应答 -》 启动数据传输  -》   发送 -》 等待结果 -》 文件传输成功 -》 查询 -》。。。）
                                sendDataLength = 0;
                                BarValue = 0;
                                AddSendDataResultEvent(this.SendWebAck);
                                AddDataEvent((keys, data) =>
                                      UpdateFrame.ReadResult(data));
                                result = false;
                                DataFrame start = SendCmd_Web(start_dataFrame, key);
                                if (UpdateFrame.Stop = start == null)
                                {
                                    Messagebox.Show(Language.Get("Calvonia.Modules:WinUpgradeProduct_8"));
                                    goto OUT;
                                }



                                Task task = Task.Run(() =>
                                {

                                    new Task(() =>
                                    {
                                        AutoRunFun.StartWork(() =>
                                        {

                                            while (BarValue <= BarMaxValue)
                                            {
                                                double ratio = BarMaxValue == 0 ? 100 : Math.Round((BarValue / BarMaxValue) / 100.0, 3);
                                                BarRatio = (float)Math.Round(ratio, 2);
                                                if (_cts.IsCancellationRequested || BarValue == BarMaxValue)
                                                    break;
                                                Thread.Sleep(100);
                                            }
                                        }, null, 100, true, null);
                                    }).Start();
                                });
                                await task.ConfigureAwait(false);
                                if (_cts.IsCancellationRequested)
                                {
                                    _portArray = _portArray.FindAll(c => !c.IsWebPort);
                                    _tempDic.Clear();
                                    UpdateFrame.handle.Close();
                                    _eventAggregator.GetEvent<AllConnectEvents>().Publish(new AllConnectModel
                                    {
                                        IsOpen = true
                                    });
                                    goto OUT;
                                }
                                if (!await UpdateFrame.WaitOne())
                                {
                                    result = true;
                                    AddDataEvent((keys, data) =>
                                      _eventAggregator.GetEvent<FirUpdateHttpEvent>().Publish(new HttpResult { cmdIndex = cmdIndex, result = data }));
                                    DataFrame start2 = SendCmd_Web(start_dataFrame, key);
                                    if (UpdateFrame.Stop = start2 == null)
                                    {
                                        Messagebox.Show(Language.Get("Calvonia.Modules:WinUpgradeProduct_8"));
                                        goto OUT;
                                    }
                                    if (start_dataFrame.CMD == 0x83 || start_dataFrame.CMD == 0x90)
                                    {
                                        while (BarRatio <= 1)
                                        {
                                            if (_cts.IsCancellationRequested || BarRatio == 1)
                                                break;
                                            await Task.Delay(1000);
                                        }
                                    }
                                    else
                                    {
                                        while (!result)
                                        {
                                            result = await _eventAggregator.GetEvent<FirUpdateHttpEvent>().SResult(start2.CMD);
                                            if (_cts.IsCancellationRequested) break;
                                            await Task.Delay(10);
                                        }
                                    }
                                   
                                    if (_cts.IsCancellationRequested)
                                    {
                                        _portArray = _portArray.FindAll(c => !c.IsWebPort);
                                        _tempDic.Clear();
                                        UpdateFrame.handle.Close();
                                        _eventAggregator.GetEvent<AllConnectEvents>().Publish(new AllConnectModel
                                        {
                                            IsOpen = true
                                        });
                                        goto OUT;
                                    }
                                    if (!await UpdateFrame.WaitOne())
                                    {
                                        UpdateFrame.Stop = true;
                                        BarRatio = -1;
                                        _eventAggregator.GetEvent<AllConnectEvents>().Publish(new AllConnectModel
                                        {
                                            IsOpen = true
                                        });
                                        Messagebox.Show(Language.Get("Calvonia.Modules:WinUpgradeProduct_15"), $"{item}{Language.Get("Calvonia.Modules:WinUpgradeProduct_16")}");
                                        goto OUT;
                                    }
                                }


#region 绘画命令
                                if (UpdateFrame.Dispose.IsCancellationRequested)
                                {
                                    return;
                                }
                                UpdateFrame.Dispose?.Dispose();
                                UpdateFrame.Dispose = null;
#endregion
                                BarMaxValue = BarValue == BarMaxValue ? BarValue : BarMaxValue;
                                BarRatio = (float)Math.Round(BarRatio.Value, 2);
                                var ConfirmContent = UpdateFrame.ConfirmContent;
                                var ErrorContent = UpdateFrame.ErrorContent;
                                string path1 = item.Remove(0, itemFilePath.Length + 1);
                                MessageAdd($"{Language.Get("Calvonia.Modules:WinUpgradeProduct_18")}{path1}{Language.Get("Calvonia.Modules:WinUpgradeProduct_19")}");
                                await Task.Delay(1000);
                                if (ErrorContent.Length != 0)
                                {
                                    MessageAdd($"{Language.Get("Calvonia.Modules:WinUpgradeProduct_10")}{path1}{Language.Get("Calvonia.Modules:WinUpgradeProduct_11")}");
                                    string ename = Messagebox.Wait(Language.Get("Calvonia.Modules_Msg_FailTitle"), Language.Get("Calvonia.Modules_Msg_ReUpdata"), null, Language.Get("Calvonia.Modules:WinUpgradeProduct_12"));
                                    if (ename == "OK")
                                        goto WEB;
                                    else
                                        goto OUT;
                                }
                                else
                                {
                                    await DevMess.AsyncUpdate_DevInfo_Web(proId.ToString(), "");
                                    string content = $"{Language.Get("Calvonia.Modules:WinUpgradeProduct_10")}{path1}{Language.Get("Calvonia.Modules:WinUpgradeProduct_13")}";
                                    _isUpdata = false;
                                    MessageAdd($"{Language.Get("Calvonia.Modules:WinUpgradeProduct_10")}{path1}{Language.Get("Calvonia.Modules:WinUpgradeProduct_13")}");
                                    BarRatio = 1;
                                    _eventAggregator.GetEvent<WindowMessage>().Publish(new WindowMess()
                                    {
                                        IsOpen = true,
                                        IsMenu = true,
                                        IsNull = content,
                                        Device = DevMess
                                    });
                                    if (IP == "192.168.1.10")
                                    {
                                        RequestClose?.Invoke(new DialogResult(ButtonResult.OK));
                                        _eventAggregator.GetEvent<IpAddressChangeEvent>().Publish($"{Language.Get("Calvonia.Modules_Msg_W2")}:192.168.1.10,{Language.Get("Calvonia.Modules_Msg_W3")}:08-02-11-14-42-9E{Language.Get("Calvonia.Modules_Msg_W4")}:255.255.0.0,Calvonia.Modules:FirmwareUpgrade_Success");
                                        goto OUT;
                                    }
#region U130 U12j_third Boot仅通过这种方式保存数据
                                    if (DevMess.DevUPType == Enum_UpdateType.OLD)
                                    {
                                        if (!item.Contains("(boot)"))
                                        {
                                            _portArray = _portArray.FindAll(c => !c.IsWebPort);
                                            DevMess.Updata_DevInfo_Web(proId.ToString(), "");
                                            _eventAggregator.GetEvent<CloseEvents>().Publish(() =>
                                            {
                                                VerifyCfg.CloseConnction(Device);
                                                MessageAdd($"{DevMess.DevName}{Language.Get("Calvonia.Modules_Msg_W5")}");
                                                FilePath = null;
                                                _del = false;
                                                _online = false;
                                                Message = null;
                                                DeviceInfo = null;
                                                BarRatio = null;
                                                DevMess = null;
                                                MessageAdd($"{Language.Get("Calvonia.Modules_Msg_W6")}:{ IP}--{ Language.Get("Calvonia.Modules_Msg_W7")}");
                                            });
                                            goto OUT;
                                        }
                                    }
#endregion
                                    this._eventAggregator.GetEvent<AllConnectEvents>().Publish(new AllConnectModel
                                    {
                                        IsOpen = true
                                    });
                                    break;


                                }
                            }
                        }
                        if (i == 3)
                        {
                            Messagebox.Show(Language.Get("Calvonia.Modules_Msg_R"));
                            UpdateFrame.Stop = true;
                            BarRatio = -1;
                            _eventAggregator.GetEvent<AllConnectEvents>().Publish(new AllConnectModel
                            {
                                IsOpen = true
                            });
                        }
                    }
                    else
                        MessageAdd($"{Language.Get("Calvonia.Modules_Msg_A1")}:{list.Count}{Language.Get("Calvonia.Modules_Msg_W7")},{Language.Get("Calvonia.Modules_Msg_W8")}");
                }
                else
                {
                    // 关闭端口
                    CloseNewCloseThread();
                    BarRatio = -1;
                    MessageAdd($"{Language.Get("Calvonia.Modules_Msg_W")}:({proId})");
                    this._eventAggregator.GetEvent<AllConnectEvents>().Publish(new AllConnectModel
                    {
                        IsOpen = true
                    });
                    _isUpdata = false;
                    Messagebox.Show($"{Language.Get("Calvonia.Modules_Msg_W1")}:{proId}");
                }
            OUT:
                _isUpdata = false;
            }
            catch (Exception ex)
            {
                _eventAggregator.GetEvent<AllConnectEvents>().Publish(new AllConnectModel
                {
                    IsOpen = true
                });
                BarRatio = -1;
                MessageAdd(Language.Get("Calvonia.Modules:WinUpgradeProduct_17"));
                Log.Logger.Error($"Upda_Web:{ex.Message}");
            }

        }


        #region Helper
        /// <summary>
        /// 添加消息
        /// </summary>
        private void MessageAdd(string key, string info)
        {
            if (_port != null)
                Message = key + "************" + info;
        }
        private void MessageAdd(string info)
        {
            if (_port != null)
                Message = info;
        }
        private void ReadBinMess()
        {
            List<BinDataModel> binList;
            proId = Convert.ToUInt32(Convert.ToUInt32(dt.Rows[0]["ProductId"].ToString()).ToString("X8"), 16);

            byte[] UpDateData = Convert.FromBase64String((dt.Rows[0]["BootFW_path"].ToString()));
            binList = new List<BinDataModel>(new BinDataModel[] { new BinDataModel(0x00, UpDateData, boot_wait) });

            byte[] AppData_rump = Convert.FromBase64String((dt.Rows[0]["BootUpdate_path"].ToString()));
            binList.AddRange(new[] { new BinDataModel(0x01, AppData_rump, boot_Update) });

            byte[] AppData = Convert.FromBase64String((dt.Rows[0]["AppFW_path"].ToString()));
            binList.AddRange(new[] { new BinDataModel(0x00, AppData, app_wait) });

            byte[] AppData_num = Convert.FromBase64String((dt.Rows[0]["AppUpdate_path"].ToString()));
            binList.AddRange(new[] { new BinDataModel(0x01, AppData_num, app_update) });
            _binList = binList.OrderBy(p => p.Index).ToList();
        }


        private void CloseConnect(Enum_ConnectType tppe)
        {
            if (_portArray.Any())
            {
                foreach (var item in _portArray)
                {
                    switch (item.PortType)
                    {
                        case Enum_ConnectType.Uart:
                            item.Serial?.Close();
                            break;
                        default:
                            item.UdpClient?.Stop();
                            break;
                    }
                }
                _portArray.Clear();
            }
        }
        private void CheckDevID(object obj)
        {

            _tempList = new Queue<UpdateFrame>();
            DevMess _devMess = (DevMess)obj;
            UpdateFrame data = new UpdateFrame(1240);
            DataFrame dataFrame = DevDataSend.Upgrade_Device_Cmd(_devMess, 0x81);
            UpdateFrame.Stop = false;
            foreach (var item in _binList)
            {
                List<UpdateFrame> list = new List<UpdateFrame> { data };
                UpdateFrame frameData = GetDataFrame(_devMess.DevID, _devMess, dataFrame, CFunIndex.UpdataDev);
                frameData.NewFrame = new DataFrame(_devMess.DevID, dataFrame.Data, 0x89, 0, CFunIndex.SendUpdataMode)
                {
                    DevMessage = _devMess,
                    Target = $"{_devMess._ip}--{_devMess._portNo}"
                };
                WriteCmd(frameData.NewFrame);
                list.Add(frameData);
                ManualResetEvent manual = new ManualResetEvent(false);
                while (!manual.WaitOne(1))
                {
                    if (list[0].NewFrame != null)
                    {
                        list[1].Reissue(() =>
                        {
                            list[0].NewFrame = null;
                            manual.Set();
                        });
                        break;
                    }
                    if (data.WaitOne(500, out object message))
                    {

                        list[1].Reissue(null);
                        manual.Set();
                        break;
                    }

                }
                _tempList.Enqueue(UpdateFrameDataRebuiding(list[1], proId, _devMess, item.Data, (CFunIndex)item.CmdIndex));
            }
        }
        private void StartSendData(DevMess devMess)
        {
            ManualResetEvent manual = new ManualResetEvent(false);
            foreach (var item in _tempList)
            {
                CancellationTokenSource cancellationTokenSource = new CancellationTokenSource(Convert.ToInt32(1));
                _updateFrame.Reissue(item.NewFrame, () => manual.Set());
                WriteCmd(item.NewFrame);
                WaitHandle.WaitAny(new[] { manual, cancellationTokenSource.Token.WaitHandle });
                manual.Reset();
                _addData = false;
                if (devMess.ProductID == "PE490G4")
                {
                    if (item.NewFrame.Data[2] == (byte)CFunIndex.SendRegister)
                    {
                        item.NewFrame.IsTraget = false;
                        item.NewFrame = GetDataFrame(proId, devMess, item.NewFrame, CFunIndex.SendRegister).NewFrame;
                    }

                }
                WriteCmd(item.NewFrame);
                FilterTarget.SendProgress = sendDataLength / BarMaxValue;
            }
        }
        public static byte[] StrToHexByte(string hexString)
        {
            hexString = hexString.Replace(" ", "");
            if ((hexString.Length % 2) != 0)
                hexString += " ";
            byte[] returnBytes = new byte[hexString.Length / 2];
            for (int i = 0; i < returnBytes.Length; i++)
                returnBytes[i] = Convert.ToByte(hexString.Substring(i * 2, 2).Replace(" ", ""), 16);
            return returnBytes;
        }

        private void DevDataWrite(object obj)
        {

            lock (operate)
            {
                byte[] dat = obj as byte[];
                byte Cmd = dat[6];
                byte N_Index = dat[5];
                if (tempdata != null && tempdata.NewFrame.CMD == Cmd || (tempdata != null && tempdata.NewFrame.CMD == 0x85 && tempdata.NewFrame.Data[0] == N_Index))
                {
                    _cts.Cancel();
                    return;
                }
                if (_port.ProductID == "PE490G4")
                    UpdateFrame.ReadResult(operate, Gx3LoadParse.Load(operate, System.Text.Encoding.ASCII, "cmd"));
                else UpdateFrame.ReadResult(operate, CovertValueReceive.Load(operate));
            }
        }
        private void _dataProcessing_Reissue_Event()
        {
            NewConnAddFrame(_tempDataFrame);
        }
        private UpdateFrame GetDataFrame(uint proId, DevMess devMess, object dataModel, CFunIndex funIndex)
        {
            DataFrame dataFrame = dataModel as DataFrame;
            DateTime sendTime = DateTime.Now;
            return new UpdateFrame
            {
                Listener = f =>
                dataFrame,
                TmpReceiveDataList = new List<DataFrame>(),
                NewFrame = new DataFrame(proId, dataFrame.Data, (byte)(dataFrame.CMD + 2), 0, funIndex)
                {
                    DevMessage = devMess != null && !String.IsNullOrWhiteSpace(devMess.ProductID) ? devMess : null,
                    ClientType = ClientType.Net,
                    Target = $"{devMess._ip}--{devMess._portNo}",
                    SendTime = sendTime,
                    SendLocalTime = LocalTime(sendTime),
                }
            };
        }
        private void AdDataFrame(Enum_ConnectType tppe, string key, DataFrame frameData)
        {
            try
            {
                if (channelDevDatas.ContainsKey(key) || channelDevDatas.TryAdd(key, new ConcurrentDictionary<byte, DataFrame>()))
                {
                    var index = frameData.Data[(int)DataFrame.DataPosition.DATA_POS6];
                    channelDevDatas[key][index] = frameData;
                    if (channelDevDatas[key].Keys.Count > 100)
                    {
                        channelDevDatas[key].Clear();
                    }
                }
            }
            catch (Exception ex)
            {
                Consolelog(tppe, $"HandleSingleReceiveDataAsync:{ex.Message}");
            }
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

        private bool CreateNewConnection()
        {
            return true;
        }
        public void GetHostIP(ref NetworkInfo info)
        {
            info.HostName = Dns.GetHostName();
            IPHostEntry ips = Dns.GetHostEntry(info.HostName);
            foreach (var item in ips.AddressList)
            {
                info.IPAddress = item;
                return;
            }
        }
        public static bool CanReachTargetViaUDP(string localIP, string targetIP, int targetPort)
        {
            return true;
        }
        private void CloseNewCloseThread()
        {
        }

        private void CloseNewConnection()
        {
        }

        private void NewConnAddFrame(DataFrame data)
        {
            key_value.keyValues = Device.ConnectionKey;
            if (!channelDevDatas.ContainsKey(key_value.keyValues)) return;
            AdDataFrame(_portType, key_value.keyValues, data.Data[1] == Device.DevID ? data : data.GatewayFrame);
        }

        private void StartNewConnThreard()
        {
        }

        private void SendException(string key, bool result)
        {
            this._eventAggregator.GetEvent<DataSendResultEvents>().Publish(key, result);
        }

        private void AddDataEvent(Action<string, byte[]> action)
        {
            deviceDataUpdate = action;
            this._eventAggregator.GetEvent<DataUpdataEvents>().Subscribe(deviceDataUpdate, ThreadOption.UIThread, true, model =>
            {
                return model.Item1 == this.Device.ConnectionKey;
            });
        }

        private void AddSendDataResultEvent(Action<string, bool> action)
        {
        }
        #endregion
    }
}
