/*
 * Gives a borderless WPF window working title buttons and a correct maximised size. Init wires the
 * named Min, Max and Close buttons of the window held in win, and SetCurrentPoint stores the
 * window's normal size in the settings. WinProc has the signature of a window-message hook and
 * answers WM_GETMINMAXINFO with the work area of the window's monitor, so maximising leaves the
 * taskbar uncovered.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;

namespace Mconsole.Common
{
    /// <summary>
    /// The shell's title buttons (BtnMin, BtnMax, BtnClose), the remembered size and the
    /// WM_GETMINMAXINFO hook that keeps a maximised borderless window inside the work area.
    /// </summary>
    public partial class WindowDragBeahvior
    {
        private const int WM_GETMINMAXINFO = 0x0024;
        private const int MONITOR_DEFAULTTONEAREST = 2;

        /// <summary>
        /// Sequential layout matches the native structures, so Marshal can copy them to and from
        /// the message's pointer.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct POINT { public int X; public int Y; }

        [StructLayout(LayoutKind.Sequential)]
        private struct RECT { public int Left, Top, Right, Bottom; }

        [StructLayout(LayoutKind.Sequential)]
        private struct MINMAXINFO { public POINT ptReserved, ptMaxSize, ptMaxPosition, ptMinTrackSize, ptMaxTrackSize; }

        [StructLayout(LayoutKind.Sequential)]
        private struct MONITORINFO { public int cbSize; public RECT rcMonitor, rcWork; public int dwFlags; }

        [DllImport("user32.dll")]
        private static extern IntPtr MonitorFromWindow(IntPtr hwnd, int flags);

        [DllImport("user32.dll")]
        private static extern bool GetMonitorInfo(IntPtr hMonitor, ref MONITORINFO info);

        /// <summary>Hooks the title buttons; safe to call again, each handler is added once.</summary>
        private void Init()
        {
            if (win == null) return;
            Hook("BtnMin", BtnMin_Click);
            Hook("BtnMax", BtnMax_Click);
            Hook("BtnClose", BtnClose_Click);
            if (win.FindName("BtnMin") is UIElement min)
            {
                min.MouseMove -= BtnMin_MouseMove;
                min.MouseMove += BtnMin_MouseMove;
            }
        }

        private void Hook(string name, RoutedEventHandler handler)
        {
            // Only Button elements get Click handlers; a missing name or another element type is
            // skipped.
            if (win.FindName(name) is Button button)
            {
                button.Click -= handler;
                button.Click += handler;
            }
        }

        /// <summary>Remembers the window's size in the settings before it changes state.</summary>
        private void SetCurrentPoint()
        {
            // Maximised or minimised sizes are not stored, so the settings keep the last normal
            // size.
            if (win == null || win.WindowState != WindowState.Normal) return;
            AppKeyValue appKeyValue = SettingControl.DefauleParam;
            appKeyValue.CustomasSetting.CustomHeigth = win.Height;
            appKeyValue.CustomasSetting.CustomWidth = win.Width;
            SettingControl.DefauleParam = appKeyValue;
        }

        private IntPtr WinProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            // Other messages return zero with handled left false, so WPF processes them normally.
            if (msg != WM_GETMINMAXINFO) return IntPtr.Zero;
            var info = Marshal.PtrToStructure<MINMAXINFO>(lParam);
            IntPtr monitor = MonitorFromWindow(hwnd, MONITOR_DEFAULTTONEAREST);
            // cbSize must be set before GetMonitorInfo, as the Win32 call requires.
            var monitorInfo = new MONITORINFO { cbSize = Marshal.SizeOf<MONITORINFO>() };
            if (monitor != IntPtr.Zero && GetMonitorInfo(monitor, ref monitorInfo))
            {
                RECT work = monitorInfo.rcWork, area = monitorInfo.rcMonitor;
                // ptMaxPosition is measured from the monitor's own origin. With a 60-pixel taskbar
                // on the left, work.Left minus area.Left gives X = 60.
                info.ptMaxPosition.X = Math.Abs(work.Left - area.Left);
                info.ptMaxPosition.Y = Math.Abs(work.Top - area.Top);
                // A 1920x1080 monitor with a 40-pixel bottom taskbar has a 1920x1040 work area,
                // and that becomes the maximised size.
                info.ptMaxSize.X = Math.Abs(work.Right - work.Left);
                info.ptMaxSize.Y = Math.Abs(work.Bottom - work.Top);
                Marshal.StructureToPtr(info, lParam, true);
                // handled is set only when the monitor was found; otherwise the default processing
                // keeps its own maximised bounds.
                handled = true;
            }
            return IntPtr.Zero;
        }
    }
}
