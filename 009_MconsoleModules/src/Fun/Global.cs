using DevOperate;
using Mconsole.Modules.ViewModels;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;

namespace Mconsole.Modules.Fun
{
    /// <summary>
    /// State the console's screens share: the home screen's height and the channel keys of the
    /// current device.
    /// </summary>
    public static class Global
    {
        public static double Height { get; set; }

        public static List<string> keylist { get; set; } = new List<string>();

        /// <summary>The data of the device the console shows.</summary>
        public static DevMess deskModel => CSysMess.CurMess;
    }

    public static class DataHandle
    {
        public static int GetListCount(List<string> list) => list?.Count ?? 0;

        /// <summary>The first channel key of the given type in the list ("" when there is none).</summary>
        public static string GetOutputKey(List<string> list, Enum_Channel_Type type) =>
            list?.FirstOrDefault(key => key.StartsWith(type.ToString())) ?? string.Empty;

        /// <summary>The icon of a channel type's panel: no icon ships, so a blank placeholder.</summary>
        public static Geometry GetBrush(Enum_Channel_Type type) => Geometry.Empty;

        /// <summary>A stored noise-gate threshold by its key ("NoiseGate" + channel + pin suffix); a key naming no
        /// channel of the device reads its first gate, as the panel opens on it; null when the device holds no gate.</summary>
        public static int? GetNoiseGateSetting(string key, DevMess mess)
        {
            string channel = key.Substring("NoiseGate".Length).Replace(NoiseGateViewModel.attackThrd, "").Replace(NoiseGateViewModel.releaseThrd, "");
            ProRmsDrc gate = mess?.NoiseGateList?.GetValueOrDefault(channel) ?? mess?.NoiseGateList?.Values.FirstOrDefault();
            return gate != null ? (int)gate.RmsDrc.Thrd : null;
        }

        /// <summary>A stored limiter setting by its key ("Limiter" + channel + pin number): the threshold for the
        /// threshold and attack pins, the release for the release pin. A key naming no channel of the device reads
        /// its first limiter, as the panel opens on it; null when the device holds no limiter.</summary>
        public static float? GetLimiterSetting(string key, DevMess mess)
        {
            string channel = key.Substring("Limiter".Length, key.Length - "Limiter".Length - 1);
            ProPeakDrc limiter = mess?.ClipList?.GetValueOrDefault(channel) ?? mess?.ClipList?.Values.FirstOrDefault();
            if (limiter == null) return null;
            return key[^1] - '0' == LimiterViewModel.rel_num ? limiter.PeakDrc.Release : limiter.PeakDrc.Thrd;
        }
    }
}
