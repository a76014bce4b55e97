using Newtonsoft.Json;

namespace Mconsole.Commom.Model
{
    /// <summary>
    /// Reply of a web request: success flag, message, status code and data.
    /// </summary>
    public class HttpResult
    {
        public bool Success { get; set; }

        public string Message { get; set; }

        public int Code { get; set; }

        public object Data { get; set; }

        /// <summary>
        /// Reads a JSON reply; an empty one is a failure.
        /// </summary>
        public static HttpResult FromJson(string json)
        {
            return string.IsNullOrWhiteSpace(json) ? new HttpResult { Message = "No reply" } : JsonConvert.DeserializeObject<HttpResult>(json);
        }
    }
}
