using System;
using System.Collections.Generic;
using System.Linq;
using Mconsole.Commom.Interface;
using Mconsole.Commom.Models.Database;
using Prism.Services.Dialogs;
namespace Mconsole.Commom.DAL
{
    /// <summary>
    /// GPIO parameter rows (table GPIOParamModel), in table order.
    /// </summary>
    public class GPIOParamDAL : IDataAccess<GPIOParamModel>
    {
        public List<GPIOParamModel> GetData()
        {
            return BaseDAL.GetData<GPIOParamModel>(BaseDAL.DataDBName, "GPIOParamModel").OrderBy(p => p.index).ToList();
        }

        /// <summary>
        /// The rows of one product (proid).
        /// </summary>
        public List<GPIOParamModel> GetData(object obj)
        {
            return GetData().Where(p => p.proid == Convert.ToInt32(obj)).ToList();
        }

        public List<GPIOParamModel> GetData(IDialogParameters obj)
        {
            return null;
        }
    }
}
