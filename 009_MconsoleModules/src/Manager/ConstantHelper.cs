namespace Mconsole.Modules.Manager
{
    /// <summary>
    /// Dialog parameter keys of the meeting device pages. The message and question texts go to the
    /// tips dialog (TipsViewModel), which reads "Message".
    /// </summary>
    public static class ConstantHelper
    {
        public const string MESSAGER_TEXT = "Message";
        public const string CONFIRM_TEXT = "Message";
        public const string EQ_MODE = "EQ";
    }
}
