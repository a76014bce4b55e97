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
    /// write methods report whether a row was written.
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
        /// Writes a theme's fields, found by its code.
        /// </summary>
        public bool Updata(object obj)
        {
            var t = (Themes_DB)obj;
            return BaseDAL.Execute(BaseDAL.ThemeDBName, "UPDATE Themes_DB SET company = ?, theme_name = ?, enable = ?, lang_key = ?, \"index\" = ?, editable = ?, remarks = ?, update_by = ?, update_date = ? WHERE theme_code = ?",
                t.company, t.theme_name, t.enable, t.lang_key, t.index, t.editable, t.remarks, t.update_by, t.update_date, t.theme_code);
        }

        public bool Insert(object obj)
        {
            return BaseDAL.Insert(BaseDAL.ThemeDBName, Table, (Themes_DB)obj);
        }

        /// <summary>
        /// Removes a theme: obj is the row or its code.
        /// </summary>
        public bool Delete(object obj)
        {
            string code = obj is Themes_DB t ? t.theme_code : Convert.ToString(obj);
            return BaseDAL.Execute(BaseDAL.ThemeDBName, "DELETE FROM Themes_DB WHERE theme_code = ?", code);
        }
    }
}
