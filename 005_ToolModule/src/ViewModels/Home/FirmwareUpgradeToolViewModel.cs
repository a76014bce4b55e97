/*
 * Loads a firmware package from a .bin file whose path is saved in an XML settings file beside the
 * executable, then streams it to one or more connected devices one frame at a time. The
 * constructor restores the saved path and parses the file into either one image or a list of
 * images described by a JSON header. Updata picks the target devices, builds an UpdateModel for
 * each in UpdateParamList and queues every protocol frame up front. Only the first frame is sent
 * at once; each write-back event from Global.ReceiveBLL sends the next one and advances the
 * progress bar, and an empty queue means success. Cancelling clears _isWrite, which takes effect
 * at the next write-back.
 */
using AppHelper;
using DevOperate;
using PeltaNix.Model;
using TeltaRex;
using TeltaRex.Events;
using TeltaRex.Helper;
using TeltaRex.Model;
using Newtonsoft.Json;
using Prism.Commands;
using Prism.Events;
using Prism.Mvvm;
using Prism.Regions;
using Prism.Services.Dialogs;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Xml;
using ToolModule.Common;
using ToolModule.Models;

namespace ToolModule.ViewModels.Home
{
    public class FirmwareUpgradeToolViewModel : BindableBase
    {
        private IDialogService _dialogService;
        private IEventAggregator _eventAggregator;

        /// <summary>
        /// UpdataDataResult is registered before the settings file is touched. If Update.XML is
        /// missing, a default one-row table is written; otherwise its first table is loaded.
        /// ReadBinMess then reloads the package whose path is in row 0, so a package chosen earlier
        /// is ready without a dialog. Any exception here is logged and not rethrown.
        /// </summary>
        public FirmwareUpgradeToolViewModel(IDialogService dialogService, IEventAggregator eventAggregator)
        {
            try
            {
                _dialogService = dialogService;
                _eventAggregator = eventAggregator;
                StartupPath = AppDomain.CurrentDomain.BaseDirectory + "\\Update.XML";
                Global.DevConn.AddSendDataResultEvent(UpdataDataResult);
                if (!File.Exists(StartupPath))
                {
                    InitiTable(StartupPath);
                }
                else
                {
                    DataSet set = new DataSet();
                    set.ReadXml(StartupPath);
                    dt = set.Tables[0];
                }
                ReadBinMess();
            }
            catch (Exception ex)
            {
                LogHelper.Info.AddLogStr(ex, LogLevel.Error);
            }
        }
        /// <summary>
        /// Each getter returns the backing field when it is set, and otherwise a new command
        /// wrapping the handler.
        /// </summary>
        public DelegateCommand OpenFileCommand
        {
            get { return _openFileCommand ?? new DelegateCommand(OpenFile); }
        }
        public DelegateCommand _CancelUpdataCommand
        {
            get { return _cancelUpdataCommand ?? new DelegateCommand(CancelUpdata_Click); }
        }
        public DelegateCommand UpdateCommand
        {
            get { return _updateCommand ?? new DelegateCommand(UpDateAction); }
        }

        /// <summary>
        /// Exceptions from the synchronous part of Updata are shown in a message box. Work started
        /// there through Task.Run is outside this catch.
        /// </summary>
        private void UpDateAction()
        {
            try
            {
                Updata();
            }
            catch(Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Only clears the flag; queued frames stay until the next write-back reaches
        /// DevDataWrites, which then unsubscribes and clears every device's queue. A device whose
        /// queue is already empty still completes as a success at its next write-back.
        /// </summary>
        private void CancelUpdata_Click()
        {
            _isWrite = false;
        }

        DelegateCommand _openFileCommand;
        DelegateCommand _cancelUpdataCommand;
        DelegateCommand _updateCommand;
        /// <summary>
        /// Shows the path of the chosen package; the placeholder stays until a file is picked or
        /// ReadBinMess loads one.
        /// </summary>
        private string _filePath = "Please select a file...";
        public string FilePath
        {
            get { return _filePath; }
            set { SetProperty(ref _filePath, value); }
        }

        private string _message;
        public string Message
        {
            get { return _message; }
            set { SetProperty(ref _message, value); }
        }

        private string _deviceInfo;
        /// <summary>
        /// Holds the package's text header with its trailing T/F flag characters removed, set by
        /// ReadBinMess.
        /// </summary>
        public string DeviceInfo
        {
            get { return _deviceInfo; }
            set { SetProperty(ref _deviceInfo, value); }
        }

        private int _barMaxValue = 100;
        public int BarMaxValue
        {
            get { return _barMaxValue; }
            set
            {
                SetProperty(ref _barMaxValue, value);
            }
        }
        private int _barValue;
        public int BarValue
        {
            get { return _barValue; }
            set
            {
                SetProperty(ref _barValue, value);
                // Recomputes BarRatio as a percentage of BarMaxValue on every change; for example,
                // 64 of 256 gives 25.
                double ratio = (double)_barValue / (double)_barMaxValue;
                BarRatio = (float)(ratio * 100d);
            }
        }

        private float? _barRatio = null;
        public float? BarRatio
        {
            get { return _barRatio; }
            set { SetProperty(ref _barRatio, value); }
        }

        /// <summary>
        /// Chunk size used only for Bluetooth devices, since other connections use 1024. Any value
        /// other than 256 is sent with the SendData1024 function index.
        /// </summary>
        private int _dataLength = 256;
        public int DataLength
        {
            get { return _dataLength; }
            set { SetProperty(ref _dataLength, value); }
        }


        /// <summary>
        /// Settings table read from or written to Update.XML. Only row 0 is used, and its filepath
        /// and filename columns name the package that ReadBinMess loads.
        /// </summary>
        DataTable dt = null;
        string StartupPath = "";
        /// <summary>
        /// Detects the text encoding of the package header in ReadBinMess.
        /// </summary>
        IdentifyEncoding identifyEncoding = new IdentifyEncoding();
        /// <summary>
        /// Set by ReadBinMess from the header's last non-blank character: true for 'T', false
        /// otherwise. It is left unchanged when the header is blank.
        /// </summary>
        bool _del = false;

        /// <summary>
        /// Send-result callback registered in the constructor. A false result for a known device
        /// key is reported as an upgrade timeout, both in Message and on that device's message
        /// event. True results and unknown keys are ignored.
        /// </summary>
        private void UpdataDataResult(string key, bool result)
        {
            if(!result)
            {
                TeltaRex.Model.DeviceInfo dev = Global.Info.GetDeviceInfoForGuid(key);
                if (dev != null)
                    MessageAdd(key, "", "设备【" + dev?.GetDevName() + "】升级超时，请重新请求···");
            }
        }

        /// <summary>
        /// Product ID read from bytes 0–3 of the package; every frame in the single-image path uses
        /// it.
        /// </summary>
        private uint _proId;

        /// <summary>
        /// Loads a package first when none is in memory. A cancelled dialog ends the call, and a
        /// chosen file that yields no image reports a read failure.
        /// </summary>
        void Updata()
        {
            if (_binData == null && _binList == null)
            {
                bool isOpen = OpenReadFile();
                if(isOpen)
                {
                    if (_binData == null && _binList == null)
                    {
                        MessageAdd("Lang_FirmwareUpgradeView_txt_ReadUpgradeFile", "读取升级文件失败");
                        return;
                    }
                }
                else
                {
                    return;
                }
            }
            // With a serial connection and no current device, the port scan runs on its own task
            // and a loading indicator is published. WaitForDeviceAndUpdate then polls on a pool
            // thread, so this method returns without waiting.
            if (Global.Info.CurrentDevice == null && Global.SysParam.connType == ConnType.Serial)
            {
                Task task = new Task(ScanHelper.Info.ViodScan);
                task.Start();
                _eventAggregator.GetEvent<LoadingEvent>().Publish(true);

                Task.Run(WaitForDeviceAndUpdate);

            }
            else
            {
                UpdateAction();
            }

        }

        /// <summary>
        /// Rebuilds UpdateParamList from scratch, which discards the previous run's state. With no
        /// devices it returns before _isWrite changes. With several devices the targets come from
        /// the tree selection or a dialog; otherwise the single listed device is used.
        /// </summary>
        private void UpdateAction()
        {
            List<TeltaRex.Model.DeviceInfo> devInfos = new List<TeltaRex.Model.DeviceInfo>();
            UpdateParamList.Clear();
            if (Global.Info.DeviceList.Count == 0)
            {
                return;
            }
            else if (Global.Info.DeviceList.Count > 1)
            {
                List<string> keys = TooLEventHelper.GetSelectItemEvent_Invoke();
                // With nothing picked in the tree, the devices to update are picked in a dialog.
                if (keys.Count == 0)
                {
                    // Prism's ShowDialog is modal, so the callback has replaced keys before the
                    // loop below runs. Cancel leaves keys empty, which ends in the cancel message.
                    _dialogService.ShowDialog("SelectUpdateDeviceView", new DialogParameters(), r =>
                    {
                        if (r.Result == ButtonResult.OK)
                            keys = r.Parameters.GetValue<List<string>>("UpdateDeviceList");
                    }, "ToolDialogWindow");
                }
                foreach (string key in keys)
                {
                    TeltaRex.Model.DeviceInfo _devInfo = AddUpdateRequest(key);
                    devInfos.Add(_devInfo);
                }
            }
            else
            {
                // The one device listed; none is current once the current one of two was removed.
                TeltaRex.Model.DeviceInfo _devInfo = AddUpdateRequest(Global.Info.CurrentDevice?.Key ?? Global.Info.DeviceList.Keys.First());
                devInfos.Add(_devInfo);
            }

            // Set before any frame is sent, so the first write-back already finds the run active.
            _isWrite = true;
            if (devInfos.Count > 0)
            {
                // Removing before adding keeps exactly one subscription across repeated runs, so
                // each write-back advances a queue only once.
                Global.ReceiveBLL.DevWriteBack_Event -= DevDataWrites;
                Global.ReceiveBLL.DevWriteBack_Event += DevDataWrites;

                foreach (TeltaRex.Model.DeviceInfo item in devInfos)
                {
                    CheckDevID(item.Key, item);
                }
            }
            else
            {
                MessageAdd("Lang_FirmwareUpgradeView_txt_ConnectionFailed", "取消");
            }
        }

        /// <summary>
        /// _binData holds a single-image package and _binList a multi-image one. ReadBinMess leaves
        /// at most one of them non-null; both null means nothing usable was loaded.
        /// </summary>
        byte[] _binData = null;
        List<BinDataModel> _binList;
        Queue<DataFrame> _tempList = new Queue<DataFrame>();

        private int sendDataLength = 256;
        public bool _isWrite = false;//升级中

        /// <summary>
        /// Per-device state for the current run, keyed by device key. StartSendData fills each
        /// queue and DevDataWrites drains it.
        /// </summary>
        private Dictionary<string, UpdateModel> UpdateParamList = new Dictionary<string, UpdateModel>();
        /// <summary>
        /// Dictionary.Add throws on a key that is already present, so a repeated key in one
        /// selection aborts the setup.
        /// </summary>
        private TeltaRex.Model.DeviceInfo AddUpdateRequest(string key)
        {
            TeltaRex.Model.DeviceInfo _devInfo = Global.Info.GetDeviceInfoForGuid(key);
            UpdateModel updateModel = new UpdateModel();
            updateModel.proId = _devInfo.BaseMode.ProductID;
            updateModel._binData = _binData;
            updateModel.Bins = _binList;
            // Bluetooth devices use DataLength; every other connection uses 1024-byte chunks.
            updateModel.sendDataLength = _devInfo.DevConnInfo.connType == ConnType.Bluetooth ? DataLength : 1024;
            updateModel._tempList.Clear();
            if (_binData != null)
            {
                // The three extra chunks match the two request frames and the size frame, each of
                // which adds one chunk to BarValue when acknowledged. For example, a 10000-byte
                // image over a 1024-byte link gives 10000 + 3072 = 13072.
                updateModel.BarMaxValue = _binData.Length + (updateModel.sendDataLength * 3);
            }
            if (updateModel.Bins != null)
            {
                // For a multi-image package the bound uses the summed image sizes and replaces the
                // single-image value.
                updateModel.BarMaxValue = updateModel.Bins.Sum(p => p.Size) + (updateModel.sendDataLength * 3);
            }
            updateModel.BarValue = 0;
            // Reports 0% for this device before any frame is queued.
            TooLEventHelper.DeviceProgressEvent_Invoke(key, updateModel.BarRatio);
            UpdateParamList.Add(key, updateModel);
            MessageAdd(key, "Lang_FirmwareUpgradeView_txt_UpgradeRequest", "设备【" + _devInfo.GetDevName() + "】正在发送升级请求....");
            return _devInfo;
        }

        /// <summary>
        /// Devices without a BaseMode are skipped with no message. Exceptions while queuing are
        /// reported under the ID-mismatch key with the exception text.
        /// </summary>
        private void CheckDevID(string key,TeltaRex.Model.DeviceInfo obj)
        {
            try
            {
                BaseMode devBaseMode = obj.BaseMode;
                if (devBaseMode == null) return;

                StartSendData(key, devBaseMode);
            }
            catch (Exception ex)
            {
                MessageAdd("Lang_FirmwareUpgradeView_txt_ID_mismatch", ex.Message);
            }
        }

        /// <summary>
        /// Destination addresses come from the device, while the product ID and function index come
        /// from the caller, so each image can carry its own ID. PackageFrame fills the buffer and
        /// returns the used length, which becomes Size; Offset is always 0.
        /// </summary>
        private DataFrame GetDataFrame(uint proId, BaseMode devBaseMode, object dataModel, CFunIndex funIndex)
        {
            BaseMode baseMode = new BaseMode();
            baseMode.DevAddr = devBaseMode.DevAddr;
            baseMode.DevAddr1 = devBaseMode.DevAddr1;
            baseMode.ProductID = proId;
            baseMode.FunIndex = funIndex;
            byte[] buffer = new byte[256];
            int bufLen = DataAnalysis.PackageFrame(baseMode, dataModel, ref buffer);
            var dataFrames = new DataFrame();
            dataFrames.Data = buffer;
            dataFrames.Offset = 0;
            dataFrames.Size = bufLen;
            return dataFrames;
        }
        /// <summary>
        /// Queues the device's whole transfer up front and sends only the first frame. Per image
        /// the order is: upgrade request twice (the same DataFrame object), data size, numbered
        /// data blocks, end request.
        /// </summary>
        private void StartSendData(string key,BaseMode baseMode)
        {
            if (!UpdateParamList.ContainsKey(key)) return;
            UpdateModel model = UpdateParamList[key];
            if (model.Bins != null)
            {
                // Images are queued from the last list entry to the first, all into the device's
                // single queue.
                for (int i = model.Bins.Count - 1; i >= 0; i--)
                {
                    BinDataModel item = model.Bins[i];
                    // The image's product ID comes from its ProId text after the first two
                    // characters, converted by StrToHexByte and read as a UInt32 in the machine's
                    // byte order.
                    uint proId = BitConverter.ToUInt32(BinFileHelper.StrToHexByte(item.ProId.Substring(2)), 0);
                    //固件升级请求
                    DateTime sendStratTime = DateTime.Now;
                    Ask ask = new Ask { AskId = 0 };
                    var dataFrames = GetDataFrame(proId, baseMode, ask, CFunIndex.UpgradeRequest);
                    model._tempList.Enqueue(dataFrames);
                    model._tempList.Enqueue(dataFrames);

                    //命令数据长度
                    DataLen dataLen = new DataLen { Len = (uint)item.Size };
                    dataFrames = GetDataFrame(proId, baseMode, dataLen, CFunIndex.DataSize);
                    model._tempList.Enqueue(dataFrames);

                    //截断补齐
                    int bufLens = (model.sendDataLength - item.Data.Length % model.sendDataLength) % model.sendDataLength;
                    List<byte> dataList = item.Data.ToList();
                    for (var n = 0; n < bufLens; n++)
                    {
                        dataList.Add(0xFF);
                    }
                    // The padded array is written back into the BinDataModel shared through
                    // _binList, so later devices and runs start from the padded data. The size
                    // frame above still carries the unpadded Size.
                    item.Data = dataList.ToArray();

                    //发送数据
                    int bufLen = item.Data.Length;
                    int numbers = bufLen / model.sendDataLength;
                    int packageSum = numbers;
                    int beginLens = 0;
                    while (numbers > 0)
                    {
                        DataBlock db = new DataBlock();
                        byte[] buffers = SubArray(item.Data, beginLens, model.sendDataLength);
                        db.BlockDatas = buffers;
                        // Blocks are numbered from 0: packageSum - numbers is 0 on the first pass
                        // and packageSum - 1 on the last.
                        db.BlockNum = Convert.ToUInt32(packageSum - numbers);
                        var dataFram = GetDataFrame(proId, baseMode, db, model.sendDataLength == 256 ? CFunIndex.SendData256 : CFunIndex.SendData1024);
                        model._tempList.Enqueue(dataFram);
                        beginLens += model.sendDataLength;
                        numbers--;
                    }
                    //结束升级请求
                    ask = new Ask { AskId = 1 };
                    var dataFrame = GetDataFrame(proId, baseMode, ask, CFunIndex.UpgradeRequest);
                    model._tempList.Enqueue(dataFrame);
                }
                // Only the head of the queue is sent here; the remaining frames wait for
                // write-backs handled by DevDataWrites.
                Global.DevConn.SendFrameAdd(key,model._tempList.Dequeue());
            }
            else
            {//只有一个bin文件，旧设备才走这个
                // Every frame uses the header product ID. model._binData is replaced by a new
                // padded array, leaving the loaded _binData untouched for other devices.
                uint proId = _proId;
                //固件升级请求
                DateTime sendStratTime = DateTime.Now;
                Ask ask = new Ask { AskId = 0 };
                var dataFrames = GetDataFrame(proId, baseMode, ask, CFunIndex.UpgradeRequest);
                model._tempList.Enqueue(dataFrames);
                model._tempList.Enqueue(dataFrames);

                //命令数据长度
                DataLen dataLen = new DataLen { Len = (uint)model._binData.Length };
                dataFrames = GetDataFrame(proId, baseMode, dataLen, CFunIndex.DataSize);
                model._tempList.Enqueue(dataFrames);

                //截断补齐
                int bufLens = (model.sendDataLength - model._binData.Length % model.sendDataLength) % model.sendDataLength;

                List<byte> dataList = model._binData.ToList();
                for (var i = 0; i < bufLens; i++)
                {
                    dataList.Add(0xFF);
                }
                model._binData = dataList.ToArray();

                //发送数据
                int bufLen = model._binData.Length;
                int numbers = bufLen / model.sendDataLength;
                int packageSum = numbers;
                int beginLens = 0;
                while (numbers > 0)
                {
                    DataBlock db = new DataBlock();
                    byte[] buffers = SubArray(model._binData, beginLens, model.sendDataLength);
                    db.BlockDatas = buffers;
                    db.BlockNum = Convert.ToUInt32(packageSum - numbers);
                    var dataFram = GetDataFrame(proId, baseMode, db, model.sendDataLength == 256 ? CFunIndex.SendData256 : CFunIndex.SendData1024);
                    model._tempList.Enqueue(dataFram);
                    beginLens += model.sendDataLength;
                    numbers--;
                }

                //结束升级请求
                ask = new Ask { AskId = 1 };
                var dataFrame = GetDataFrame(proId, baseMode, ask, CFunIndex.UpgradeRequest);
                model._tempList.Enqueue(dataFrame);
                Global.DevConn.SendFrameAdd(key, model._tempList.Dequeue());
            }
        }

        /// <summary>
        /// Ignores devices outside this run. An empty queue means the last frame was already sent,
        /// so progress is pinned to the maximum and success is reported. With frames left, an
        /// active run adds one chunk and sends the next frame. A cancelled run instead resets every
        /// device, not just the one that answered.
        /// </summary>
        private void DevDataWrites(string key, object obj)
        {
            try
            {

                if (!UpdateParamList.ContainsKey(key))
                    return;
                UpdateModel updateModel = UpdateParamList[key];
                BaseMode bmode = (BaseMode)obj;
                uint proId = bmode.ProductID;
                proId = _proId;
                TeltaRex.Model.DeviceInfo dev = Global.Info.GetDeviceInfoForGuid(key);
                System.Console.WriteLine(key+":"+dev.GetDevName());
                if (updateModel._tempList.Count == 0)
                {
                    updateModel.BarValue = updateModel.BarMaxValue;
                    TooLEventHelper.DeviceProgressEvent_Invoke(key, updateModel.BarRatio);
                    MessageAdd(key, "Lang_FirmwareUpgradeView_txt_Congratulations", "恭喜，设备【" + dev?.GetDevName() + "】固件升级成功，请重启设备！");
                    TooLEventHelper.AddMessageEvent_Invoke(key, "成功");
                }
                else
                {
                    if (_isWrite)
                    {
                        // Adds one chunk per acknowledgement whatever the frame kind. With one
                        // image, the sum reaches the padded size plus three chunks before the
                        // final acknowledgement pins it to BarMaxValue.
                        updateModel.BarValue += updateModel.sendDataLength;
                        TooLEventHelper.DeviceProgressEvent_Invoke(key, updateModel.BarRatio);
                        if (updateModel._tempList.Count != 0 )
                        {
                            Global.DevConn.SendFrameAdd(key, updateModel._tempList.Dequeue());
                        }
                    }
                    else
                    {
                        // Unsubscribing first stops further write-backs reaching this handler, so
                        // devices still mid-transfer get no more frames.
                        Global.ReceiveBLL.DevWriteBack_Event -= DevDataWrites;
                        foreach (var item in UpdateParamList)
                        {
                            item.Value.BarValue = 0;
                            TooLEventHelper.DeviceProgressEvent_Invoke(item.Key, item.Value.BarRatio);
                            item.Value._tempList.Clear();
                        }
                        MessageAdd("Lang_FirmwareUpgradeView_txt_UpgradeCanceled", "所有设备固件升级取消！");
                        foreach (var item in UpdateParamList)
                        {
                            TooLEventHelper.AddMessageEvent_Invoke(item.Key, "取消");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions here, such as from the cast to BaseMode, are reported as a cancel
                // message. The queues and the subscription are left as they were.
                MessageAdd("Lang_FirmwareUpgradeView_txt_UpgradeCanceled", ex.Message);
            }
        }
        /// <summary>
        /// Copies length bytes of src starting at begin; positions past the end of src stay 0.
        /// Callers pass padded arrays, so every block is read in full.
        /// </summary>
        private byte[] SubArray(byte[] src, int begin, int length)
        {
            byte[] buffer = new byte[length];
            lock (buffer)
            {
                for (int i = length, j = 0; j < length; j++)
                {
                    if (src.Length > j+begin)
                    {
                        buffer[j] = src[j + begin];
                    }
                }
            }
            return buffer;
        }

        /// <summary>
        /// Prepends a timestamped line so the newest message is on top; this body does not use the
        /// first argument.
        /// </summary>
        private void MessageAdd(string key, string info)
        {
            Message = "[" + DateTime.Now.ToString("HH:mm:ss") + "] " + info + "\r\n" + Message;
        }

        /// <summary>
        /// Works like the two-argument form and also forwards info to the message event for devKey;
        /// this body does not use the key argument.
        /// </summary>
        private void MessageAdd(string devKey, string key, string info)
        {
            Message = "[" + DateTime.Now.ToString("HH:mm:ss") + "] " + info + "\r\n" + Message;
            TooLEventHelper.AddMessageEvent_Invoke(devKey, info);
        }

        /// <summary>
        /// Writes one default row (COM1, 115200, empty file name and path) as indented gb2312 XML.
        /// The row must exist because ReadBinMess and OpenReadFile index row 0; its empty path
        /// makes ReadBinMess return without loading.
        /// </summary>
        private void InitiTable(string path)
        {
            dt = new DataTable();
            dt.Columns.Add("ports");
            dt.Columns.Add("brate");
            dt.Columns.Add("filename");
            dt.Columns.Add("filepath");
            DataRow row = dt.NewRow();
            row["ports"] = "COM1";
            row["brate"] = 115200;
            row["filename"] = "";
            row["filepath"] = "";
            dt.Rows.Add(row);
            DataSet ds = new DataSet();
            ds.Tables.Add(dt.Copy());
            FileStream fs = new FileStream(path, FileMode.Create);
            XmlTextWriter xtw = new XmlTextWriter(fs, Encoding.GetEncoding("gb2312"));
            xtw.Formatting = System.Xml.Formatting.Indented;
            xtw.Indentation = 6;
            xtw.WriteStartDocument();

            ds.WriteXml(xtw);
            xtw.Close();
            fs.Close();
        }

        private void OpenFile()
        {
            try
            {
                OpenReadFile();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Returns false only when the dialog is cancelled. On a pick, ReadBinMess reloads the
        /// package before the table is saved, so a file that makes it throw is not remembered. True
        /// does not mean firmware was loaded, which is why Updata checks _binData and _binList
        /// again.
        /// </summary>
        private bool OpenReadFile()
        {
            var openFileDlg = new Microsoft.Win32.OpenFileDialog();
            openFileDlg.DefaultExt = "bin";
            openFileDlg.Filter = "Files(*.bin)|*.bin";
            openFileDlg.Multiselect = false;
            bool isOpen = openFileDlg.ShowDialog().GetValueOrDefault();
            if (isOpen)
            {
                var fileName = openFileDlg.FileName;
                FilePath = fileName;
                dt.Rows[0]["filepath"] = fileName;
                dt.Rows[0]["filename"] = openFileDlg.SafeFileName;
                ReadBinMess();
                string path = StartupPath;
                DataSet ds = new DataSet();
                ds.Tables.Add(dt.Copy());
                FileStream fs = new FileStream(path, FileMode.Create);
                XmlTextWriter xtw = new XmlTextWriter(fs, Encoding.GetEncoding("gb2312"));
                xtw.Formatting = System.Xml.Formatting.Indented;
                xtw.Indentation = 6;
                xtw.WriteStartDocument();

                ds.WriteXml(xtw);
                xtw.Close();
                fs.Close();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Package layout: bytes 0–3 hold the product ID, bytes 4–7 the header length H, then H
        /// header bytes from offset 8, then the firmware. A blank or missing path returns early and
        /// keeps the earlier state.
        /// </summary>
        private void ReadBinMess()
        {
            string fullname = dt.Rows[0]["filepath"].ToString();
            string name = dt.Rows[0]["filename"].ToString();
            if (fullname == "" || name == "") return;
            if (!File.Exists(fullname)) return;

            FileStream fls = new FileStream(fullname, FileMode.Open, FileAccess.Read);
            int length = (int)fls.Length;
            byte[] bindataBuffer = new byte[4];//保存bin文件前面的  产品ID HEAD  文件长度

            fls.Position = 4;
            fls.Read(bindataBuffer, 0, 4);
            // For example, a 5000-byte file with H = 200 has its header in bytes 8–207, followed
            // by 5000 - 200 - 8 = 4792 firmware bytes.
            int maxLength = BitConverter.ToInt32(bindataBuffer, 0);

            //最后一位判断是否删除文件数据
            fls.Position = 8;
            byte[] _dataBuffer = new byte[maxLength];
            fls.Read(_dataBuffer, 0, maxLength);
            sbyte[] _data = Array.ConvertAll(_dataBuffer, b => (sbyte)b);
            // The encoding is guessed from the header bytes; OTHER falls back to gb2312.
            string scoding = identifyEncoding.GetEncodingName(_data);
            if (scoding == "OTHER")
            {
                scoding = "gb2312";
            }
            Encoding encoding = Encoding.GetEncoding(scoding);
            string _bin = encoding.GetString(_dataBuffer).TrimEnd();
            if (_bin != "")
            {
                // The last non-blank character is the flag. The displayed text then drops all
                // trailing 'T' characters and then all trailing 'F' characters.
                string _str = _bin.Substring(_bin.Length - 1, 1);
                _del = _str == "T" ? true : false;
            }
            string _showbin = _bin.TrimEnd(new char[] { 'T' }).TrimEnd(new char[] { 'F' });

            DeviceInfo = _showbin;
            FilePath = fullname;

            //获取固件ID pro
            byte[] pro = new byte[4];
            fls.Position = 0;
            fls.Read(pro, 0, 4);
            _proId = BitConverter.ToUInt32(pro, 0);

            // Without the marker text, the remainder is one image; with it, the text after the
            // marker and its colon is a JSON list of BinDataModel entries.
            if (!_showbin.Contains("固件参数"))
            {
                fls.Position = 4;
                fls.Read(bindataBuffer, 0, 4);
                var lenss = (int)fls.Length - maxLength - 4 - 4;
                fls.Position = 8 + maxLength;
                byte[] bindata = new byte[lenss];
                byte[] bindata2 = new byte[1];
                int numbers = 0;
                while (lenss > 0)
                {
                    fls.Read(bindata2, 0, 1);
                    bindata[numbers++] = bindata2[0];
                    lenss--;
                }
                _binData = bindata;
                _binList = null;
                fls.Close();
            }
            else
            {
                string _strTitle = "固件参数：";
                int indexNum = _showbin.IndexOf(_strTitle);
                string _strBinDatas = _showbin.Substring(indexNum + _strTitle.Length);

                // Each entry's Size gives the byte count of its image. Data is filled below, and
                // ProId is parsed later in StartSendData.
                List<BinDataModel> binModels = JsonConvert.DeserializeObject<List<BinDataModel>>(_strBinDatas);
                var lens = (int)fls.Length - maxLength - 4 - 4;
                var prolen = 8 + maxLength;
                fls.Position = prolen;
                int binLens = binModels.Sum(p => p.Size);
                // Images are read back to back in list order, and only when their sizes add up
                // exactly to the remaining bytes. Otherwise no firmware data stays loaded.
                if (lens == binLens)
                {
                    foreach (BinDataModel item in binModels)
                    {
                        item.Data = new byte[item.Size];
                        byte[] bindata2 = new byte[1];
                        int numbers = 0;
                        int lenNum = item.Size;
                        while (lenNum > 0)
                        {
                            fls.Read(bindata2, 0, 1);
                            item.Data[numbers++] = bindata2[0];
                            lenNum--;
                        }
                    }
                    _binList = binModels;
                    _binData = null;
                }
                else
                {
                    _binList = null;
                    _binData = null;
                }
                fls.Close();
            }
        }

        /// <summary>
        /// Runs on a pool thread and polls CurrentDevice every 100 ms for up to 3 s while the scan
        /// runs. If no device appears, it returns without starting the update or posting a message;
        /// otherwise UpdateAction runs on this thread.
        /// </summary>
        private void WaitForDeviceAndUpdate()
        {
            bool deviceFound = false;
            DateTime nowDate = DateTime.Now;
            while ((DateTime.Now - nowDate).TotalMilliseconds < 3000)
            {
                if (Global.Info.CurrentDevice != null)
                {
                    deviceFound = true;
                    break;
                }
                Thread.Sleep(100);
            }
            if (deviceFound)
            {
                UpdateAction();
            }
        }
    }
}
