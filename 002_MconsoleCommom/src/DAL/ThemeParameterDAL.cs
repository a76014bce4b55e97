using Mconsole.Commom.Interface;
using Mconsole.Commom.Models.Database;
using System.Collections.Generic;
using DevOperate;
using Prism.Services.Dialogs;

namespace Mconsole.Commom.DAL
{
    /// <summary>
    /// Delete, Insert and Updata always report true while the GetData overloads always return null.
    /// </summary>
    public class ThemeParameterDAL : IDataExecute<ThemeParameter_DB>,IDataAccess<ThemeParameter_DB>
    {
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
            return null;
        }

        public List<ThemeParameter_DB> GetData(object obj)
        {
            return null;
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
