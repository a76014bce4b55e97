/*
 * Tests HttpHelper against a raw TCP listener on the loopback address that plays the HTTP server.
 * The first test calls the synchronous Get from a thread whose synchronization context never runs
 * posted work, and expects the reply within five seconds. The Upload helper reads a request up to
 * the multipart closing boundary, answers "ok" and returns the body. The upload test uses it to
 * check the part name sent by both UploadFileAsync overloads.
 */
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
            /// <summary>
            /// Post drops the callback, so any continuation that tries to resume on this context
            /// never runs.
            /// </summary>
            public override void Post(SendOrPostCallback d, object state) { }
        }

        [Fact]
        public void SyncGetOnABlockedUiContextReturnsTheReply()
        {
            // Port 0 lets the system pick a free port; the URL reads it back from LocalEndpoint.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var server = Task.Run(() =>
            {
                using (var client = listener.AcceptTcpClient())
                {
                    var stream = client.GetStream();
                    // One read takes the request before the reply; Content-Length 2 matches the
                    // body "ok".
                    stream.Read(new byte[4096], 0, 4096);
                    var reply = System.Text.Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: 2\r\nConnection: close\r\n\r\nok");
                    stream.Write(reply, 0, reply.Length);
                }
            });
            string result = null;
            // The call runs on its own background thread so that a hang shows up as a failed Join
            // and not as a stuck test run.
            var caller = new Thread(() =>
            {
                // The context is set before the call so the helper sees BlockedContext as the
                // current context.
                SynchronizationContext.SetSynchronizationContext(new BlockedContext());
                result = HttpHelper.Get($"http://127.0.0.1:{((IPEndPoint)listener.LocalEndpoint).Port}/");
            }) { IsBackground = true };
            caller.Start();
            // Join gives false if the thread is still running after 5000 ms.
            bool returned = caller.Join(5000);
            listener.Stop();

            Assert.True(returned);
            Assert.Equal("ok", result);
        }

        /// <summary>Runs the upload against a loopback server and returns the request it read.</summary>
        static string Upload(System.Func<string, Task<string>> upload)
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var server = Task.Run(() =>
            {
                using (var client = listener.AcceptTcpClient())
                {
                    var stream = client.GetStream();
                    var text = new System.Text.StringBuilder();
                    var buffer = new byte[4096];
                    // A multipart body ends with its boundary followed by "--\r\n", so reading
                    // stops there.
                    while (!text.ToString().EndsWith("--\r\n"))
                        text.Append(System.Text.Encoding.ASCII.GetString(buffer, 0, stream.Read(buffer, 0, buffer.Length)));
                    var reply = System.Text.Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: 2\r\nConnection: close\r\n\r\nok");
                    stream.Write(reply, 0, reply.Length);
                    return text.ToString();
                }
            });
            // Result blocks until the upload task ends, then the reply body is checked.
            Assert.Equal("ok", upload($"http://127.0.0.1:{((IPEndPoint)listener.LocalEndpoint).Port}/").Result);
            listener.Stop();
            // Cutting at the first blank line drops the request line and headers and keeps the
            // body.
            return server.Result.Substring(server.Result.IndexOf("\r\n\r\n"));
        }

        [Fact]
        public void UploadsNameTheFilePartFile()
        {
            var file = System.IO.Path.GetTempFileName();
            System.IO.File.WriteAllText(file, "data");
            Assert.Contains("name=file", Upload(url => HttpHelper.Instance.UploadFileAsync(url, file)));
            // Same check for the overload that takes a progress reporter.
            Assert.Contains("name=file", Upload(url => HttpHelper.Instance.UploadFileAsync(url, file, new System.Progress<int>())));
        }
    }
}
