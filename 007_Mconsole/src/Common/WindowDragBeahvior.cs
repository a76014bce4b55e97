/*
 * Lets a window be dragged by its body and keeps it from sitting past the top or left screen edge.
 * A left press that the window receives (a single click when normal, a double click when
 * maximized) records the point and sets _pressTaken. MoveWindow starts DragMove once the mouse has
 * moved far enough while that press is held. DragEnd stores the size in
 * SettingControl.DefauleParam and moves a negative Left or Top back to zero. Initialized stores
 * the window and calls Init, and SourceInitialized adds WinProc as a hook on the window's message
 * source.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;
using Microsoft.Xaml.Behaviors;
using AppHelper;

namespace Mconsole.Common
{
    public partial class WindowDragBeahvior : Behavior<Window>
    {
        private Point _pressedPosition;
        private bool _isDragMoved;
        /// <summary>True from a press the window itself took (one no control handled) until the button is up.</summary>
        private bool _pressTaken;
        private Window win;
        public static HwndSource HwndSource;
        protected override void OnAttached()
        {
            base.OnAttached();
            AssociatedObject.Initialized += AssociatedObject_Initialized;
            AssociatedObject.SourceInitialized += PelrorexWindowBehindCode_SourceInitialized;
            AssociatedObject.MouseMove += PelrorexWindowBehindCode_MouseMove;
            // Handlers added with += are skipped for routed events that a child control has
            // already marked handled, so DragWindow sees only presses on the window's own surface.
            AssociatedObject.MouseLeftButtonDown += DragWindow;
            AssociatedObject.MouseMove += MoveWindow;
            AssociatedObject.MouseLeftButtonUp += DragEnd;
        }
        protected override void OnDetaching()
        {
            base.OnDetaching();
            AssociatedObject.Initialized -= AssociatedObject_Initialized;
        }

        private void AssociatedObject_Initialized(object sender, EventArgs e)
        {
            win = sender as Window;
            Init();
        }
        private void BtnMin_MouseMove(object sender, MouseEventArgs e)
        {
            Point dragPos = e.GetPosition(AssociatedObject);
            Vector vector = dragPos - _pressedPosition;
            // _isDragMoved becomes true once the pointer is at least the system drag distance from
            // the press point, and this method never sets it back.
            if (!_isDragMoved && vector.Length >= SystemParameters.MinimumHorizontalDragDistance)
            {
                _isDragMoved = true;
            }
        }
        private void DragWindow(object sender, MouseButtonEventArgs e)
        {
            //WindowState.Normal时，获取焦点位置
            if ((e.ChangedButton == MouseButton.Left) && (e.ButtonState == MouseButtonState.Pressed) &&
                (((AssociatedObject.WindowState == WindowState.Normal) && (e.ClickCount == 1)) || ((AssociatedObject.WindowState == WindowState.Maximized) && (e.ClickCount == 2))))
            {
                _pressedPosition = e.GetPosition(AssociatedObject);
                _pressTaken = true;
            }
        }

        private void MoveWindow(object sender, MouseEventArgs e)
        {
            // Any move with the left button up ends the taken press, so a later press that a
            // control handles cannot start a drag.
            if (e.LeftButton != MouseButtonState.Pressed)
            {
                _pressTaken = false;
                return;
            }
            // A press a control handled (a slider's thumb, a list row, a scroll viewer) moves nothing.
            if (!_pressTaken)
                return;

            //窗体不可以拉伸，同时拖动焦点不在窗体右侧边10以内
            if (AssociatedObject.WindowState == WindowState.Normal && AssociatedObject.ResizeMode == ResizeMode.NoResize && !((_pressedPosition.X >= (AssociatedObject.ActualWidth - 10))))
            {
                Point dragPos = e.GetPosition(AssociatedObject);
                Vector vector = dragPos - _pressedPosition;
                if (vector.Length >= SystemParameters.MinimumHorizontalDragDistance)
                {
                    // DragMove runs its own move loop until the button is released.
                    AssociatedObject.DragMove();
                }
            }
        }

        private void DragEnd(object sender, MouseEventArgs e)
        {
            // The size is stored on every left button up, whether or not a drag happened.
            AppKeyValue appKeyValue = SettingControl.DefauleParam;
            //记录窗体最大化前窗体尺寸
            appKeyValue.CustomasSetting.CustomHeigth = AssociatedObject.Height;
            appKeyValue.CustomasSetting.CustomWidth = AssociatedObject.Width;
            if (AssociatedObject.WindowState == WindowState.Normal)
            {
                // A window moved past the left or top screen edge is set back to zero; for
                // example, Left -15 becomes 0.
                AssociatedObject.Left = AssociatedObject.Left < 0 ? 0 : AssociatedObject.Left;
                AssociatedObject.Top = AssociatedObject.Top < 0 ? 0 : AssociatedObject.Top;
            }

            SettingControl.DefauleParam = appKeyValue;
        }
        private void BtnMin_Click(object sender, RoutedEventArgs e)
        {
            SetCurrentPoint();
            win.WindowState = WindowState.Minimized;
        }
        private void BtnMax_Click(object sender, RoutedEventArgs e)
        {
            if (win.WindowState == WindowState.Maximized)
            {
                SetCurrentPoint();
                return;
            }
            else
            {
                //最大化
                win.WindowState = WindowState.Maximized;
            }
        }
        private void BtnClose_Click(object sender, RoutedEventArgs e)
        {
            SetCurrentPoint();
            if (ExCommand.All.CloseMainWindow_Message(1) == MessageBoxResult.Yes)
            {
                win.Close();
            }
        }
        private void PelrorexWindowBehindCode_SourceInitialized(object sender, EventArgs e)
        {
            // Uses win, which AssociatedObject_Initialized sets.
            IntPtr handle = new WindowInteropHelper(win).Handle;
            HwndSource.FromHwnd(handle).AddHook(WinProc);
        }

        private void PelrorexWindowBehindCode_MouseMove(object sender, MouseEventArgs e)
        {
            Init();
        }
    }
}
