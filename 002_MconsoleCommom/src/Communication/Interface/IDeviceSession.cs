using System;
using DevOperate;

namespace Mconsole.Commom.Communication.Interface
{
    public interface IDeviceSession : IDisposable
    {
        /// <summary>
        /// DeviceId is read-only; the URL changes through UpdateUrl instead.
        /// </summary>
        string DeviceId { get; }
        void EnqueueSend(DataFrame packet);   // UI -> Device
        event Action<string, DataFrame> PacketReceived; // Device -> UI
        void UpdateUrl(string url);           // 连接 URL 动态切换
    }
}
