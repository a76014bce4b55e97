/*
 * Reads, updates and inserts SystemConfig rows in the device list database through BaseDAL.
 * GetData loads the whole table, and the object overload filters it by config_key. Updata rewrites
 * a row's value and its metadata through a parameterized UPDATE keyed on config_key. Insert adds
 * one row, and Delete returns true without removing anything.
 */
using Mconsole.Commom.Interface;
using Prism.Services.Dialogs;
using DevOperate;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Mconsole.Commom.DAL
{
    public class SystemConfigDAL : IDataExecute<SystemConfig_DB>
    {
        public List<SystemConfig_DB> GetData() {
            List<SystemConfig_DB> SystemConfig_DB= BaseDAL.GetData<SystemConfig_DB>("DeviceListDataBase.db", @"SystemConfig"); //数据库操作类
            return SystemConfig_DB;
        }

        /// <summary>
        /// The settings stored under one key (config_key).
        /// </summary>
        public List<SystemConfig_DB> GetData(object obj)
        {
            return GetData().Where(p => p.config_key == Convert.ToString(obj)).ToList();
        }

        public List<SystemConfig_DB> GetData(IDialogParameters obj)
        {
            return null;
        }

        /// <summary>
        /// Writes the value of a setting, found by its key.
        /// </summary>
        public bool Updata(object obj)
        {
            // obj must be a SystemConfig_DB. Any other type throws InvalidCastException, and null
            // throws NullReferenceException at the first field read.
            var item = (SystemConfig_DB)obj;
            // The ? placeholders bind in argument order, so config_key must stay last to match the
            // WHERE clause.
            return BaseDAL.Execute(BaseDAL.DataDBName, "UPDATE SystemConfig SET config_value = ?, is_encrypted = ?, system_type = ?, remarks = ?, update_by = ?, update_date = ? WHERE config_key = ?",
                item.config_value, item.is_encrypted, item.system_type, item.remarks, item.update_by, item.update_date, item.config_key);
        }
        public bool Insert(object obj)
        {
            return BaseDAL.Insert(BaseDAL.DataDBName, "SystemConfig", (SystemConfig_DB)obj);
        }
        public bool Delete(object obj)
        {
            return true;
        }

    }


}
