/*
 * Implements IDevPresetOperated with entry points to execute, import and export presets and to
 * cancel. It also holds the state needed to track such work: a queue of data frames, a timeout
 * timer, progress counters and a read mark. Progress, timeout and preset-update events are
 * declared for callers to subscribe to. In the bodies shown, the import methods report true and
 * the other methods take no action.
 */
using AppHelper;
using Mconsole.Commom.Communication;
using DevOperate;
using Mconsole.Commom.Interface;
using System;
using System.Collections.Generic;
using System.Timers;

namespace Mconsole.Commom.Services
{
    public  class DevPresetService : IDevPresetOperated
    {
        private IDataAccess<PresentImportDev_DB> _presentImportDataAccess;

        public DevPresetService(IDataAccess<PresentImportDev_DB> presentImportDataAccess)
        {
           
        }

        #region 属性
        private byte _presentNo;
        private string _savePath;
        private DevFactory _fac;
        Queue<DataFrame> _tempDic;
        System.Timers.Timer _timeOut;
        /// <summary>
        /// Field initializers run before the constructor body, so this holds the moment the service
        /// was constructed.
        /// </summary>
        private DateTime lastTime =DateTime.Now;
        private int _progressNum;
        private int _progressMax;
        private int _tempDataFrameNum;
        int frameCount;
        Communication.ReadMark _readMark;
        private string _key;

        public event Action<double, double,bool> ProgressEvent;

        public event Action TimeOutEvent;
        public event Action PresetUpdateEvent;


        /// <summary>
        /// Matches ElapsedEventHandler, so it can be attached to a System.Timers.Timer Elapsed
        /// event, which is raised on a thread-pool thread when no SynchronizingObject is set.
        /// </summary>
        private void TimeOut_Elapsed(object sender, ElapsedEventArgs e)
        {
           
        }

        public void ExecutePreset(int index, string key)
        {
        }

        /// <summary>
        /// Reports true for any key and path in the body shown.
        /// </summary>
        public bool ImportPresetPackage(string key, string path)
        {
            return true;
        }

        public bool ImportPreset(string key, string path)
        {
            return true;
        }

        public void ExportPresetPackage(string key, string path)
        {
            
        }

        private void DataReceive_RecAckEvents(string key, uint err)
        {
          
        }

        /// <summary>
        /// result defaults to false, so callers that pass only a value get the false flag.
        /// </summary>
        private void UpdateProgresValue(int value,bool result=false)
        {
          
        }

        private void ResetItemColor()
        {
          
        }

        private void ResetItemLock()
        {
           
        }
        #endregion
        public void Cancel()
        {
        }

        private void ResetState()
        {
        }


    }
}
