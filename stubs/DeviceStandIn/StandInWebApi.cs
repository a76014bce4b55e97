// Plain stand-in for the device's web API (part of the device, which can't be had here). On
// loopback only it answers POST /api/authentication: 200 with a token for its user name (when it
// asks for one) and password, 401 for anything else; POST /api/setting: a password change (type 0,
// the user name and old password must match) or a panel lock ("Lock": 1 locks, 2 unlocks), answered
// {"statu":"success"} or {"statu":"fail"}; POST /PASSWORD.INI resets the operation password.
using System;
using System.Net;
using System.Text.Json;

namespace DeviceStandIn
{
    public class StandInWebApi : StandInHttp
    {
        public string UserName { get; set; } = "admin0";
        public string Password { get; set; } = "123456";
        /// <summary>The device checks the user name as well.</summary>
        public bool UsesUserName { get; set; }
        public bool PanelLocked { get; private set; }
        public int OperatePasswordResets { get; private set; }

        protected override (int code, string reply) Answer(HttpListenerRequest request, string body)
        {
            int code = 404;
            string reply = "";
            if (request.HttpMethod == "POST" && request.Url.AbsolutePath == "/api/authentication")
            {
                JsonElement login = JsonDocument.Parse(body).RootElement;
                bool ok = login.GetProperty("Password").GetString() == Password && (!UsesUserName || login.GetProperty("UserName").GetString() == UserName);
                code = ok ? 200 : 401;
                reply = ok ? Guid.NewGuid().ToString("N") : "";
            }
            else if (request.HttpMethod == "POST" && request.Url.AbsolutePath == "/api/setting")
            {
                JsonElement setting = JsonDocument.Parse(body).RootElement;
                bool ok = true;
                if (setting.TryGetProperty("Lock", out JsonElement lockSet))
                    PanelLocked = lockSet.GetInt32() == 1;
                else if ((ok = setting.GetProperty("username").GetString() == UserName && setting.GetProperty("oldpwd").GetString() == Password))
                    Password = setting.GetProperty("newpwd").GetString();
                code = 200;
                reply = ok ? "{\"statu\":\"success\"}" : "{\"statu\":\"fail\"}";
            }
            else if (request.HttpMethod == "POST" && request.Url.AbsolutePath == "/PASSWORD.INI")
            {
                OperatePasswordResets++;
                code = 200;
            }
            return (code, reply);
        }
    }
}
