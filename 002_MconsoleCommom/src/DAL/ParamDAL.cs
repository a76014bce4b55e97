using System;
using System.Collections.Generic;
using System.Linq;
using Mconsole.Commom.Interface;
using DevOperate;
using Prism.Services.Dialogs;
using Mconsole.Commom.Models.Database;
namespace Mconsole.Commom.DAL
{
    /// <summary>
    /// Parameter rows of the device parameter files (system.db, table ParamModel).
    /// </summary>
    public class ParamDAL : IDataAccess<ParamModel>
    {
        public List<ParamModel> GetData()
        {
            return BaseDAL.GetData<ParamModel>(BaseDAL.SystemDBName, "ParamModel");
        }

        /// <summary>
        /// The rows stored under one device file key.
        /// </summary>
        public List<ParamModel> GetData(object obj)
        {
            return GetData().Where(p => p.Key == Convert.ToString(obj)).ToList();
        }

        public List<ParamModel> GetData(IDialogParameters obj)
        {
            return null;
        }
    }
}
