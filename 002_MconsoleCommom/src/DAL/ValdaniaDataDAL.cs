using System.Collections.Generic;
using Mconsole.Commom.Interface;
using Mconsole.Commom.Models.Database;
using Prism.Services.Dialogs;
namespace Mconsole.Commom.DAL
{
    /// <summary>
    /// Each GetData overload returns null, including for null input, so callers must not enumerate
    /// the result directly.
    /// </summary>
    public class ValdaniaDataDAL : IDataAccess<ValdaniaDataModel>
    {
        public List<ValdaniaDataModel> GetData()
        {
            return null;
        }

        public List<ValdaniaDataModel> GetData(object obj)
        {
            return null;
        }

        public List<ValdaniaDataModel> GetData(IDialogParameters obj)
        {
            return null;
        }
    }
}
