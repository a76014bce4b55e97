using System;
using System.Collections.Generic;
using System.Linq;
using DevOperate;
using Prism.Services.Dialogs;
using Mconsole.Commom.Interface;
namespace Mconsole.Commom.DAL
{
    /// <summary>
    /// Devices that may import presets (table PresentImportDev_DB).
    /// </summary>
    public class PresentImportDevDAL : IDataAccess<PresentImportDev_DB>
    {
        public List<PresentImportDev_DB> GetData()
        {
            return BaseDAL.GetData<PresentImportDev_DB>(BaseDAL.DataDBName, "PresentImportDev_DB");
        }

        /// <summary>
        /// The rows of one product (proId).
        /// </summary>
        public List<PresentImportDev_DB> GetData(object obj)
        {
            return GetData().Where(p => p.proId == Convert.ToUInt32(obj)).ToList();
        }

        public List<PresentImportDev_DB> GetData(IDialogParameters obj)
        {
            return null;
        }
    }
}
