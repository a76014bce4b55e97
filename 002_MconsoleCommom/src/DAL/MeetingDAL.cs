using System;
using System.Collections.Generic;
using System.Linq;
using Mconsole.Commom.Interface;
using DevOperate;
using Prism.Services.Dialogs;
namespace Mconsole.Commom.DAL
{
    /// <summary>
    /// Meeting device parameters (table MeetingParameters), in index order.
    /// </summary>
    public class MeetingDAL : IDataAccess<MeetingParameters>
    {
        public List<MeetingParameters> GetData()
        {
            return BaseDAL.GetData<MeetingParameters>(BaseDAL.DataDBName, "MeetingParameters").OrderBy(p => p.index).ToList();
        }

        /// <summary>
        /// The parameters of one product (proid).
        /// </summary>
        public List<MeetingParameters> GetData(object obj)
        {
            return GetData().Where(p => p.proid == Convert.ToInt32(obj)).ToList();
        }

        public List<MeetingParameters> GetData(IDialogParameters obj)
        {
            return null;
        }
    }
}
