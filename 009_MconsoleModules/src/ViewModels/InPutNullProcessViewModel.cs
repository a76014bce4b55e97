using DevOperate;
using Mconsole.Modules.Models.Common;
using Prism.Ioc;
using Prism.Regions;
using System.Collections.Generic;
using System.Linq;

namespace Mconsole.Modules.ViewModels
{
    public class InPutNullProcessViewModel : ProcessViewModelBase
    {
        #region 属性

        private ProVu _VU;
        public ProVu VU { get => _VU; set => _VU = value; }
        #endregion
        public override void CreateData()
        {
            // The second delegate gives how many of them the device has (the bar's value).
            VU = new ProVu(() =>
            {
                List<ParamModel> pms = null;
                GetCurrentDevInfo(curMess, curDevRel, ref pms);
                // The filter keeps every entry, so this only copies the list; pms must be filled
                // by GetCurrentDevInfo or this throws.
                return pms.Where(p => { return true; }).ToList();
            }, () =>
            {
                return VU.ParamModels.Count;
            });
        }

        /// <summary>The input panel: the level tile has no panel of its own (no InPutNullView exists).</summary>
        public override string PanelName => "InPutView";
    }
}
