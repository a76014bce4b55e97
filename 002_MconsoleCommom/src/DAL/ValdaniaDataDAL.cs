using System;
using System.Collections.Generic;
using System.Linq;
using Mconsole.Commom.Interface;
using Mconsole.Commom.Models.Database;
using Prism.Services.Dialogs;
namespace Mconsole.Commom.DAL
{
    /// <summary>
    /// Controller data parameter rows (table ValdaniaDataModel), in table order.
    /// </summary>
    public class ValdaniaDataDAL : IDataAccess<ValdaniaDataModel>
    {
        public List<ValdaniaDataModel> GetData()
        {
            return BaseDAL.GetData<ValdaniaDataModel>(BaseDAL.DataDBName, "ValdaniaDataModel").OrderBy(p => p.index).ToList();
        }

        /// <summary>
        /// The rows of one product (proid).
        /// </summary>
        public List<ValdaniaDataModel> GetData(object obj)
        {
            return GetData().Where(p => p.proid == Convert.ToInt32(obj)).ToList();
        }

        public List<ValdaniaDataModel> GetData(IDialogParameters obj)
        {
            return null;
        }
    }
}
