using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;

namespace DevOperate
{
    /// <summary>
    /// The devices the console has opened, each device's data under its serial number.
    /// </summary>
    public static class AppDev
    {
        public static ConcurrentDictionary<string, DevMess> DeviceInfoList { get; } = new ConcurrentDictionary<string, DevMess>();

        /// <summary>
        /// Place of the current device (CSysMess.CurMess) in DeviceInfoList, -1 when it is not there.
        /// </summary>
        public static int CurrentDevIndex => DeviceInfoList.Values.ToList().IndexOf(CSysMess.CurMess);

        /// <summary>
        /// One parameter model per module of the device with this GUID, named (parmname) after the module.
        /// </summary>
        public static List<ParamModel> GetParamModels(string guid)
        {
            List<ModIndexModel> rows = CSysMess.GetDevRelatedInfoForGUID(guid)?.ModuleRows ?? new List<ModIndexModel>();
            return rows.Where(m => m.enable != "0").Select(m => m.module).Distinct().Select(m => new ParamModel { module = m, parmname = m }).ToList();
        }
    }
}
