using System;
using System.Collections.Generic;

namespace TeltaRex.Events
{
    /// <summary>
    /// Events between the tool's screens: a device's progress and message, and the keys of the
    /// devices selected in the tree.
    /// </summary>
    public static class TooLEventHelper
    {
        public static event Action<string, float?> DeviceProgressEvent;

        public static event Func<List<string>> GetSelectItemEvent;

        public static event Action<string, string> AddMessageEvent;

        public static void DeviceProgressEvent_Invoke(string key, float? value)
        {
            DeviceProgressEvent?.Invoke(key, value);
        }

        /// <summary>
        /// The selected keys, or an empty list when no tree listens.
        /// </summary>
        public static List<string> GetSelectItemEvent_Invoke()
        {
            return GetSelectItemEvent?.Invoke() ?? new List<string>();
        }

        public static void AddMessageEvent_Invoke(string key, string msg)
        {
            AddMessageEvent?.Invoke(key, msg);
        }
    }
}
