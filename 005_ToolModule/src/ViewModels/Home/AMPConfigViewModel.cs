/*
 * Loads AMP settings from an .Am file and sends them to selected devices, sends frames built from
 * the current device's AMP, and saves that AMP to an .Am file. Sending is asynchronous.
 * ExecutionProgress subscribes SenSussesEvent to Global.ReceiveBLL.SendSuccess_Event and starts a
 * 5-second timer. Each success moves the shared _progressValue toward _progressMax and restarts
 * the timer. Reaching the max, or the timer firing in CheckVariable, unsubscribes, reloads AMPInfo
 * from the current device and hides the progress bar. Import adds to _progressMax after
 * ExecutionProgress has reset it, so ExecutionProgress must run before any frames are queued.
 */
using AppHelper;
using DevOperate;
using PeltaNix.Helper;
using TeltaRex;
using TeltaRex.Events;
using TeltaRex.Helper;
using TeltaRex.Model;
using Microsoft.Win32;
using Newtonsoft.Json;
using Prism.Commands;
using Prism.Events;
using Prism.Mvvm;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Timers;
using System.Windows;
using ToolModule.Models;

namespace ToolModule.ViewModels.Home
{
    /// <summary>
    /// AMP读写
    /// </summary>
    public class AMPConfigViewModel : BindableBase
    {
        readonly IEventAggregator _eventAggregator; // 事件聚合器
        private AMPConfigModel _aMPInfo;
        /// <summary>
        /// Idle watchdog: it fires only when 5 seconds pass with no send-success, and then it ends
        /// the progress run.
        /// </summary>
        private System.Timers.Timer timer;//定时

        /// <summary>
        /// Shared by Refresh and Import; SenSussesEvent compares _progressValue against it to
        /// decide when the run is finished.
        /// </summary>
        private int _progressMax; //进度条最大值
        private int _progressValue; //进度条值

        /// <summary>
        /// The default text has no ".Am" in it, so the first import always opens the file dialog.
        /// </summary>
        private string _filePath = "Please select a file...";

        private string _messge = "Please select a file...";

        /// <summary>
        /// Per-device progress entries keyed by the selected item's key; Import clears it each run,
        /// and Dictionary.Add throws on a duplicate key.
        /// </summary>
        private Dictionary<string, ImPortModel> _updateParamList = new Dictionary<string, ImPortModel>();
        public AMPConfigViewModel(IEventAggregator eventAggregator)
        {
            _eventAggregator = eventAggregator;
            OpenFileCommand = new DelegateCommand(OpenFileClick);
            ImportCommand = new DelegateCommand(Import_Event);
            ExportCommand = new DelegateCommand(Export);
            RefreshCommand = new DelegateCommand(Refresh);

            AMPInfo = new AMPConfigModel();
            timer = new System.Timers.Timer();
            // System.Timers.Timer raises Elapsed on a thread-pool thread, not the UI thread.
            timer.Elapsed += new ElapsedEventHandler(CheckVariable);//到达时间的时候执行事件；   
            timer.Interval = 5000;//设置发生间隔时间   
        }

        /// <summary>
        /// 选择路径
        /// </summary>
        public DelegateCommand OpenFileCommand { get; private set; }

        /// <summary>
        /// 导入
        /// </summary>
        public DelegateCommand ImportCommand { get; private set; }
        /// <summary>
        /// 导出
        /// </summary>
        public DelegateCommand ExportCommand { get; private set; }
        /// <summary>
        /// 刷新
        /// </summary>
        public DelegateCommand RefreshCommand { get; private set; }

        /// <summary>
        /// 文件路径
        /// </summary>
        public string FilePath
        {
            get { return _filePath; }
            set { SetProperty(ref _filePath, value); }
        }

        /// <summary>
        /// 提示信息
        /// </summary>
        public string Message
        {
            get { return _messge; }
            set { SetProperty(ref _messge, value); }
        }
        /// <summary>
        /// AMP读写配置
        /// </summary>
        public AMPConfigModel AMPInfo
        {
            get { return _aMPInfo; }
            set { SetProperty(ref _aMPInfo, value); }
        }
        /// <summary>
        /// 更新界面验证
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CheckVariable(object sender, ElapsedEventArgs e)
        {
            try
            {
                // Going through null makes SetProperty raise PropertyChanged even when
                // CurrentDevice.AMP is the same reference, since SetProperty skips equal values.
                AMPInfo = null;
                AMPInfo = Global.Info.CurrentDevice?.AMP;
                //隐藏等待
                _eventAggregator.GetEvent<ProgressBarEvent>().Publish(new ProgressBarParam { IsShow = false });

                // Removing a handler that isn't subscribed is harmless, so this is safe after
                // SenSussesEvent has already unsubscribed.
                Global.ReceiveBLL.SendSuccess_Event -= SenSussesEvent;
                if (timer.Enabled)
                {
                    // Stopped so the auto-resetting timer does not fire again every 5 seconds.
                    timer.Stop();
                }
            }
            catch (Exception)
            {
            }
        }

        public void ExecutionProgress(int Maxmum)
        {
            // Refresh passes its frame count; Import passes 0 and adds each device's frame total
            // afterwards.
            _progressMax = Maxmum;
            _progressValue = 0;
            _eventAggregator.GetEvent<ProgressBarEvent>().Publish(new ProgressBarParam { IsShow = true, Value = 0 });
            // Each call adds one subscription, which is removed only when the max is reached or
            // the timer fires.
            Global.ReceiveBLL.SendSuccess_Event += SenSussesEvent;//发送成功事件
            timer.Start();
        }
        public void SenSussesEvent()
        {
            try
            {
                // Example: with a max of 12, the 12th success makes _progressValue 12, which takes
                // the completion branch.
                _progressValue += 1;
                _eventAggregator.GetEvent<ProgressBarEvent>().Publish(new ProgressBarParam { IsShow = true, Value = ProgressBarParam.GetValue(_progressValue, _progressMax) });
                // Stopping here and restarting below resets the 5-second countdown after every
                // success.
                if (timer.Enabled)
                {
                    //停止计时器
                    timer.Stop();
                }
                if (_progressValue >= _progressMax)
                {
                    Global.ReceiveBLL.SendSuccess_Event -= SenSussesEvent;

                    // Waits 200 ms on the event's thread before re-reading the device's AMP into
                    // the view.
                    Thread.Sleep(200);
                    AMPInfo = null;
                    AMPInfo = Global.Info.CurrentDevice?.AMP;

                    //隐藏等待
                    _eventAggregator.GetEvent<ProgressBarEvent>().Publish(new ProgressBarParam { IsShow = false });
                }
                else
                {
                    // Restart the countdown while frames are still outstanding.
                    if (!timer.Enabled)
                    {
                        timer.Start();
                    }
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// 刷新
        /// </summary>
        private void Refresh()
        {
            try
            {
                // Requires a current device with a non-null key.
                if (Global.Info.CurrentDevice.Key != null)
                {
                    BuildFramesHelper fh = new BuildFramesHelper();
                    // Frames are built from the current device's AMP using its BaseMode, and their
                    // count becomes the progress max before any are queued.
                    Queue<DataFrame> frames = fh.GetObjToFrameList<AMPConfigModel>(Global.Info.CurrentDevice.AMP, Global.Info.CurrentDevice.BaseMode);

                    ExecutionProgress(frames.Count);
                    Global.DevConn.SendFrameAdd(Global.Info.CurrentDevice.Key, frames);//添加发送数据
                }
            }
            catch (Exception ex)
            {
                LogHelper.Info.AddLogStr(ex, LogLevel.Error);
            }
        }
        /// <summary>
        /// 获得使用配置
        /// </summary>
        void GetDeviceAMPComfig()
        {
            
        }

        /// <summary>
        /// 导入
        /// </summary>
        private void Import_Event()
        {
            try
            {
                // A case-sensitive substring check on the path, not an extension test; if the user
                // cancels the dialog, nothing is imported.
                if (!this._filePath.Contains(".Am"))
                {
                    if (!OpenFile_Event())
                        return;
                }

                // Scanning happens only when no device is current and the connection type is IP.
                // Every other case goes straight to Import, to the devices picked in the tree.
                if (Global.Info.CurrentDevice == null && Global.SysParam.connType == PeltaNix.Model.ConnType.IP)
                {
                    // The scan runs on its own task while the task below polls for its result.
                    Task task = new Task(TeltaRex.Helper.ScanHelper.Info.ViodScan);
                    task.Start();

                    _eventAggregator.GetEvent<LoadingEvent>().Publish(true);//等待扫描
                    Task.Run(() => {
                        bool deviceFound = false;

                        DateTime oldTime = DateTime.Now;
                        // Checks about every 100 ms for 3 seconds; if no current device appears by
                        // then, the import is skipped.
                        while ((DateTime.Now - oldTime).TotalMilliseconds < 3000)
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
                            Import();
                        }
                    });
                }
                else
                {
                    Import();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        public void test(bool a)
        {
        }
        /// <summary>
        /// 执行导入
        /// </summary>
        private void Import()
        {
            //多选
            _updateParamList.Clear();
            // The bar counts every frame queued below, as each one's reply comes back.
            ExecutionProgress(0);
            // With no selected keys, _progressMax stays 0 and the timer hides the bar after 5
            // seconds.
            List<string> selectedKeys = TeltaRex.Events.TooLEventHelper.GetSelectItemEvent_Invoke();
            foreach (string item in selectedKeys)
            {
                DeviceInfo dev = Global.Info.GetDeviceInfoForGuid(item);
                ImPortModel imM = new ImPortModel();
                // The file is parsed again for every selected device.
                AMPConfigModel ampConfigModel = AMPFileHelper.Info.Import(_filePath);
                BuildFramesHelper fh = new BuildFramesHelper();
                // Frames carrying the file's configuration, built for this device's BaseMode.
                Queue<DataFrame> frames = fh.SetObjToFrameList<AMPConfigModel>(ampConfigModel, dev.BaseMode);  //添加导入数据
                Queue<DataFrame> frames2 = fh.GetObjToFrameList<AMPConfigModel>(dev.AMP, dev.BaseMode); //同时更新当前
                // 保存设备编号进度参数
                imM.DataList.Clear();
                // Example: 10 file frames plus 10 frames from the device's current AMP give a
                // BarMaxValue of 20; two such devices raise _progressMax to 40.
                imM.BarMaxValue = frames.Count + frames2.Count;
                imM.BarValue = 0;
                // Sends this device's starting ratio before its frames are queued.
                TooLEventHelper.DeviceProgressEvent_Invoke(item, imM.BarRatio);
                _progressMax += imM.BarMaxValue;

                // Both queues go to the same device key, file frames first.
                Global.DevConn.SendFrameAdd(dev.Key, frames);//添加发送数据
                Global.DevConn.SendFrameAdd(dev.Key, frames2);//添加发送数据
                                                              //发送同时更新到当前；
                _updateParamList.Add(item, imM);
            }
            if (Global.Info.CurrentDevice?.Key != null)
            {

            }
        }
        /// <summary>
        /// 执行导出
        /// </summary>
        private void Export()
        {
            try
            {
                // Requires a current device with a non-null key.
                if (Global.Info.CurrentDevice.Key != null)
                {
                    bool flag = false;
                    Microsoft.Win32.SaveFileDialog saveDialog = new SaveFileDialog();
                    saveDialog.Filter = "Am files(*.Am)|*.Am";
                    // GetValueOrDefault treats a null result as a cancel.
                    if (saveDialog.ShowDialog().GetValueOrDefault())
                    {
                        string path = saveDialog.FileName;
                        AMPFileHelper fileHelper = new AMPFileHelper();
                        // Writes the current device's AMP to the chosen path; the success box
                        // appears once a path is confirmed and no exception is thrown.
                        flag = fileHelper.Export(Global.Info.CurrentDevice.AMP, path);
                        MessageBox.Show("Export successful", "Success");
                    }
                }

            }
            catch (Exception ex)
            {
                // Exceptions from the dialog or the export are shown in an error box.
                MessageBox.Show(ex.Message, "Error");
            }

        }
        /// <summary>
        /// 选择路径
        /// </summary>
        private void OpenFileClick()
        {
            // The result is ignored here; only Import_Event uses it to abort.
            OpenFile_Event();
        }

        /// <summary>
        /// FilePath changes only when a file is confirmed; a false return means cancel.
        /// </summary>
        private bool OpenFile_Event()
        {
            OpenFileDialog openDialog = new OpenFileDialog();
            openDialog.Filter = "Am files(*.Am)|*.Am";
            openDialog.RestoreDirectory = true;
            bool? isSelect = openDialog.ShowDialog();
            if (isSelect == true)
            {
                FilePath = openDialog.FileName;
            }
            return isSelect.Value;
        }

        /// <summary>
        /// 以递归的方式遍历某个 实体类及子属性以 key:value的形式 得到某个实体的所有属性值
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="model"> 传入的类型对象，不需要new</param>
        /// <param name="list">out参数 ，这里最好传入list</param>
        /// <returns></returns>
        public List<string> getProperInfoValues<T>(T model, List<string> list)
        {
            //model.GetType() 对象的类型；.GetProperties();对象的属性
            PropertyInfo[] properInfoArray = model.GetType().GetProperties();

            // Only public instance properties are visited, in reflection order.
            foreach (var item in properInfoArray)
            {
                //对值类型和字符串取值
                if (item.PropertyType.IsValueType || item.PropertyType == typeof(string))
                {
                    // Value types and strings are written as "Name:value " entries.
                    object value = item.GetValue(model, null);
                    string valStr = string.Format("{0}:{1} ", item.Name, value);
                    list.Add(valStr);
                }
                else if (item.PropertyType.IsGenericType && item.PropertyType.GetGenericTypeDefinition() == typeof(List<>))//判断是否是List
                {
                    // List<> properties are added as a single JSON entry; null lists serialize as
                    // "null".
                    object value = item.GetValue(model, null);
                    //把List<T>序列化为json字符串
                    string strList = JsonConvert.SerializeObject(value);
                    string valStr = item.Name + ":" + strList + " ";
                    list.Add(valStr);
                }
                else
                {
                    //如果type是非system定义值类型，则递归遍历
                    object value = item.GetValue(model, null);
                    // Null nested objects are skipped entirely; arrays and non-List collections
                    // also land in this branch.
                    if (value != null)
                    {
                        // A "Name:/n " entry marks the start of a nested object's entries.
                        string keyStr = item.Name + ":/n ";
                        list.Add(keyStr);
                        // The recursion appends to the same list, so nested entries follow their
                        // marker in order.
                        getProperInfoValues(value, list);
                    }
                }
            }

            // Returns the list that was passed in, now extended.
            return list;
        }

        /// <summary>
        /// The same 3-second, 100 ms polling as in Import_Event, followed by Import if a current
        /// device appears.
        /// </summary>
        private void WaitForDeviceAndImport()
        {
            bool deviceFound = false;

            DateTime oldTime = DateTime.Now;
            while ((DateTime.Now - oldTime).TotalMilliseconds < 3000)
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
                Import();
            }
        }

    }
}
