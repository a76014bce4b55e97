/*
 * Loads a preset onto a device by sending its frames one at a time and waiting for each
 * acknowledgement. ExecutePreset and ImportPresetPackage fill the shared _tempDic queue, reset
 * item colours and locks, send the head frame and arm a one-shot 5-second timer.
 * DataReceive_RecAckEvents, subscribed in the constructor, dequeues each acknowledged frame,
 * reports progress and sends the next frame under a fresh timer. A late acknowledgement makes
 * TimeOut_Elapsed raise TimeOutEvent, and Cancel drops the timer and raises the same event.
 * ImportPreset and ExportPresetPackage read and write JSON preset files.
 */
using AppHelper;
using DevOperate;
using Mconsole.Commom.Common;
using Mconsole.Commom.Communication;
using Mconsole.Commom.Interface;
using Prism.Events;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Timers;

namespace Mconsole.Commom.Services
{
    public class DevPresetService : IDevPresetOperated
    {
        private IDataAccess<PresentImportDev_DB> _presentImportDataAccess;
        private byte _presentNo;
        private string _savePath;
        private DevFactory _fac;
        /// <summary>
        /// Frames waiting for acknowledgement. The head is always the frame most recently sent.
        /// </summary>
        private Queue<DataFrame> _tempDic;
        private Timer _timeOut;
        private DateTime lastTime;
        /// <summary>
        /// Counts frames not yet acknowledged, while _progressMax holds the total. Both are passed
        /// through ProgressEvent.
        /// </summary>
        private int _progressNum;
        private int _progressMax;
        private int _tempDataFrameNum;
        private int frameCount;
        /// <summary>
        /// Fetched on the first ExecutePreset and reused for every later parameter re-read.
        /// </summary>
        private ReadMark? _readMark;
        public event Action<double, double, bool> ProgressEvent;
        public event Action TimeOutEvent;
        public event Action PresetUpdateEvent;
        /// <summary>
        /// Acknowledgements whose key differs from this value are ignored.
        /// </summary>
        private string _key;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public DevPresetService(IDataAccess<PresentImportDev_DB> presentImportDataAccess) {
            _presentImportDataAccess = presentImportDataAccess;
            // RecAckEvents is reached through the type, so this handler receives acknowledgements
            // for every device and filters them by _key.
            DataReceive.RecAckEvents += DataReceive_RecAckEvents;
        }

        /// <summary>
        /// 超时
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void TimeOut_Elapsed(object sender, ElapsedEventArgs e) {
            _timeOut.Stop();//停止计时器
            if (TimeOutEvent != null) {
                TimeOutEvent();
            }
            // _presentNo is the preset index of the run that timed out, or 0 for a package import.
            LogHelper.WarnPreSet(LoggerType.Warn, string.Format("加载预设{0}失败，超时提示", _presentNo));
        }

        /// <summary>
        /// 执行预设
        /// </summary>
        /// <param name="index"></param>
        /// <param name="key"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ExecutePreset(int index, string key) {
            _key = key;
            // Convert.ToByte throws OverflowException for indexes outside 0–255.
            _presentNo = Convert.ToByte(index);
            _fac = AppConfig.Current().mdevMess[key].GetDevFac();

            if (_readMark == null) {
                var dataRec = DeviceDataCommunication.GetSingle(key, ReceiveType.Order);
                _readMark = dataRec.ReadMark;
            }

            // An empty frame list makes the Peek below throw InvalidOperationException.
            List<DataFrame> lstFrame = _fac.WritePreSetParam(index);
            _tempDic = new Queue<DataFrame>(lstFrame);
            // Colours and locks are reset only after _key and _presentNo are set, because both
            // helpers read those fields.
            ResetItemColor();
            ResetItemLock();
            if (PresetUpdateEvent != null) {
                PresetUpdateEvent();
            }
            // Example: 4 frames give ProgressEvent calls (4, 3), (4, 2), (4, 1) and (4, 0) as
            // acknowledgements arrive.
            _progressNum = _tempDic.Count;
            _progressMax = _tempDic.Count;
            _tempDataFrameNum = _tempDic.Count;
            // Only the head frame is sent. It stays queued until its acknowledgement arrives, so
            // the handler can dequeue it then.
            DataFrame dataFrame = _tempDic.Peek();
            DataSend.Instance.SendData(dataFrame);
            // The timer is created once and reused. AutoReset false makes each Start cover a
            // single frame.
            if (_timeOut == null) {
                _timeOut = new Timer();
                _timeOut.Elapsed += TimeOut_Elapsed;
                _timeOut.AutoReset = false;
                _timeOut.Enabled = false;
            }
            _timeOut.Interval = 5000;//设置定时器时间
            _timeOut.Start();
        }

        /// <summary>
        /// 本地导入预设--整包写
        /// </summary>
        /// <param name="key"></param>
        /// <param name="path"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool ImportPresetPackage(string key, string path) {
            _key = key;
            _presentNo = 0;
            _fac = AppConfig.Current().mdevMess[key].GetDevFac();
            // Follows the same send sequence as ExecutePreset, but the frames come from a whole
            // package file and the preset number is 0.
            List<DataFrame> lstFrame = _fac.WritePreSetPackage(path);
            _tempDic = new Queue<DataFrame>(lstFrame);
            ResetItemColor();
            ResetItemLock();
            if (PresetUpdateEvent != null) {
                PresetUpdateEvent();
            }
            _progressNum = _tempDic.Count;
            _progressMax = _tempDic.Count;
            _tempDataFrameNum = _tempDic.Count;
            DataFrame dataFrame = _tempDic.Peek();
            DataSend.Instance.SendData(dataFrame);
            if (_timeOut == null) {
                _timeOut = new Timer();
                _timeOut.Elapsed += TimeOut_Elapsed;
                _timeOut.AutoReset = false;
                _timeOut.Enabled = false;
            }
            _timeOut.Interval = 5000;//设置定时器时间
            _timeOut.Start();
            // Returns true once the first frame is sent. The outcome arrives later through the
            // events.
            return true;
        }

        /// <summary>
        /// 本地导入预设--分包写
        /// </summary>
        /// <param name="key"></param>
        /// <param name="path"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool ImportPreset(string key, string path) {
            try {
                // Any failure while reading or parsing, including a file without presets, is
                // caught and reported as false.
                _fac = AppConfig.Current().mdevMess[key].GetDevFac();
                string filepath = path;
                FileHelper fileHelper = new FileHelper();
                string filedata = fileHelper.Read(filepath);
                DevParameter parameterObj = _fac.devMess.GetParameterObj();
                ParameterData parameterData = new ParameterData();
                var jsonobj = parameterData.JsonToParameterObj(filedata);//零散的json转DevParameter对象
                ParameterData.DevParamIdToArray(jsonobj.lstPreSets[0]);//设置数组
                // _savePath is set only after parsing succeeds.
                _savePath = filepath;
                return true;
            }
            catch (Exception) {
                // This method never sets _presentNo, so the number logged is the one left from the
                // last send run.
                LogHelper.WarnPreSet(LoggerType.Warn, string.Format("加载预设{0}失败", _presentNo));
                return false;
            }
        }

        /// <summary>
        /// 导出预设。从APP导出到电脑
        /// </summary>
        /// <param name="key"></param>
        /// <param name="path"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ExportPresetPackage(string key, string path) {
            DevFactory fac = AppConfig.Current().mdevMess[key].GetDevFac();
            DevParameterOperater oper = new DevParameterOperater();

            // The device's current parameter object is serialized and written to path as a
            // PresetData001 file.
            var data = oper.ParameterObjToJsonPresetDataObj1(fac.devMess.GetParameterObj());
            JsonIO.MObjToFile<PresetData001>(data, path);
        }


        /// <summary>
        /// 预设发送完成，没超时
        /// </summary>
        /// <param name="key"></param>
        /// <param name="err"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void DataReceive_RecAckEvents(string key, uint err) {
            if (key != _key) return;
            // Stopping the timer first keeps it from firing while the next frame is prepared.
            _timeOut.Stop();//停止计时器            
            // The acknowledged frame is the head sent earlier, so dequeuing it brings the next
            // frame to the head.
            DataFrame dataFrame = _tempDic.Dequeue();//删除第一帧数据
            if (dataFrame.Data[2] == 0x13)//如果是获取preset功能
            {
                var redOperService = ApplicationService.Container.Resolve<IDeviceDataOperated<MessInfoForMC>>();
                // Re-reads the device parameters using the read mark cached by ExecutePreset.
                var model = redOperService.ReDeviceParam(key, _readMark.Value);
            }
            UpdateProgresValue(1);    //更新进度条
            // When the queue is empty the timer stays stopped, which ends the run.
            if (_tempDic.Count > 0) {
                DataFrame data = _tempDic.Peek();
                DataSend.Instance.SendData(data);
                _timeOut.Interval = 5000;//设置定时器时间
                _timeOut.Start();
            }
            // PresetUpdateEvent fires after every acknowledgement, including the last.
            if (PresetUpdateEvent != null) {
                PresetUpdateEvent();
            }
        }

        /// <summary>
        /// 修改进度条的数值
        /// </summary>
        /// <param name="value"></param>
        /// <param name="result"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void UpdateProgresValue(int value, bool result = false) {
            // Subtracts value from the remaining count. result is passed through as the third
            // argument and is false for every call in this file.
            _progressNum -= value;
            if (ProgressEvent != null) {
                ProgressEvent(_progressMax, _progressNum, result);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ResetItemColor() {
            // Both helper services are resolved from the container on each call, using the current
            // _key and _presentNo.
            var colorService = ApplicationService.Container.Resolve<IResetItemColor<MessInfoForMC>>();
            colorService.SetChangeColor(_key, _presentNo);
            colorService.ResetDefaultRefreshColor(_key, (byte)_presentNo);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ResetItemLock() {
            var colorService = ApplicationService.Container.Resolve<IResetItemLock<MessInfoForMC>>();
            colorService.SetIndexLockInfo(_key, _presentNo);
            colorService.UnLockFromIndex(_key, (byte)_presentNo);
        }

        /// <summary>
        /// 取消操作
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Cancel() {
            // The timer is unhooked and dropped, so the next send run builds a new one.
            if (_timeOut != null) {
                _timeOut.Stop();
                _timeOut.Elapsed -= TimeOut_Elapsed;
                _timeOut.Enabled = false;
                _timeOut = null;
            }
            // Cancel raises TimeOutEvent, so listeners see a cancel the same way as a timeout.
            if (TimeOutEvent != null) {
                TimeOutEvent();
            }
        }
    }
}
