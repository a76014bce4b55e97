/*
 * Appends timestamped, level-tagged lines to one log file per local day. The instance and static
 * entry points all go through Write, so every message shares one format, one lock and one folder.
 */
using System;
using System.IO;

namespace AppHelper
{
    /// <summary>
    /// 日志级别
    /// </summary>
    public enum LogLevel
    {
        Debug,
        Info,
        Warn,
        Error
    }

    /// <summary>
    /// 程序日志：按日期写入程序目录下 Log 文件夹
    /// </summary>
    public class LogHelper
    {
        private static readonly object _lock = new object();
        private static readonly LogHelper _info = new LogHelper();

        /// <summary>
        /// 全局日志实例
        /// </summary>
        public static LogHelper Info => _info;

        /// <summary>
        /// 日志文件夹
        /// </summary>
        public static string LogDirectory { get; set; } = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Log");

        public void AddLogStr(string msg, LogLevel level = LogLevel.Info)
        {
            Write(level, msg);
        }

        public void AddLogStr(Exception ex, LogLevel level = LogLevel.Error)
        {
            // A null exception writes an entry with an empty message.
            Write(level, ex?.ToString());
        }

        public static void Error(string msg)
        {
            Write(LogLevel.Error, msg);
        }

        public static void WriteLog(string msg, Exception ex)
        {
            Write(LogLevel.Error, msg + Environment.NewLine + ex);
        }

        private static void Write(LogLevel level, string msg)
        {
            // Any failure, such as a bad path, a locked file or a denied write, is swallowed:
            // logging never throws into the caller, and that message is lost.
            try
            {
                // The lock serialises appends from threads in this process, so lines from
                // different calls do not interleave.
                lock (_lock)
                {
                    Directory.CreateDirectory(LogDirectory);
                    // LogDirectory is read on every write, so changing it takes effect with the
                    // next message.
                    File.AppendAllText(Path.Combine(LogDirectory, DateTime.Now.ToString("yyyy-MM-dd") + ".log"),
                        $"{DateTime.Now:yyyy-MM-dd HH:mm:ss.fff} [{level}] {msg}{Environment.NewLine}");
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
