using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using static Calvonia.Modules.Models.Meeting.MeetingDataBase;

namespace Mconsole.Modules.Models.Meeting
{
    /// <summary>Which devices the list holds: all, or the USB relays (the hosts' USB slots).</summary>
    public enum SingleType
    {
        ALL,
        USB_RELAY,
    }

    /// <summary>A connected device as the management API lists it.</summary>
    public class MeetingDevice
    {
        public string dev_guid { get; set; }
        /// <summary>host, display, ...</summary>
        public string type { get; set; }
        /// <summary>The signed-in user; "-" when none.</summary>
        public string username { get; set; }
        public string usb_device_type { get; set; }
        public dev_status status { get; set; }
        public PairMode pair_mode { get; set; }
    }

    public static class Errcode
    {
        public enum HttpErrcode
        {
            OK = 0,
            /// <summary>The device named is not known to the device asked.</summary>
            SN_NON_EIXST = 1,
        }
    }

    /// <summary>The management API's answer to a command.</summary>
    public class ApiResult
    {
        public Errcode.HttpErrcode errcode { get; set; }
    }

    /// <summary>
    /// The device's HTTP management API: lists the connected devices, sets a host's display
    /// pairing, stops a USB slot and groups hosts. BaseAddress is a setting (this machine by default).
    /// </summary>
    public class DevManageApi
    {
        public static DevManageApi Instance { get; } = new DevManageApi();

        public static string BaseAddress { get; set; } = "http://127.0.0.1:8090/";

        private static readonly HttpClient Client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };

        public List<MeetingDevice> ConnectedDevList(SingleType type = SingleType.ALL) =>
            JsonConvert.DeserializeObject<List<MeetingDevice>>(Send(HttpMethod.Get, "api/devices?type=" + type, null));

        public ApiResult pairMode(string guid, DevOperate.devcode[] codes, PairMode mode) =>
            Post("api/devices/pair_mode", new { dev_guid = guid, codes = codes.Select(c => c.devGuid).ToArray(), pair_mode = mode });

        public Task<ApiResult> pairModeAsync(string guid, DevOperate.devcode[] codes, PairMode mode) => Task.Run(() => pairMode(guid, codes, mode));

        /// <summary>Stops the USB slot name of the device.</summary>
        public ApiResult stopUsb(string guid, string name) => Post("api/devices/stop_usb", new { dev_guid = guid, name });

        public Task<ApiResult> stopUsbAsync(string guid, string name) => Task.Run(() => stopUsb(guid, name));

        /// <summary>Runs the group operation op (secinsert, unsetgroup) on the host with the hosts' force code.</summary>
        public ApiResult group(string guid, string force, string op) => Post("api/devices/group", new { dev_guid = guid, force, op });

        private static ApiResult Post(string path, object body) =>
            JsonConvert.DeserializeObject<ApiResult>(Send(HttpMethod.Post, path, JsonConvert.SerializeObject(body)));

        private static string Send(HttpMethod method, string path, string body)
        {
            var request = new HttpRequestMessage(method, new Uri(new Uri(BaseAddress), path));
            if (body != null)
                request.Content = new StringContent(body, Encoding.UTF8, "application/json");
            using HttpResponseMessage response = Client.Send(request);
            response.EnsureSuccessStatusCode();
            return response.Content.ReadAsStringAsync().Result;
        }
    }

    /// <summary>Meeting control commands sent to a host.</summary>
    public static class ControlCommunication
    {
        public static Task GroupAsync(string guid, string force, string op) => Task.Run(() => DevManageApi.Instance.group(guid, force, op));
    }
}
