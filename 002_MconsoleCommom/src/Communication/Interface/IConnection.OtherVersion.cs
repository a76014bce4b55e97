/*
 * Disposable connection contract: Connect and Send return bool asynchronously, Disconnect is
 * synchronous, and received frames and disconnection are reported through events.
 */
using System;
using System.Threading.Tasks;
using DevOperate;
using Mconsole.Commom.Models;

namespace Mconsole.Commom.Communication.Interface;

public interface IConnection : IDisposable
{
	string ConnectionToken { get; }

	bool IsConnected { get; }

	string URL { get; set; }

	event Action<string, DataFrame> DataReceived;

	event EventHandler Disconnected;

	Task<bool> Send(DataFrame data);

	Task<bool> Connect();

	void Disconnect();
}
