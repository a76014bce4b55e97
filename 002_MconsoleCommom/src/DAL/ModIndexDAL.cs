using System.Collections.Generic;
using System.Linq;
using DevOperate;
using Prism.Services.Dialogs;
using Mconsole.Commom.Interface;
namespace Mconsole.Commom.DAL
{
    /// <summary>
    /// GetData() gives the module rows of the device module files (system.db, table ModIndexModel),
    /// in module order; the other two overloads return null.
    /// </summary>
    public class ModIndexDAL : IDataAccess<ModIndexModel>
    {
        public List<ModIndexModel> GetData()
        {
            return BaseDAL.GetData<ModIndexModel>(BaseDAL.SystemDBName, "ModIndexModel").OrderBy(p => p.mdindex).ToList();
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
