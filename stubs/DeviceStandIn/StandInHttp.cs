// Base of the device's plain HTTP stand-ins: an HttpListener on a free loopback port that answers
// each request with what the derived stand-in's Answer returns.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace DeviceStandIn
{
    public abstract class StandInHttp : IDisposable
    {
        public int Port { get; private set; }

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

        /// <summary>The status code and body answering one request.</summary>
        protected abstract (int code, string reply) Answer(HttpListenerRequest request, string body);

        void Loop()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try { context = _listener.GetContext(); }
                catch (Exception) { return; }
                string body = new StreamReader(context.Request.InputStream).ReadToEnd();
                (int code, string reply) = Answer(context.Request, body);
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
