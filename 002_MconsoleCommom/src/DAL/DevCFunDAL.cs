using DevOperate;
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
            // Matches the function id against obj.ToString(), so a null obj throws
            // NullReferenceException. An int 3 matches FunID 3.
            return GetData().Where(p=>p.FunID.ToString()==obj.ToString()).ToList();
        }

        public List<DevCFunModel> GetData(IDialogParameters obj)
        {
            return null;
        }
    }
}
