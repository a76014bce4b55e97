/*
 * Implements IDataAccess<DevCFunModel>; each GetData overload returns null and ignores its
 * argument.
 */
using DevOperate;
using Mconsole.Commom.Interface;
using Mconsole.Commom.Services;
using Prism.Services.Dialogs;
using System.Collections.Generic;

namespace Mconsole.Commom.DAL
{
    public class DevCFunDAL : IDataAccess<DevCFunModel> 
    {
        public List<DevCFunModel> GetData()
        {
            return null;
        }

        /// <summary>
        /// Returns null rather than an empty list, so a caller must test for null before
        /// enumerating.
        /// </summary>
        public List<DevCFunModel> GetData(object obj)
        {
            return null;
        }

        public List<DevCFunModel> GetData(IDialogParameters obj)
        {
            return null;
        }




    }
}
