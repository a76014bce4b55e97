using System.Collections.Generic;
using Mconsole.Commom.Interface;
using DevOperate;
using Prism.Services.Dialogs;
namespace Mconsole.Commom.DAL
{
    /// <summary>
    /// Adds a devId and type overload alongside the interface members; every overload returns null.
    /// </summary>
    public class TypeListDAL : IDataAccess<TypeModel>
    {
        public List<TypeModel> GetData()
        {
            return null;
        }

        public List<TypeModel> GetData(object obj)
        {
            return null;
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
