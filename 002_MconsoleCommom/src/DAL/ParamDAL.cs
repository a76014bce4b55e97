using System.Collections.Generic;
using Mconsole.Commom.Interface;
using DevOperate;
using Prism.Services.Dialogs;
using Mconsole.Commom.Models.Database;
namespace Mconsole.Commom.DAL
{
    /// <summary>
    /// Every GetData overload returns null whatever is passed in, so consumers must handle a null
    /// list.
    /// </summary>
    public class ParamDAL : IDataAccess<ParamModel>
    {
        public List<ParamModel> GetData()
        {
            return null;
        }

        public List<ParamModel> GetData(object obj)
        {
            return null;
        }

        public List<ParamModel> GetData(IDialogParameters obj)
        {
            return null;
        }
    }
}
