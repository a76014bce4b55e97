using AppHelper;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using Xunit;

namespace Mconsole.Tests.AppHelper
{
    public class HttpHelperTests
    {
        /// <summary>A UI thread blocked in the call: nothing posted to its context runs.</summary>
        class BlockedContext : SynchronizationContext
        {
            public override void Post(SendOrPostCallback d, object state) { }
        }

        [Fact]
        public void SyncGetOnABlockedUiContextReturnsTheReply()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var server = Task.Run(() =>
            {
                using (var client = listener.AcceptTcpClient())
                {
                    var stream = client.GetStream();
                    stream.Read(new byte[4096], 0, 4096);
                    var reply = System.Text.Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: 2\r\nConnection: close\r\n\r\nok");
                    stream.Write(reply, 0, reply.Length);
                }
            });
            string result = null;
            var caller = new Thread(() =>
            {
                SynchronizationContext.SetSynchronizationContext(new BlockedContext());
                result = HttpHelper.Get($"http://127.0.0.1:{((IPEndPoint)listener.LocalEndpoint).Port}/");
            }) { IsBackground = true };
            caller.Start();
            bool returned = caller.Join(5000);
            listener.Stop();

            Assert.True(returned);
            Assert.Equal("ok", result);
        }
    }
}
