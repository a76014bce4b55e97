/*
 * Acts as a request-response connection over HTTP GET. Connect only sets a flag, with no network
 * call. Each Send opens a new HttpClient with a 10-second timeout and requests URL. The frame is
 * used only for its command name in the log and is not sent. The response is Base64 text decoded
 * to UTF-8 JSON, parsed into a ReceiveModel, and its Data bytes are turned back into a DataFrame
 * that is raised through DataReceived with the model's Key. Every failure is logged and turned
 * into a false return, which DeviceSession treats as a signal to re-queue the frame.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading;
using System.Text;
using System.Threading.Tasks;
using DevOperate;
using Mconsole.Commom.AppHelper;
using Mconsole.Commom.Communication.Interface;
using Mconsole.Commom.Communication.Model;
using Newtonsoft.Json;

namespace Mconsole.Commom.Communication.Http
{
    public class HttpSession : IConnection, IDisposable
    {
        public string ConnectionToken
        {
            get { return _connectionToken; }
        }

        public bool IsConnected
        {
            get { return _isConnected; }
        }

        public event Action<string, DataFrame> DataReceived;
        public event EventHandler Disconnected;

        public string URL { get; set; }

        private string _connectionToken;
        private bool _isConnected;

        /// <summary>
        /// The key is not stored; _connectionToken is not assigned anywhere in this class, so
        /// ConnectionToken stays null.
        /// </summary>
        public HttpSession(string key)
        {
        }

        /// <summary> 尝试建立HTTP连接</summary>
        public Task<bool> Connect()
        {
            try
            {
                // Nothing inside the try can throw, so the catch branch that returns false is not
                // reached by this code.
                if (_isConnected)
                {
                    return Task.FromResult(true);
                }
                _isConnected = true;
                return Task.FromResult(true);
            }
            catch (Exception ex)
            {
                _isConnected = false;

                Loghelper.Info_All(URL + "|Connect failed: " + ex.Message);
                return Task.FromResult(false);
            }
        }

        /// <summary>
        /// Returns true only when the GET, both decoding steps and the DataReceived callback all
        /// succeed.
        /// </summary>
        public async Task<bool> Send(DataFrame data)
        {
            Stopwatch sw = Stopwatch.StartNew();
            string response;
            try
            {
                string cmd = data.CmdNet.ToString();
                string send_result = $"Send {cmd} ==> {URL}";
                // A new client per call means no connection reuse between sends; the 10-second
                // timeout applies to the whole GET.
                using (var client = new HttpClient
                {
                    Timeout = TimeSpan.FromSeconds(10)
                })
                {
                    response = await client.GetStringAsync(URL);
                }
                sw.Stop();
                send_result += $"===>  Receive [ElapsedMs:{sw.ElapsedMilliseconds}ms]";
                Loghelper.Info_NET(send_result);
                // Expects the body to be Base64 of UTF-8 JSON; malformed Base64 or JSON throws and
                // falls into the general catch.
                var returnVal = Encoding.UTF8.GetString(Convert.FromBase64String(response));
                ReceiveModel _rc = JsonConvert.DeserializeObject<ReceiveModel>(returnVal);
                // Invoked without a null check, so DataReceived must have a subscriber
                // (DeviceSession attaches one in its constructor). Otherwise the call throws and
                // Send returns false.
                DataReceived(_rc.Key, DataFrame.DeserializeFromBytes(_rc.Data));
                return true;

            }
            catch (HttpRequestException httpEx)
            {
                sw.Stop();
                Loghelper.Info_NET($"HTTP Request Error [ElapsedMs:{sw.ElapsedMilliseconds}ms]");
            }
            catch (TaskCanceledException timeoutEx)
            {
                // HttpClient reports its timeout as a TaskCanceledException, so this branch covers
                // timeouts.
                sw.Stop();
                Loghelper.Info_NET($"Request Timeout [ElapsedMs:{sw.ElapsedMilliseconds}ms]");
            }
            catch (Exception ex)
            {
                sw.Stop();
                Loghelper.Info_NET($"General Error [ElapsedMs:{sw.ElapsedMilliseconds}ms]");
            }
            return false;

        }

        /// <summary> 断开当前连接</summary>
        public void Disconnect()
        {
            try
            {
                // The early return still runs the finally block below.
                if (!_isConnected) return;

            }
            catch (Exception ex)
            {
                Loghelper.Info_All(URL + "|Disconnect error: " + ex.Message);
            }
            finally
            {
                // Clears the flag whether or not the session was connected, so a later Connect
                // sets it again.
                _isConnected = false;
                GC.SuppressFinalize(this);
            }
        }

        public void Dispose()
        {
            Disconnect();

        }
    }
}
