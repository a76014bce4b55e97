/*
 * Reads FunIndex rows from the device list database through BaseDAL.GetData. The explicit
 * IDataAccess members forward to the public ones, so a caller gets the same result through the
 * interface. The object overload re-reads the table and keeps the rows whose Identity equals
 * obj.ToString().
 */
using Mconsole.Commom.Interface;
using Prism.Services.Dialogs;
using DevOperate;
using System.Collections.Generic;
using System.Linq;

namespace Mconsole.Commom.DAL
{
    public class FunIndexDAL : IDataAccess<FunIndex_DB>
    {
        public List<FunIndex_DB> GetData()
        {
            List<FunIndex_DB> FunIndex_DB = BaseDAL.GetData<FunIndex_DB>("DeviceListDataBase.db", @"FunIndex");//数据库操作类
           
            return FunIndex_DB;
        }

        public List<FunIndex_DB> GetData(object obj)
        {
            List<FunIndex_DB> FunIndex_DB = BaseDAL.GetData<FunIndex_DB>("DeviceListDataBase.db", @"FunIndex");
            // A null obj throws NullReferenceException as soon as a row is compared; on an empty
            // table it returns an empty list instead.
            return FunIndex_DB.Where(p => p.Identity == obj.ToString()).ToList();
        }

        public List<FunIndex_DB> GetData(IDialogParameters obj)
        {
            return null;
        }

        List<FunIndex_DB> IDataAccess<FunIndex_DB>.GetData()
        {
            return GetData();
        }

        List<FunIndex_DB> IDataAccess<FunIndex_DB>.GetData(object obj)
        {
            return GetData(obj);
        }

        List<FunIndex_DB> IDataAccess<FunIndex_DB>.GetData(IDialogParameters obj)
        {
            return GetData(obj);
        }
    }
}
