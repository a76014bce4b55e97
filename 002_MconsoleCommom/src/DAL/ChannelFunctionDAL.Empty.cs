/*
 * Implements IDataAccess<ChannelFunction> with three GetData overloads, each returning null
 * whatever its argument.
 */
using DevOperate;
using Mconsole.Commom.Interface;
using Mconsole.Commom.Services;
using Prism.Services.Dialogs;
using System.Collections.Generic;

namespace Mconsole.Commom.DAL
{
    public class ChannelFunctionDAL : IDataAccess<ChannelFunction>
    {
        public List<ChannelFunction> GetData()
        {
            return null;
        }

        public List<ChannelFunction> GetData(object obj)
        {
            return null;
        }

        /// <summary>
        /// Callers receive null, not an empty list, so they must check before enumerating.
        /// </summary>
        public List<ChannelFunction> GetData(IDialogParameters obj)
        {
            return null;
        }
    }
}
