using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Shapes;
using Microsoft.Xaml.Behaviors;

namespace Mconsole.Common
{
    /// <summary>
    /// 用于处理的操作矩形的变化。
    /// </summary>
    public class RectangleResizeBeahvior : Behavior<Rectangle>
    {
        #region 属性变量声明

        public const int WM_SYSCOMMAND = 0x112;

        [DllImport("user32.dll", EntryPoint = "SendMessage", CharSet = CharSet.Auto)]
        public static extern IntPtr SendMessage(IntPtr hWnd, uint Msg, IntPtr wParam, IntPtr lParam);

        /// <summary>
        /// 光标
        /// </summary>
        public Dictionary<ResizeDirection, Cursor> cursors = new Dictionary<ResizeDirection, Cursor>
        {
            { ResizeDirection.Left, Cursors.SizeWE }, { ResizeDirection.Right, Cursors.SizeWE },
            { ResizeDirection.Top, Cursors.SizeNS }, { ResizeDirection.Bottom, Cursors.SizeNS },
            { ResizeDirection.TopLeft, Cursors.SizeNWSE }, { ResizeDirection.BottomRight, Cursors.SizeNWSE },
            { ResizeDirection.TopRight, Cursors.SizeNESW }, { ResizeDirection.BottomLeft, Cursors.SizeNESW },
        };
        string MoveMode = "None";
        Point errPoint;
        #endregion
        /// <summary>
        /// 改变窗口大小方向
        /// </summary>
        public enum ResizeDirection
        {
            /// <summary>
            /// 左边
            /// </summary>
            Left = 1,
            /// <summary>
            /// 右边
            /// </summary>
            Right = 2,
            /// <summary>
            /// 上边
            /// </summary>
            Top = 3,
            /// <summary>
            /// 左上
            /// </summary>
            TopLeft = 4,
            /// <summary>
            /// 右上
            /// </summary>
            TopRight = 5,
            /// <summary>
            /// 底边
            /// </summary>
            Bottom = 6,
            /// <summary>
            /// 左下
            /// </summary>
            BottomLeft = 7,
            /// <summary>
            /// 右下
            /// </summary>
            BottomRight = 8
        }
        protected override void OnAttached()
        {
            base.OnAttached();

            this.AssociatedObject.MouseDown += Resize_MouseDown;
            this.AssociatedObject.MouseMove += Resize_MouseMove;
            errPoint = Mouse.GetPosition(Window.GetWindow(this.AssociatedObject));
        }
        protected override void OnDetaching()
        {
            base.OnDetaching();

            // Removes both handlers so the rectangle no longer drives the window once detached.
            this.AssociatedObject.MouseDown -= Resize_MouseDown;
            this.AssociatedObject.MouseMove -= Resize_MouseMove;
        }
        /// <summary>
        /// 该方法会传递根楼层窗口调整大小
        /// </summary>
        /// <param name="direction">调整大小的方向</param>
        public void ResizeWindow(ResizeDirection direction)
        {
            MoveMode = "Resize";
            var source = System.Windows.Interop.HwndSource.FromHwnd((new System.Windows.Interop.WindowInteropHelper(Window.GetWindow(this.AssociatedObject))).Handle);
            if (null != source)
            {
                // 61440 is SC_SIZE, and adding the edge value (1 to 8, in the order of the Win32
                // WMSZ_ codes) selects the edge, so BottomRight gives 61448. Sent as
                // WM_SYSCOMMAND, it makes the system run its own sizing loop until the button is
                // released.
                int wmsc = 61440 + (int)direction;
                SendMessage(source.Handle, WM_SYSCOMMAND, new IntPtr(wmsc), IntPtr.Zero);
            }
        }
        /// <summary>
        /// 按下矩形，窗口大小方向
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Resize_MouseDown(object sender, MouseButtonEventArgs e)
        {
            var rect = sender as Rectangle;
            // Tag must hold 1 to 8 as a number or a numeric string. A null Tag converts to 0,
            // which matches no direction.
            var direction = (ResizeDirection)Convert.ToInt32(rect.Tag);
            ResizeWindow(direction);
        }
        /// <summary>
        /// 动态变换鼠标样式
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Resize_MouseMove(object sender, MouseEventArgs e)
        {
            var rect = sender as Rectangle;
            var direction = (ResizeDirection)Convert.ToInt32(rect.Tag);

            // cursors must be assigned before the first mouse move. Directions without an entry
            // keep the current cursor.
            if (cursors.ContainsKey(direction))
            {
                rect.Cursor = cursors[direction];
            }

            errPoint = Mouse.GetPosition(Window.GetWindow(this.AssociatedObject));

        }
    }
}
