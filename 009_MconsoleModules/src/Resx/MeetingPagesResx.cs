namespace Mconsole.Resx.MeetingResx.MeetingConfig
{
    /// <summary>
    /// Keys of the meeting pages that NavigationService names.
    /// </summary>
    public static class MeetingPagesResx
    {
        public enum Meeting
        {
            Presets,
        }
    }
}
