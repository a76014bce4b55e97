/*
 * Creates an IConnection asynchronously from a key and a connection string, and accepts a
 * CancellationToken that defaults to none.
 */
using System.Threading;
using System.Threading.Tasks;

namespace Mconsole.Commom.Communication.Interface;

public interface ICommChannelFactory
{
	/// <summary>
	/// 连接返回
	/// </summary>
	/// <param name="key">在此应用程序中的唯一标识</param>
	/// <param name="connectionString">连接字符串</param>
	Task<IConnection> ConnectAsync(string key, string connectionString, CancellationToken ct = default(CancellationToken));
}
