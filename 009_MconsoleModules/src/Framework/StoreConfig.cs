using System;

namespace Mconsole.Modules.Framework
{
    /// <summary>
    /// Notices about the stored circuit of the current device.
    /// </summary>
    public static partial class StoreConfig
    {
        /// <summary>
        /// A block (its keyword) of a channel was cleared.
        /// </summary>
        public static event Action<string, string> CircuitCleaning;

        public static void CircuitCleaningInvoke(string key, string channel)
        {
            CircuitCleaning?.Invoke(key, channel);
        }
    }
}
