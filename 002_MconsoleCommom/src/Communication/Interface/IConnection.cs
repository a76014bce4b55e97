/*
 * Defines one device link over TCP or UDP. Connect is the factory's callback while connecting, and
 * Send pushes a DataFrame and reports success as a bool. DataReceived hands over incoming frames
 * with a string, and Disconnected signals the end. Being IDisposable, the link must also be
 * released by whoever owns it.
 */
using DevOperate;
using System;
using System.Threading.Tasks;

namespace Mconsole.Commom.Communication.Interface
{
    public interface IConnection : IDisposable
    {
        /// <summary>
        /// 与当前连接类型(tcp\udp)相关的URL(目前udp_ip,tcp_ip&port两种)
        /// </summary>
        string URL { get; set; }
        event Action<string,DataFrame> DataReceived;
        event EventHandler Disconnected;
        string ConnectionToken { get; }
        bool IsConnected { get; }
        Task<bool> Send(DataFrame data);

        /// <summary>
        /// 供IConnetionChannelFactory在实现连接时回调
        /// </summary>
        /// <returns></returns>
        Task<bool> Connect();
        void Disconnect();
    }
}
