using DevOperate;
using System.Collections.Generic;
using System.Linq;

namespace Mconsole.Modules.ViewModels
{
    public partial class ProcessViewModelBase
    {
        /// <summary>The parameter definitions this tile's process reads.</summary>
        public List<ParamModel> ParamModels { get; set; } = new List<ParamModel>();

        protected DevMess curMess => CurMess;
        protected DevRelatedInfo curDevRel => CurDevRel;

        /// <summary>The device's definitions (rel.defobj) of the tile's ParamModels, by name.</summary>
        protected void GetCurrentDevInfo(DevMess mess, DevRelatedInfo rel, ref List<ParamModel> pms)
        {
            HashSet<string> names = new HashSet<string>(ParamModels.Select(p => p.parmname));
            pms = (rel?.defobj ?? new List<ParamModel>()).Where(p => names.Contains(p.parmname)).ToList();
        }
    }
}
