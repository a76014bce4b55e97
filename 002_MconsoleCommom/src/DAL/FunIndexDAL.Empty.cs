/*
 * Implements IDataAccess<FunIndex_DB> twice, through public GetData overloads and explicit
 * interface ones, and every one returns null.
 */
using DevOperate;
using Mconsole.Commom.Interface;
using Prism.Services.Dialogs;
using System.Collections.Generic;

namespace Mconsole.Commom.DAL
{
    public class FunIndexDAL : IDataAccess<FunIndex_DB>
    {
        public List<FunIndex_DB> GetData()
        {
            return null;
        }

        public List<FunIndex_DB> GetData(object obj)
        {
            return null;
        }

        public List<FunIndex_DB> GetData(IDialogParameters obj)
        {
            return null;
        }

        /// <summary>
        /// This is an explicit implementation, so a call through an IDataAccess&lt;FunIndex_DB&gt;
        /// reference reaches this method and not the public one above; both return null.
        /// </summary>
        List<FunIndex_DB> IDataAccess<FunIndex_DB>.GetData()
        {
            return null;
        }

        List<FunIndex_DB> IDataAccess<FunIndex_DB>.GetData(object obj)
        {
            return null;
        }

        List<FunIndex_DB> IDataAccess<FunIndex_DB>.GetData(IDialogParameters obj)
        {
            return null;
        }
    }
}
