using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Mconsole.Modules.Framework;
using Mconsole.Modules.Models.Win;
using Mconsole.Services;

namespace Mconsole.Modules.ViewModels
{
    /// <summary>
    /// Whether the settings dialog holds unsaved changes, where they are stored, and the notice of
    /// changed device settings.
    /// </summary>
    public partial class DeviceInfoSettingViewModel
    {
        public DataState DataState { get; set; }

        public DataStore DataStoreHost { get; set; }

        public event Action<DeviceInfoModel> UpdataParameterChanged;
    }

    /// <summary>
    /// A setting sent to the device's web API (POST /api/setting at its address, port
    /// DeviceProxy.WebPort); the device's reply text, or null when it refused or was not reached.
    /// </summary>
    public static class DeviceSettingRequest
    {
        public static async Task<string> HttpSend(this Mconsole.Commom.Model.HttpResult result, string key, Dictionary<string, object> body)
        {
            HttpResponseMessage response = await DeviceProxy.Send(HttpMethod.Post, HttpHelper.Instance.GetIP(key), "/api/setting", body);
            result.Code = (int)response.StatusCode;
            result.Success = response.IsSuccessStatusCode;
            string text = await response.Content.ReadAsStringAsync();
            result.Data = text;
            return result.Success ? text : null;
        }
    }
}
