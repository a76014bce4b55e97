/*
 * Static relay for meeting device notifications: each method raises its matching static event with
 * the given arguments and does nothing when no handler is attached.
 */
using DevOperate;
using System;

namespace Mconsole.Modules.Models.Meeting
{
    public static class MeetingHelper
    {
        /// <summary>
        /// Handlers stay referenced by these static events until they are removed.
        /// </summary>
        public static event Action<string, string, int> OnDevPresetsChanged;

        /// <summary>
        /// 会议设备修改预设值
        /// </summary>
        public static void DevPresetsChanged(string type, string value, int index = 0)
        {

            // index defaults to 0 when the caller omits it.
            OnDevPresetsChanged?.Invoke(type, value, index);

        }

        public static event Action<bool, string> OnWirelessMicPairing;

        /// <summary>
        /// 无线MIC配对
        /// </summary>
        public static void WirelessMicPairing(bool PairingCancelled, string key)
        {
            OnWirelessMicPairing?.Invoke(PairingCancelled, key);
        }


        /// <summary>
        /// 设备模式修改事件
        /// </summary>
        public static event Action<string, PairMode> PairModeChangedEvent;

        public static void PairModeChanged(string key, PairMode pairMode)
        {
            PairModeChangedEvent?.Invoke(key, pairMode);
        }

    }

}
