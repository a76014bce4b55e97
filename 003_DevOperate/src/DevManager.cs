using System;
using System.Collections.Concurrent;
using System.Collections.Generic;

namespace DevOperate
{
    public enum EnumDevConnectState
    {
        Connect,
        Disconnect
    }

    /// <summary>
    /// The network devices the search found, under their key (the module's MAC).
    /// </summary>
    public static class DevManager
    {
        private static readonly ConcurrentDictionary<string, NetDev> _devices = new ConcurrentDictionary<string, NetDev>();

        /// <summary>
        /// A device connected or dropped; a dropped one leaves the list until the search finds it again.
        /// </summary>
        public static Action<EnumDevConnectState, NetDev> HanldDevConnect { get; set; } = (state, dev) =>
        {
            if (state == EnumDevConnectState.Disconnect)
                _devices.TryRemove(dev.Key, out _);
        };

        public static void AddDevice(NetDev dev) => _devices[dev.Key] = dev;

        public static IEnumerable<NetDev> GetDevices() => _devices.Values;

        public static NetDev GetDevice(string key) => key != null && _devices.TryGetValue(key, out NetDev dev) ? dev : null;
    }

    public static class NetDevKeyExtensions
    {
        extension(NetDev dev)
        {
            /// <summary>The module's MAC, falling back on its address.</summary>
            public string Key => string.IsNullOrEmpty(dev.MAC) ? dev.IP : dev.MAC;
            /// <summary>The module's name (its configuration), else its address.</summary>
            public string DeviceName => dev.hwConfig?.szModulename?.Length > 0 ? dev.hwConfig.szModulenameText.TrimEnd('\0') : dev.IP;
        }
    }
}
