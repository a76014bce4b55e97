/*
 * Code-behind for a TitleUserControl panel that is titled by its window-style constructor. Its
 * constructors build the XAML content and, depending on the overload, set the title, template,
 * brush and actions, and point the shared SoundControl at a channel. Two mouse handlers move
 * keyboard focus, so wheel and key input go to the panel's scroll area only while the pointer is
 * over it.
 */
using DevOperate;
using Prism.Common;
using Prism.Regions;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Mconsole.Controls.Crl;
using System.Windows.Input;
using AppHelper;

namespace Mconsole.Modules.Views
{
    /// <summary>
    /// AFCView.xaml 的交互逻辑
    /// </summary>
    public partial class AFCView : TitleUserControl
    {
        #region 构造方法
        public AFCView() : base()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Only builds the content; unlike the other overloads it sets no title or template and
        /// does not touch SoundControl.
        /// </summary>
        public AFCView(Action action, Enum_Channel_Type type) : base(action, type)
        {
            InitializeComponent();
        }
        public AFCView(Action closeAction, Action maxAction, Enum_Channel_Type type, Brush Titlebrush) : base(closeAction)
        {
            InitializeComponent();
            this.MaxAction = maxAction;
            this.type = type;
            this.Titlebrush = Titlebrush;
            this.Title = "回声控制";
            this.TitleTemplate = this.Template_Content;
            // SoundControl gets the type parameter and this.key, which this overload never
            // assigns.
            SoundControl.SetInstance(this.key, type);
        }


        public AFCView(string key, Enum_Channel_Type type, Brush Titlebrush) : base(key, type, Titlebrush)
        {
            InitializeComponent();
            DevOperate.SoundControl.SetInstance(key, type);
        }
        #endregion

        /// <summary>
        /// Focus is moved to the sender, so the handler must be attached to a ScrollViewer; any
        /// other sender makes scrollViewer null.
        /// </summary>
        private void ScrollViewer_MouseEnter(object sender, MouseEventArgs e)
        {
            ScrollViewer scrollViewer = sender as ScrollViewer;
            scrollViewer.Focus();
        }

        /// <summary>
        /// Focus goes back to the main window, which needs App.Current to be App and its MainWindow
        /// to be MainWindow.
        /// </summary>
        private void ScrollViewer_MouseLeave(object sender, MouseEventArgs e)
        {
            App app = App.Current as App;
            MainWindow mainWindow = app.MainWindow as MainWindow;
            mainWindow.Focus();
        }
    }
}
