using Mconsole.Commom.Interface;
using System;
using System.Collections.Generic;
using System.Linq;
using DevOperate;
using Prism.Services.Dialogs;

namespace Mconsole.Commom.DAL
{
    /// <summary>
    /// The parameters of the themes (ThemeDataBase.db, table ThemeParameter), in module order. A
    /// parameter is known by its theme, module and key.
    /// </summary>
    public class ThemeParameterDAL : IDataExecute<ThemeParameter_DB>,IDataAccess<ThemeParameter_DB>
    {
        private const string Table = "ThemeParameter";

        /// <summary>
        /// Removes a parameter row, or with a theme code every parameter of that theme.
        /// </summary>
        public bool Delete(object obj)
        {
            if (obj is ThemeParameter_DB p)
                return BaseDAL.Execute(BaseDAL.ThemeDBName, "DELETE FROM ThemeParameter WHERE theme_code = ? AND module_code = ? AND key = ?", p.theme_code, p.module_code, p.key);
            return BaseDAL.Execute(BaseDAL.ThemeDBName, "DELETE FROM ThemeParameter WHERE theme_code = ?", Convert.ToString(obj));
        }

        public List<ThemeParameter_DB> GetData()
        {
            return BaseDAL.GetData<ThemeParameter_DB>(BaseDAL.ThemeDBName, Table).OrderBy(p => p.module_index).ThenBy(p => p.index).ToList();
        }

        /// <summary>
        /// The parameters of the theme with the given code.
        /// </summary>
        public List<ThemeParameter_DB> GetData(object obj)
        {
            return GetData().Where(p => p.theme_code == Convert.ToString(obj)).ToList();
        }

        public List<ThemeParameter_DB> GetData(IDialogParameters obj)
        {
            return null;
        }

        public bool Insert(object obj)
        {
            return BaseDAL.Insert(BaseDAL.ThemeDBName, Table, (ThemeParameter_DB)obj);
        }

        /// <summary>
        /// Writes a parameter's value and resource, found by theme, module and key.
        /// </summary>
        public bool Updata(object obj)
        {
            var p = (ThemeParameter_DB)obj;
            return BaseDAL.Execute(BaseDAL.ThemeDBName, "UPDATE ThemeParameter SET val = ?, resource_type = ?, resource_name = ?, lang_key = ?, names_pace = ?, module_name = ?, module_index = ?, \"index\" = ?, remarks = ?, update_by = ?, update_date = ? WHERE theme_code = ? AND module_code = ? AND key = ?",
                p.val, p.resource_type, p.resource_name, p.lang_key, p.names_pace, p.module_name, p.module_index, p.index, p.remarks, p.update_by, p.update_date, p.theme_code, p.module_code, p.key);
        }
    }
}
