/*
 * Implements IDataExecute for DeviceModel without touching any store: every GetData overload
 * returns null, and Insert, Updata and Delete return true whatever object they receive.
 */
using System.Collections.Generic;
using System.Data.SQLite;
using AppHelper;
using DevOperate;
using HslCommunication;
using HslCommunication.BasicFramework;
using HslCommunication.Core;
using HslCommunication.Profinet.Omron;
using Mconsole.Commom.Instrument;
using Mconsole.Commom.Interface;
using Mconsole.Commom.ViewModel;
using Newtonsoft.Json;
using Prism.Services.Dialogs;
using SQLite;
using static DevHelper.DeviceModeHelper;

namespace Mconsole.Commom.DAL
{
    public class DeviceListDAL : IDataExecute<DeviceModel>
    {
        public bool Delete(object obj)
        {
            return true;
        }

        /// <summary>
        /// Callers get null here rather than an empty list, so they must check for null before
        /// enumerating.
        /// </summary>
        public List<DeviceModel> GetData()
        {
            return null;
        }

        public List<DeviceModel> GetData(object obj)
        {
            return null;
        }

        public List<DeviceModel> GetData(IDialogParameters obj)
        {
            return null;
        }

        public bool Insert(object obj)
        {
            return true;
        }

        public bool Updata(object obj)
        {

            return true;
        }
    }
}
