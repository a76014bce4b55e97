/*
 * Reads the display scaling for WPF windows. GetDpi finds the monitor nearest a window's handle
 * and asks Windows for that monitor's effective DPI. It stores the result, with a derived scale
 * factor, in the static Dpi field that other code reads. GetDpiFromVisual reads the scale factors
 * from a visual's presentation source instead.
 */
using System;

using System.Windows;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Collections.Concurrent;
using System.Runtime.InteropServices;
using System.Windows.Interop;
using System.Windows.Media;

namespace AppHelper
{
    #region WPF获取DPI
    public struct Dpi
    {
        public Dpi(double x, double y)
        {
            this.X = x;
            this.Y = y;
            // Rounds X/96 to two decimal places, so 144 gives 1.5 and 120 gives 1.25. Y never
            // affects DpiScale.
            DpiScale = Math.Round(X / 96, 2);
        }

        public double X { get; }
        public double Y { get; }
        public double DpiScale { get; }
    }

    public class GDI_DrawHelper
    {
        /// <summary>
        /// Shared result of the most recent GetDpi call. Until GetDpi runs it is default(Dpi), with
        /// X, Y and DpiScale all 0.
        /// </summary>
        public static Dpi Dpi;

        /// <summary>
        /// Monitor获取
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "MonitorFromWindow", CharSet = CharSet.Unicode, SetLastError = true)]
        internal static extern IntPtr MonitorFromWindow(IntPtr hwnd, MonitorDefaultTo dwFlags);

        /// <summary>
        /// DPI类型
        /// </summary>
        public enum DpiType
        {
            /// <summary>
            /// These numeric values are passed straight to GetDpiForMonitor, and GetDpi always asks
            /// for Effective.
            /// </summary>
            Effective = 0,
            Angular = 1,
            Raw = 2,
        }

        internal enum MonitorDefaultTo
        {
            MONITOR_DEFAULTTONULL = 0,
            MONITOR_DEFAULTTOPRIMARY = 1,
            MONITOR_DEFAULTTONEAREST = 2
        }

        [DllImport("Shcore.dll")]
        private static extern IntPtr GetDpiForMonitor([In] IntPtr hmonitor, [In] DpiType dpiType, out uint dpiX, out uint dpiY);

        /// <summary>
        /// 获取Wpf窗体缩放后DPI-mark
        /// </summary>
        public static void GetDpi(Window wpfWindow)
        {
            // 确定窗口所在的显示器
            var window = new WindowInteropHelper(wpfWindow);
            // MONITOR_DEFAULTTONEAREST makes the call return the closest monitor even when the
            // window lies on none of them.
            var hmonitor = MonitorFromWindow(window.Handle, MonitorDefaultTo.MONITOR_DEFAULTTONEAREST);
            GetDpiForMonitor(hmonitor, DpiType.Effective, out uint dpiX, out uint dpiY);
            Dpi = new Dpi(dpiX, dpiY);
        }

        /// <summary>
        /// 获取应用所有Wpf窗体DPI
        /// </summary>
        public static void GetDpiFromVisual(System.Windows.Media.Visual visual)
        {
            PresentationSource source = PresentationSource.FromVisual(visual);

            double dpiScaleX = 1.0;
            double dpiScaleY = 1.0;
            if (source != null)
            {
                // M11 and M22 of the device transform are the horizontal and vertical scale
                // factors, for example 1.5 at 144 DPI. Both stay 1.0 when the visual has no
                // presentation source.
                dpiScaleX = source.CompositionTarget.TransformToDevice.M11;
                dpiScaleY = source.CompositionTarget.TransformToDevice.M22;
            }
        }
    }
    #endregion
}
