using DevOperate;
using Mconsole.Commom.Model;
using Mconsole.Modules;
using Newtonsoft.Json;
using Prism.Events;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace Mconsole.Services
{
    /// <summary>
    /// The current device's web API (at its address, port WebPort) and its link, with the lock
    /// settings it reported.
    /// </summary>
    public class DeviceProxy
    {
        private static readonly HttpClient _http = new HttpClient { Timeout = TimeSpan.FromSeconds(5) };
        private readonly IEventAggregator _eventAggregator;

        /// <summary>Port of the devices' web API (a setting).</summary>
        public static int WebPort { get; set; } = 80;

        /// <summary>The device asks for a user name beside the password.</summary>
        public bool LockUserName { get; set; }

        /// <summary>Longest RFID card ID the device takes (0: none given).</summary>
        public int LockMaxUIDLength { get; set; }

        public DeviceProxy(IEventAggregator eventAggregator)
        {
            _eventAggregator = eventAggregator;
        }

        /// <summary>The web API's address of the device at ip.</summary>
        internal static string WebAddress(string ip) => "http://" + ip + ":" + WebPort;

        /// <summary>A request to the web API of the device at ip, with body as JSON when given.</summary>
        internal static Task<HttpResponseMessage> Send(System.Net.Http.HttpMethod method, string ip, string path, object body)
        {
            HttpRequestMessage request = new HttpRequestMessage(method, WebAddress(ip) + path);
            if (body != null)
                request.Content = new StringContent(JsonConvert.SerializeObject(body), Encoding.UTF8, "application/json");
            return _http.SendAsync(request);
        }

        /// <summary>
        /// Sends a request with a JSON body; Code is the HTTP status (500 when the device does not
        /// answer), Data the reply's text.
        /// </summary>
        public async Task<HttpResult> SendRequest(DevOperate.HttpMethod method, string path, Dictionary<string, object> body)
        {
            try
            {
                HttpResponseMessage response = method == DevOperate.HttpMethod.POST
                    ? await Send(System.Net.Http.HttpMethod.Post, CSysMess.CurDevRel?.ip, path, body)
                    : await Send(System.Net.Http.HttpMethod.Get, CSysMess.CurDevRel?.ip, path, null);
                return new HttpResult { Code = (int)response.StatusCode, Success = response.IsSuccessStatusCode, Data = await response.Content.ReadAsStringAsync() };
            }
            catch (Exception ex)
            {
                return new HttpResult { Code = 500, Message = ex.Message };
            }
        }

        /// <summary>
        /// Queues the unlock on the current device's link; the device's ack is published as
        /// DataReceive_UnLockAckEvents.
        /// </summary>
        public void Send(DevLock_UnLockSend unlock)
        {
            DevOperateRelevantMethod link = DevOperateRelevantMethod.Instance;
            Action<string, object> acked = null;
            acked = (key, bas) =>
            {
                link.ReceiveBLL.DevWriteBack_Event -= acked;
                _eventAggregator.GetEvent<DataReceive_UnLockAckEvents>().Publish(key, new DeviceLock_UnlockAck { Ack = 0 });
            };
            link.ReceiveBLL.DevWriteBack_Event += acked;
            if (!link.SendBlock(CSysMess.CurDevRel, unlock, CFunIndex.FUN_DEVICE_UNLOCK_SET))
            {
                link.ReceiveBLL.DevWriteBack_Event -= acked;
                throw new InvalidOperationException("The device is not connected.");
            }
        }
    }
}
