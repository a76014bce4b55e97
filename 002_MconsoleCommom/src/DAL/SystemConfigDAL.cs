using AppHelper;
using HslCommunication;
using HslCommunication.Core;
using HslCommunication.Profinet.Omron;
using Mconsole.Commom.Helper;
using Mconsole.Commom.Interface;
using Prism.Services.Dialogs;
using Mconsole.Commom.Helper.ParseJson;
using NativeMethodsHelper;
using DevOperate;
using System.Collections.Generic;

namespace Mconsole.Commom.DAL
{
    public class SystemConfigDAL : IDataExecute<SystemConfig_DB>
    {
        public List<SystemConfig_DB> GetData() {
            // Returns every SystemConfig row as stored, with no filtering or ordering.
            List<SystemConfig_DB> SystemConfig_DB= BaseDAL.GetData<SystemConfig_DB>("DeviceListDataBase.db", @"SystemConfig"); //数据库操作类
            return SystemConfig_DB;
        }

        public List<SystemConfig_DB> GetData(object obj)
        {
            return null;
        }

        public List<SystemConfig_DB> GetData(IDialogParameters obj)
        {
            return null;
        }

        public bool Updata(object obj)
        {
            return true;
        }
        public bool Insert(object obj)
        {
            return true;
        }
        public bool Delete(object obj)
        {
            return true;
        }

    }


}
