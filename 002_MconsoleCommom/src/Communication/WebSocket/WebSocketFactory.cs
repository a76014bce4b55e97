/*
 * Returns a WebSocketSession that holds only the given key, without opening any connection;
 * connectionString and the cancellation token are not read.
 */
using Mconsole.Commom.Communication.Interface;
using DevOperate;
using System.Threading;
using System.Threading.Tasks;

namespace Mconsole.Commom.Communication.WebSocket
{
    /// <summary>
    /// WebSocket连接工厂
    /// </summary>
    public class WebSocketFactory : ICommChannelFactory
    {
        /// <summary>
        /// 创建一个WebSocket连接
        /// </summary>
        /// <param name="key">唯一标识</param>
        /// <param name="connectionString">连接字符串</param>
        /// <param name="ct">取消令牌</param>
        /// <returns></returns>
        public async Task<IConnection> ConnectAsync(string key, string connectionString, CancellationToken ct = default)
        {
            WebSocketSession connection = new WebSocketSession()
            {
                Key = key
            };
            // The method awaits nothing, so the task it returns is already complete.
            return connection;
        }
    }
}
