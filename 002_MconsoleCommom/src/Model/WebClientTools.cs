using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace Mconsole.Commom.Model
{
    /// <summary>
    /// Posts a command to the device software's web service and returns the reply text.
    /// </summary>
    public static class WebClientTools
    {
        /// <summary>
        /// Address of the web service (a setting; this machine unless set).
        /// </summary>
        public static string Url { get; set; } = "http://127.0.0.1/api";

        static readonly HttpClient Client = new HttpClient { Timeout = TimeSpan.FromSeconds(5) };

        public static async Task<string> NetPost(Dictionary<string, object> parameters)
        {
            var content = new StringContent(JsonConvert.SerializeObject(parameters), Encoding.UTF8, "application/json");
            using (var response = await Client.PostAsync(Url, content))
                return await response.Content.ReadAsStringAsync();
        }
    }
}
