using System.Collections.Generic;
using DevOperate;
using Prism.Services.Dialogs;
using Mconsole.Commom.Interface;
namespace Mconsole.Commom.DAL
{
    /// <summary>
    /// All overloads return null regardless of the dialog parameters or object given; callers must
    /// null-check.
    /// </summary>
    public class PresentImportDevDAL : IDataAccess<PresentImportDev_DB>
    {
        public List<PresentImportDev_DB> GetData()
        {
            return null;
        }

        public List<PresentImportDev_DB> GetData(object obj)
        {
            return null;
        }

        public List<PresentImportDev_DB> GetData(IDialogParameters obj)
        {
            return null;
        }
    }
}
