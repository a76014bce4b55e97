using System.Collections.Generic;
using Mconsole.Commom.Interface;
using DevOperate;
using Prism.Services.Dialogs;
namespace Mconsole.Commom.DAL
{
    /// <summary>
    /// Every overload returns null regardless of its argument, so callers need a null check before
    /// using the result.
    /// </summary>
    public class MeetingDAL : IDataAccess<MeetingParameters>
    {
        public List<MeetingParameters> GetData()
        {
            return null;
        }

        public List<MeetingParameters> GetData(object obj)
        {
            return null;
        }

        public List<MeetingParameters> GetData(IDialogParameters obj)
        {
            return null;
        }
    }
}
