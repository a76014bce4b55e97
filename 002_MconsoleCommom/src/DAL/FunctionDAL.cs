using System;
using System.Collections.Generic;
using System.Linq;
using Mconsole.Commom.Models.Database;
using Mconsole.Commom.Interface;
using Prism.Services.Dialogs;



namespace Mconsole.Commom.DAL
{
    /// <summary>
    /// 功能码业务表
    /// </summary>
    public class FunctionDAL : IDataAccess<FunctionConfiguration>
    {
        /// <summary>
        /// Returns null for any dialog parameters.
        /// </summary>
        public List<FunctionConfiguration> GetData(IDialogParameters obj)
        {
            return null;
        }

        /// <summary>
        /// 获取功能配置表
        /// </summary>
        /// <returns></returns>
        public List<FunctionConfiguration> GetData(object deviceCode)
        {

            // The argument is the device code.
            return GetData().Where(p => p.device_code == Convert.ToInt32(deviceCode)).ToList();
        }

        /// <summary>
        /// Every function row (table FunctionConfiguration), in index order.
        /// </summary>
        public List<FunctionConfiguration> GetData()
        {
            return BaseDAL.GetData<FunctionConfiguration>(BaseDAL.DataDBName, "FunctionConfiguration").OrderBy(p => p.index).ToList();
        }
    }

}
