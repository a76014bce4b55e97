using DevOperate;
using Mconsole.Modules.Models.Common;
using System.Collections.Generic;
using System.Linq;

namespace Mconsole.Modules.ViewModels
{
    /// <summary>
    /// The meeting device the page manages: its code, its row in MainData.DevList and its host.
    /// </summary>
    public partial class DevManagementViewModel
    {
        private readonly DevMess _curMess = CSysMess.CurMess;
        private readonly DevRelatedInfo _curDevRel = CSysMess.CurDevRel;

        private string _curDevCode;
        public string CurDevCode
        {
            get => _curDevCode;
            set
            {
                _curDevCode = value;
                Info = MainData.DevList.FirstOrDefault(d => d.ID.ToString() == value);
            }
        }

        /// <summary>The device IDs already given (the rows of MainData.DevList), that a new ID is checked against.</summary>
        public Dictionary<int, DevCodeAndStatus> ListDevCodeAndStatus =>
            MainData.DevList.Select((d, i) => new { i, d }).ToDictionary(x => x.i, x => new DevCodeAndStatus { device_id = x.d.ID.ToString() });
    }

    public class DevCodeAndStatus
    {
        public string device_id { get; set; }
    }
}
