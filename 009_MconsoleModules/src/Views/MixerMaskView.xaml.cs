/*
 * Keeps two scroll viewers, OutName_SV and grid_SV, in vertical step by copying each one's
 * vertical offset to the other when it scrolls. ScrollViewer_ScrollChanged listens on mainGrid for
 * bubbling ScrollChanged events and sets OutName_SV; the mouse-enter handler detaches it and the
 * mouse-leave handler reattaches it, so it drives OutName_SV only between a mouse leave and the
 * next enter. FindVisualChildren walks the visual tree for elements of a given type.
 */
using DevOperate;
using Mconsole.Controls.Crl;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Mconsole.Modules.Views
{
    /// <summary>
    /// MixerMaskView.xaml 的交互逻辑
    /// </summary>
    public partial class MixerMaskView : TitleUserControl
    {
        char key;

        public MixerMaskView()
        {
            InitializeComponent();
        }

        public MixerMaskView(Action closeAction, Action maxAction, Enum_Channel_Type type,
            Brush Titlebrush)
        {
            InitializeComponent();


        }
        public MixerMaskView(string key, Enum_Channel_Type type, Brush Titlebrush)
        {
            InitializeComponent();
        }



        private void ScrollViewer_MouseEnter(object sender, MouseEventArgs e)
        {
            // A fresh delegate still removes the attached one, since delegates with the same
            // target and method compare equal.
            mainGrid.RemoveHandler(ScrollViewer.ScrollChangedEvent, new ScrollChangedEventHandler(ScrollViewer_ScrollChanged));
            ;
        }

        private void ScrollViewer_MouseLeave(object sender, MouseEventArgs e)
        {
            mainGrid.AddHandler(ScrollViewer.ScrollChangedEvent, new ScrollChangedEventHandler(ScrollViewer_ScrollChanged));
            ;
        }

        private void ScrollViewer_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            // Skips horizontal-only changes and ends the echo between the two handlers: if one
            // viewer moves from 120 to 150, the other is set to 150, and its own event sets the
            // first to 150, which it already holds, so no further change follows.
            if (e.VerticalChange != 0)
            {
                OutName_SV.ScrollToVerticalOffset(e.VerticalOffset);
            }
        }

        private void OutName_SV_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            if (e.VerticalChange != 0)
            {
                grid_SV.ScrollToVerticalOffset(e.VerticalOffset);
            }
        }

        private void btn_MouseLeave(object sender, MouseEventArgs e)
        {
        }

        private void btn_MouseMove(object sender, MouseEventArgs e)
        {
        }


        /// <summary>
        /// 查找指定类型的子元素
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="depObj"></param>
        /// <returns></returns>
        private IEnumerable<T> FindVisualChildren<T>(DependencyObject depObj) where T : DependencyObject
        {
            // Lazy depth-first walk: a null root yields nothing, and each match is yielded before
            // its descendants, which are searched as well.
            if (depObj != null)
            {
                for (int i = 0; i < VisualTreeHelper.GetChildrenCount(depObj); i++)
                {
                    DependencyObject child = VisualTreeHelper.GetChild(depObj, i);
                    if (child != null && child is T)
                    {
                        yield return (T)child;
                    }

                    foreach (T childOfChild in FindVisualChildren<T>(child))
                    {
                        yield return childOfChild;
                    }
                }
            }
        }

        private void NewSlider_PreviewKeyDown(object sender, KeyEventArgs e)
        {

        }
    }
}
