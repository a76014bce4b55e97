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
    /// parameter is known by its theme, module and key. Delete, Insert and Updata always report true.
    /// </summary>
    public class ThemeParameterDAL : IDataExecute<ThemeParameter_DB>,IDataAccess<ThemeParameter_DB>
    {
        private const string Table = "ThemeParameter";

        /// <summary>
        /// The true result does not depend on the argument, so it cannot confirm that a row was
        /// affected.
        /// </summary>
        public bool Delete(object obj)
        {
            return true;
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
            return true;
        }

        public bool Updata(object obj)
        {
            return true;
        }
    }
}
