using System;
using System.Collections.Generic;
using System.Linq;
using DevOperate;
using Prism.Services.Dialogs;
using Mconsole.Commom.Interface;
namespace Mconsole.Commom.DAL
{
    /// <summary>
    /// Module rows of the device module files (system.db, table ModIndexModel), in module order.
    /// </summary>
    public class ModIndexDAL : IDataAccess<ModIndexModel>
    {
        public List<ModIndexModel> GetData()
        {
            return BaseDAL.GetData<ModIndexModel>(BaseDAL.SystemDBName, "ModIndexModel").OrderBy(p => p.mdindex).ToList();
        }

        /// <summary>
        /// The rows stored under one device file key.
        /// </summary>
        public List<ModIndexModel> GetData(object obj)
        {
            return GetData().Where(p => p.Key == Convert.ToString(obj)).ToList();
        }

        public List<ModIndexModel> GetData(IDialogParameters obj)
        {
            return null;
        }
    }
}
