/*
 * Gives XAML four attached bool properties, Close, Min, Max and MaxRestore, that close, minimize,
 * maximize or restore the window of the element they are set on. Each change callback finds the
 * window with GetWindow and acts on it. The new value is never read, so a change from true to
 * false acts too, while setting the same value again raises no callback.
 */
using System.Windows;
using System.Windows.Controls;

namespace Mconsole.Common
{
    public static class WindowBehaviours
    {
        //关闭窗体
        public static readonly DependencyProperty CloseProperty = DependencyProperty.RegisterAttached(WindowBehaviourNames.Close, typeof(bool), typeof(WindowBehaviours), new UIPropertyMetadata(false, OnClose));
        /// <summary>
        /// GetClose and SetClose are the accessors XAML uses for this attached property; its value
        /// matters only for raising OnClose.
        /// </summary>
        public static bool GetClose(DependencyObject target)
        {
            return (bool)target.GetValue(CloseProperty);
        }
        public static void SetClose(DependencyObject target, bool value)
        {
            target.SetValue(CloseProperty, value);
        }
        private static void OnClose(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            var win = GetWindow(sender);
            // Close is called only when a window is found; otherwise nothing happens.
            win?.Close();
        }

        //最小化窗体
        public static readonly DependencyProperty HideProperty = DependencyProperty.RegisterAttached(WindowBehaviourNames.Min, typeof(bool), typeof(WindowBehaviours), new UIPropertyMetadata(false, OnMin));
        public static bool GetMin(DependencyObject target)
        {
            return (bool)target.GetValue(HideProperty);
        }
        public static void SetMin(DependencyObject target, bool value)
        {
            target.SetValue(HideProperty, value);
        }
        private static void OnMin(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            var win = GetWindow(sender);
            // Min, Max and MaxRestore only set WindowState, so each acts only when GetWindow found
            // a window.
            if (win != null)
                win.WindowState = WindowState.Minimized;
        }
        //最大化窗体
        public static readonly DependencyProperty FullProperty = DependencyProperty.RegisterAttached(WindowBehaviourNames.Max, typeof(bool), typeof(WindowBehaviours), new UIPropertyMetadata(false, OnMax));
        public static bool GetMax(DependencyObject target)
        {
            return (bool)target.GetValue(FullProperty);
        }
        public static void SetMax(DependencyObject target, bool value)
        {
            target.SetValue(FullProperty, value);
        }
        private static void OnMax(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            var win = GetWindow(sender);
            if (win != null)
                win.WindowState = WindowState.Maximized;
        }
        //还原窗体
        public static readonly DependencyProperty NormalProperty = DependencyProperty.RegisterAttached(WindowBehaviourNames.MaxRestore, typeof(bool), typeof(WindowBehaviours), new UIPropertyMetadata(false, OnRestore));
        public static bool GetMaxRestore(DependencyObject target)
        {
            return (bool)target.GetValue(NormalProperty);
        }
        public static void SetMaxRestore(DependencyObject target, bool value)
        {
            target.SetValue(NormalProperty, value);
        }
        private static void OnRestore(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            var win = GetWindow(sender);
            if (win != null)
                win.WindowState = WindowState.Normal;
        }
        /// <summary>
        /// Returns the element itself when it is a Window, or the Window that TryFindParent finds
        /// above a ContentControl; any other element gives null.
        /// </summary>
        private static Window GetWindow(DependencyObject sender)
        {
            Window win = null;
            if (sender is Window)
                win = (Window)sender;
            else if (sender is ContentControl)
                win = ((ContentControl)sender).TryFindParent<Window>();
            return win;
        }
    }

}
