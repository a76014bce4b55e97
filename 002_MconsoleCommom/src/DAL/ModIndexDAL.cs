using System.Collections.Generic;
using DevOperate;
using Prism.Services.Dialogs;
using Mconsole.Commom.Interface;
namespace Mconsole.Commom.DAL
{
    /// <summary>
    /// All three GetData overloads return null, including for a null argument; callers must guard
    /// against a null list.
    /// </summary>
    public class ModIndexDAL: IDataAccess<ModIndexModel>
    {
        public List<ModIndexModel> GetData()
        {
            return null;
        }

        public List<ModIndexModel> GetData(object obj)
        {
            return null;
        }

        public List<ModIndexModel> GetData(IDialogParameters obj)
        {
            return null;
        }
    }
}
