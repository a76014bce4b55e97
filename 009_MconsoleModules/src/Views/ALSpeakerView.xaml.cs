/*
 * Code-behind for a speaker gain panel. Its constructors build the content and, in two of the
 * overloads, point the shared SoundControl at the panel's channel. The panel handles the mouse
 * wheel itself, moving sv_functionView by 20 units a notch. Two mouse handlers give the scroll
 * area keyboard focus while the pointer is over it and hand focus back to the main window when the
 * pointer leaves.
 */
using DevOperate;
using Prism.Common;
using Prism.Regions;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Mconsole.Controls.Crl;
using AppHelper;
using System.Windows.Input;

namespace Mconsole.Modules.Views
{
    /// <summary>
    /// ALSpeakerView.xaml 的交互逻辑
    /// </summary>
    public partial class ALSpeakerView : TitleUserControl
    {
        #region 构造方法
        public ALSpeakerView() : base()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Only builds the content and passes the action to the base; it sets no title or channel.
        /// </summary>
        public ALSpeakerView(Action action) : base(action)
        {
            InitializeComponent();

        }
        public ALSpeakerView(Action closeAction, Action maxAction, Enum_Channel_Type type, Brush Titlebrush) : base(closeAction)
        {
            InitializeComponent();
            this.MaxAction = maxAction;

            // This overload takes no key, so SoundControl gets the type parameter and the key the
            // base constructor left.
            SoundControl.SetInstance(this.key, type);
            this.type = type;
            this.Titlebrush = Titlebrush;
            this.Title = "增益";
            this.TitleTemplate = this.Template_Content;
        }

        /// <summary>
        /// After the base stores key, type and brush, SoundControl is pointed at this key's
        /// channel.
        /// </summary>
        public ALSpeakerView(string key, Enum_Channel_Type type, Brush Titlebrush) : base(key, type, Titlebrush)
        {
            InitializeComponent();
            DevOperate.SoundControl.SetInstance(key, type);
        }
        #endregion

        /// <summary>
        /// Keeps the last target offset between wheel events, starting at 0.
        /// </summary>
        private double scrollDistance = 0;

        /// <summary>
        /// The next offset is computed from sv_functionView's current position. For example, an
        /// upward notch (Delta above 0) at offset 47.6 gives 27.6, which rounds to 28.
        /// </summary>
        private void FunctionView_ScrollViewer_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            var distance = e.Delta > 0 ? -20d : 20d; //设置滚动距离，可根据自己的需求进行修改  
            if (distance != 0)

                //滚轮滚动距离   
                scrollDistance = Math.Round(this.sv_functionView.VerticalOffset + distance, 0);

            //滚动到指定的位置   
            this.sv_functionView.ScrollToVerticalOffset(scrollDistance);
        }


        /// <summary>
        /// The handler requires a ScrollViewer sender, which it focuses while the pointer is over
        /// it.
        /// </summary>
        private void ScrollViewer_MouseEnter(object sender, MouseEventArgs e)
        {
            ScrollViewer scrollViewer = sender as ScrollViewer;
            scrollViewer.Focus();
        }

        /// <summary>
        /// Hands focus back to the main window, which relies on App and MainWindow being these
        /// types.
        /// </summary>
        private void ScrollViewer_MouseLeave(object sender, MouseEventArgs e)
        {
            App app = App.Current as App;
            MainWindow mainWindow = app.MainWindow as MainWindow;
            mainWindow.Focus();
        }
    }
}
