/*
 * Disposable session identified by DeviceId: EnqueueSend takes outgoing frames, PacketReceived
 * raises incoming ones, and UpdateUrl takes a new URL string.
 */
using System;
using System.Collections.Concurrent;
using DevOperate;
using Mconsole.Commom.Communication.NetworkModule.CT_AES;
using Mconsole.Commom.Models;

namespace Mconsole.Commom.Communication.Interface;

public interface IDeviceSession : IDisposable
{
	string DeviceId { get; }

	void EnqueueSend(DataFrame packet);

	event Action<string, DataFrame> PacketReceived;

	void UpdateUrl(string url);
}
