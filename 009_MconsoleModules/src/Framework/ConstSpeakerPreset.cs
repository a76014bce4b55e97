namespace Mconsole.Modules.Framework
{
    /// <summary>
    /// Keys of the preset changes a tile listens to.
    /// </summary>
    public static class ConstSpeakerPreset
    {
        public const string PadoateSpeaerPreset = "PadoateSpeaerPreset";
        public const string PadoateTelphone = "PadoateTelphone";
    }
}
