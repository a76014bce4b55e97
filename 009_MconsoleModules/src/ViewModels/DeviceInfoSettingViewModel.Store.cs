using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Mconsole.Modules.Framework;
using Mconsole.Modules.Models.Win;
using Mconsole.Services;
using Newtonsoft.Json;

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
        private static readonly HttpClient _http = new HttpClient { Timeout = TimeSpan.FromSeconds(5) };

        public static async Task<string> HttpSend(this Mconsole.Commom.Model.HttpResult result, string key, Dictionary<string, object> body)
        {
            string url = "http://" + HttpHelper.Instance.GetIP(key) + ":" + DeviceProxy.WebPort + "/api/setting";
            HttpResponseMessage response = await _http.PostAsync(url, new StringContent(JsonConvert.SerializeObject(body), Encoding.UTF8, "application/json"));
            result.Code = (int)response.StatusCode;
            result.Success = response.IsSuccessStatusCode;
            string text = await response.Content.ReadAsStringAsync();
            result.Data = text;
            return result.Success ? text : null;
        }
    }
}
