using DevOperate;
using Mconsole.Commom.Interface;
using Mconsole.Commom.Models.Database;
using System.Collections.Generic;
using Prism.Services.Dialogs;

namespace Mconsole.Commom.DAL
{
    /// <summary>
    /// The write methods always return true and the GetData overloads always return null,
    /// regardless of input.
    /// </summary>
    public class ThemesDAL: IDataExecute<Themes_DB>, IDataAccess<Themes_DB>
    {
        public List<Themes_DB> GetData()
        {
            return null;
        }

        public List<Themes_DB> GetData(object obj)
        {
            return null;
        }

        public List<Themes_DB> GetData(IDialogParameters obj)
        {
            return null;
        }

        /// <summary>
        /// The true result does not depend on the argument, so callers cannot use it to detect a
        /// failed update.
        /// </summary>
        public bool Updata(object obj)
        {
            return true;
        }

        public bool Insert(object obj)
        {
            return true;
        }

        public bool Delete(object obj)
        {
            return true;
        }
    }
}
