/*
 * Builds an HTTP-backed connection for a key and URL and hands it back only if its Connect call
 * reports success.
 */
using System;
using System.Net.Sockets;
using System.Threading.Tasks;
using Mconsole.Commom.Communication.Interface;

namespace Mconsole.Commom.Communication.Http
{
    public class HttpChannelFactory : ICommChannelFactory
    {
        public Task<IConnection> ConnectAsync(string key, string connectionString, System.Threading.CancellationToken ct = default)
        {
            var ch = new HttpSession(key) { URL = connectionString };
            // Blocks on Connect and returns an already completed task; the cancellation token is
            // not consulted.
            var ok = ch.Connect().GetAwaiter().GetResult();
            if (!ok)
            {
                throw new InvalidOperationException($"连接GPS服务失败 {key}");
            }
            return Task.FromResult<IConnection>(ch);
        }
    }


}
