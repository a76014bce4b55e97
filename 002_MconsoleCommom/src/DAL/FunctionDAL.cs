using System.Collections.Generic;
using DevOperate;
using Mconsole.Commom.Services;
using Mconsole.Commom.Models.Database;
using Mconsole.Commom.Database.Manager;
using Prism.Ioc;
using Prism.Events;
using Mconsole.Commom.Events;
using AppHelper;
using Mconsole.Commom.Interface;
using Prism.Services.Dialogs;
using Mconsole.Commom.Models.UserControl;
using Mconsole.Commom.Database.Configuration;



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

            // The argument is taken as a device code, but null is returned for every value.
            return null;
        }

        /// <summary>
        /// Also returns null, so every overload of this class needs a null check at the call site.
        /// </summary>
        public List<FunctionConfiguration> GetData()
        {
            return null;
        }
    }

}
