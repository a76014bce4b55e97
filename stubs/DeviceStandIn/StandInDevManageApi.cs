// Plain stand-in for the meeting hosts' HTTP device-management API (part of the device, which
// can't be had here). On loopback only: GET /api/devices lists the devices it holds (type=USB_RELAY:
// the hosts); POST /api/devices/pair_mode sets a device's display pairing (errcode 1 when it holds no
// such device); POST /api/devices/stop_usb and /api/devices/group are kept in the order they come.
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text.Json;

namespace DeviceStandIn
{
    public class StandInDevManageApi : StandInHttp
    {
        public class Device
        {
            public string dev_guid { get; set; }
            public string type { get; set; }
            public string username { get; set; } = "-";
            public string usb_device_type { get; set; }
            /// <summary>0 offline, 1 online.</summary>
            public int status { get; set; } = 1;
            /// <summary>0 single, 1 different.</summary>
            public int pair_mode { get; set; } = 1;
        }

        public List<Device> Devices { get; } = new List<Device>();
        /// <summary>The stop_usb and group commands: path, then the request body.</summary>
        public ConcurrentQueue<string> Commands { get; } = new ConcurrentQueue<string>();

        protected override (int code, string reply) Answer(HttpListenerRequest request, string body)
        {
            string path = request.Url.AbsolutePath;
            string reply;
            lock (Devices)
            {
                if (request.HttpMethod == "GET" && path == "/api/devices")
                    reply = JsonSerializer.Serialize(Devices.Where(d => request.QueryString["type"] != "USB_RELAY" || d.type == "host"));
                else if (path == "/api/devices/pair_mode")
                {
                    JsonElement set = JsonDocument.Parse(body).RootElement;
                    Device device = Devices.FirstOrDefault(d => d.dev_guid == set.GetProperty("dev_guid").GetString());
                    if (device != null)
                        device.pair_mode = set.GetProperty("pair_mode").GetInt32();
                    reply = "{\"errcode\":" + (device == null ? 1 : 0) + "}";
                }
                else
                {
                    Commands.Enqueue(path + " " + body);
                    reply = "{\"errcode\":0}";
                }
            }
            return (200, reply);
        }
    }
}
