/*
 * Implements IDataAccess<ChannelLinkParameter>; all three GetData overloads return null and read
 * no argument.
 */
using DevOperate;
using Mconsole.Commom.Interface;
using Mconsole.Commom.Services;
using Prism.Services.Dialogs;
using System.Collections.Generic;

namespace Mconsole.Commom.DAL
{
    public class ChannelLinkDAL : IDataAccess<ChannelLinkParameter>
    {
        /// <summary>
        /// The result is null, not an empty list, so callers must check it before enumerating.
        /// </summary>
        public List<ChannelLinkParameter> GetData()
        {
            return null;
        }

        public List<ChannelLinkParameter> GetData(object obj)
        {
            return null;
        }

        public List<ChannelLinkParameter> GetData(IDialogParameters obj)
        {
            return null;
        }
    }
}
