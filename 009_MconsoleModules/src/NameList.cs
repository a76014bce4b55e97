namespace Mconsole.Modules
{
    /// <summary>Names the screens open dialogs by.</summary>
    public static class NameList
    {
        /// <summary>The total settings dialog of the total gain panel.</summary>
        public const string SetTotalView = "SetTotalView";
    }
}
