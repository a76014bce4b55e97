using AppHelper;
using DevOperate;
using HslCommunication;
using HslCommunication.Core;
using HslCommunication.Profinet.Omron;
using Mconsole.Commom.Events;
using Mconsole.Commom.Interface;
using Prism.Services.Dialogs;
using System.Collections.Generic;
using System.Linq;

namespace Mconsole.Commom.DAL
{
    /// <summary>
    /// 设备支持功能
    /// </summary>
    public class DevCFunDAL:IDataAccess<DevCFunModel>
    {
        public List<DevCFunModel> GetData()
        {
            return BaseDAL.GetData<DevCFunModel>(@"DeviceListDataBase.db", @"DevCFunModel");
        }

        public List<DevCFunModel> GetData(object obj)
        {
            // Matches CFunId against obj.ToString(), so a null obj throws NullReferenceException.
            // An int 3 matches CFunId "3".
            return GetData().Where(p=>p.CFunId==obj.ToString()).ToList();
        }

        public List<DevCFunModel> GetData(IDialogParameters obj)
        {
            return null;
        }
    }
}
