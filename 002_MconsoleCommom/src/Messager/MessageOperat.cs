using AppHelper;
using System;

namespace Mconsole.Commom.Messager
{
    /// <summary>
    /// Level of an operation message.
    /// </summary>
    public enum enumMsgLevel
    {
        Info,
        Warning,
        Error,
    }

    /// <summary>
    /// Operation messages of the screens: each is written to the program log with its source, and
    /// one marked to show is also handed to whoever shows messages to the user.
    /// </summary>
    public static class MessageOperat
    {
        public static event Action<string, enumMsgLevel> MessageShown;

        public static void AddMessageOperate(string message, enumMsgLevel level, string source, bool show = false)
        {
            LogHelper.Info.AddLogStr($"{source}: {message}", level == enumMsgLevel.Error ? LogLevel.Error : level == enumMsgLevel.Warning ? LogLevel.Warn : LogLevel.Info);
            if (show)
                MessageShown?.Invoke(message, level);
        }
    }
}
