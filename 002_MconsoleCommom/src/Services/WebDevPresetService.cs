/*
 * Loads a preset through a web service instead of a direct link. It looks up the device's IP
 * address by its id, builds the preset frame locally and hands it to the IWebDevIOControl
 * registered as "Change". Failures come back as a Result with Flag 1 and a message rather than as
 * exceptions.
 */
using AppHelper;
using DevOperate;
using DevOperate.Interfaces;
using Mconsole.Commom.Common;
using Mconsole.Commom.Interface;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace Mconsole.Commom.Services {
    public class WebDevPresetService : IWebDevPreset {

        /// <summary>
        /// 通过接口加载预设
        /// </summary>
        /// <param name="index">预设号</param>
        /// <param name="key"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public async Task<DevOperate.Interfaces.IResult> LoadPreset(int index, string key) {
            var result = new Result();

            try {
                Dictionary<string, object> keyValues = new Dictionary<string, object>() { { "id", key } };
                var httpResult = await NetHelper.Web_GetReAsync("Network", "Device/GetIPAddressByDeviceId", Tools.GetSetValue("resourceUrl-Http"), keyValues);
                // A failed lookup or an empty address stops the method before any frame is built.
                if (!httpResult.Flag || string.IsNullOrEmpty(httpResult.Data)) {
                    result.Flag = 1;
                    result.Message = httpResult.Message;
                    return result;
                }
                var IpAddress = httpResult.Data;
                // Only the first frame is sent. An empty frame list makes First throw, and the
                // catch turns that into a Flag 1 result.
                DataFrame frame = AppConfig.Current().mdevMess[key].GetDevFac().WritePreSetParam(index).First();
                result = await ApplicationService.Container.Resolve<IWebDevIOControl>("Change").APICommunication(key, IpAddress, frame);
            }
            catch (Exception ex) {
                result.Flag = 1;
                result.Message = ex.Message;
            }
            return result;
        }
    }
}
