using System.Threading;
using System.Threading.Tasks;

namespace Mconsole.Commom.Communication.Interface
{
    /// <summary>
    /// Takes a connection string such as the udp form above; ct defaults to CancellationToken.None.
    /// </summary>
    public interface ICommChannelFactory
    {
        /// <summary>
        /// 通过 “链接凭证” 连接设备
        /// 如：
        /// "udp://192.168.0.100:8013"
        /// 连接成功后在Factory内生成IConnection
        /// </summary>
        /// <param name="key">Result idkey</param>
        /// <param name="connectionString">连接设备凭证（一般是设备ip）</param>
        /// <returns></returns>
        Task<IConnection> ConnectAsync(string key, string connectionString,CancellationToken ct = default);
    }
}
