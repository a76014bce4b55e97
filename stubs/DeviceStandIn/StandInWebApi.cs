// Plain stand-in for the device's web API (part of the device, which can't be had here). On
// loopback only it answers POST /api/authentication: 200 with a token for its user name (when it
// asks for one) and password, 401 for anything else; POST /api/setting: a password change (type 0,
// the user name and old password must match) or a panel lock ("Lock": 1 locks, 2 unlocks), answered
// {"statu":"success"} or {"statu":"fail"}; POST /PASSWORD.INI resets the operation password.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Threading;

namespace DeviceStandIn
{
    public class StandInWebApi : IDisposable
    {
        public string UserName { get; set; } = "admin0";
        public string Password { get; set; } = "123456";
        /// <summary>The device checks the user name as well.</summary>
        public bool UsesUserName { get; set; }
        public int Port { get; private set; }
        public bool PanelLocked { get; private set; }
        public int OperatePasswordResets { get; private set; }

        HttpListener _listener;

        public void Start()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            Port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            _listener = new HttpListener();
            _listener.Prefixes.Add("http://127.0.0.1:" + Port + "/");
            _listener.Start();
            new Thread(Loop) { IsBackground = true }.Start();
        }

        void Loop()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try { context = _listener.GetContext(); }
                catch (Exception) { return; }
                string body = new StreamReader(context.Request.InputStream).ReadToEnd();
                int code = 404;
                string reply = "";
                if (context.Request.HttpMethod == "POST" && context.Request.Url.AbsolutePath == "/api/authentication")
                {
                    JsonElement login = JsonDocument.Parse(body).RootElement;
                    bool ok = login.GetProperty("Password").GetString() == Password && (!UsesUserName || login.GetProperty("UserName").GetString() == UserName);
                    code = ok ? 200 : 401;
                    reply = ok ? Guid.NewGuid().ToString("N") : "";
                }
                else if (context.Request.HttpMethod == "POST" && context.Request.Url.AbsolutePath == "/api/setting")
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
                else if (context.Request.HttpMethod == "POST" && context.Request.Url.AbsolutePath == "/PASSWORD.INI")
                {
                    OperatePasswordResets++;
                    code = 200;
                }
                context.Response.StatusCode = code;
                byte[] data = Encoding.UTF8.GetBytes(reply);
                context.Response.OutputStream.Write(data, 0, data.Length);
                context.Response.Close();
            }
        }

        public void Dispose()
        {
            _listener?.Close();
        }
    }
}
