using System;
using System.Collections.Generic;
using System.Linq;
using Mconsole.Commom.Interface;
using DevOperate;
using Prism.Services.Dialogs;
namespace Mconsole.Commom.DAL
{
    /// <summary>
    /// Parameter value lists per device (table TypeModel), in index order; the devId and type
    /// overload returns null.
    /// </summary>
    public class TypeListDAL : IDataAccess<TypeModel>
    {
        public List<TypeModel> GetData()
        {
            return BaseDAL.GetData<TypeModel>(BaseDAL.DataDBName, "TypeModel").OrderBy(p => int.TryParse(p.index, out int i) ? i : int.MaxValue).ToList();
        }

        /// <summary>
        /// The lists of one device (device_code).
        /// </summary>
        public List<TypeModel> GetData(object obj)
        {
            return GetData().Where(p => p.device_code == Convert.ToString(obj)).ToList();
        }

        /// <summary>
        /// Returns null for any devId and type, including null or empty strings.
        /// </summary>
        public List<TypeModel> GetData(string devId, string type)
        {
            return null;
        }

        public List<TypeModel> GetData(IDialogParameters obj)
        {
            return null;
        }
    }
}
