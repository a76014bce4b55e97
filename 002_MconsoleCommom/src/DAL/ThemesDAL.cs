using DevOperate;
using Mconsole.Commom.Interface;
using System;
using System.Collections.Generic;
using System.Linq;
using Prism.Services.Dialogs;

namespace Mconsole.Commom.DAL
{
    /// <summary>
    /// The themes of the theme store (ThemeDataBase.db, table Themes_DB), in index order. The
    /// write methods always return true, whatever they are given.
    /// </summary>
    public class ThemesDAL: IDataExecute<Themes_DB>, IDataAccess<Themes_DB>
    {
        private const string Table = "Themes_DB";

        public List<Themes_DB> GetData()
        {
            return BaseDAL.GetData<Themes_DB>(BaseDAL.ThemeDBName, Table).OrderBy(p => p.index).ToList();
        }

        /// <summary>
        /// The theme with the given code.
        /// </summary>
        public List<Themes_DB> GetData(object obj)
        {
            return GetData().Where(p => p.theme_code == Convert.ToString(obj)).ToList();
        }

        public List<Themes_DB> GetData(IDialogParameters obj)
        {
            return null;
        }

        /// <summary>
        /// The stored themes, as the theme dialogs read them.
        /// </summary>
        public List<Themes_DB> Themes_Select()
        {
            return GetData();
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
