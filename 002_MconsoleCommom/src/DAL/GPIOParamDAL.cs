using System.Collections.Generic;
using Mconsole.Commom.Interface;
using Mconsole.Commom.Models.Database;
using Prism.Services.Dialogs;
namespace Mconsole.Commom.DAL
{
    /// <summary>
    /// Every GetData overload here returns null rather than an empty list, so callers must check
    /// for null before iterating or counting.
    /// </summary>
    public class GPIOParamDAL : IDataAccess<GPIOParamModel>
    {
        public List<GPIOParamModel> GetData()
        {
            return null;
        }

        public List<GPIOParamModel> GetData(object obj)
        {
            return null;
        }

        public List<GPIOParamModel> GetData(IDialogParameters obj)
        {
            return null;
        }
    }
}
