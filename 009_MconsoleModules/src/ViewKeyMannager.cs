/*
 * Holds the navigation keys of eleven panels as constants, so callers don't retype the strings.
 * Each value is the view's name without the Key_ prefix. A request made with one reaches a panel
 * only if that panel was registered under the same string.
 */
namespace Mconsole.Modules
{
    /// <summary>
    /// Navigation keys of the panels MainModule registers.
    /// </summary>
    public static class ViewKeyMannager
    {
        public const string Key_ALSpeakerView = "ALSpeakerView";
        public const string Key_ALCompressorView = "ALCompressorView";
        public const string Key_ALOutPutView = "ALOutPutView";
        public const string Key_AFCView = "AFCView";
        public const string Key_ALInPutView = "ALInPutView";
        public const string Key_AMPInfoView = "AMPInfoView";
        public const string Key_ALLimiterView = "ALLimiterView";
        public const string Key_AECView = "AECView";
        public const string Key_ALNoiseGateView = "ALNoiseGateView";
        public const string Key_ALMainGainView = "ALMainGainView";
        public const string Key_AGCView = "AGCView";
    }
}
