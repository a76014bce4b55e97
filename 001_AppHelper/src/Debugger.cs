/*
 * Writes a message, stamped with local time to the millisecond, to every registered trace
 * listener.
 */
using System;
using System.Diagnostics;

namespace AppHelper
{
    /// <summary>
    /// 调试输出：写到跟踪监听器（调试器输出窗口）
    /// </summary>
    public static class Debugger
    {
        public static void Out(string msg)
        {
            Trace.WriteLine($"{DateTime.Now:HH:mm:ss.fff} {msg}");
        }
    }
}
