/*
 * Code-behind for the AGC panel. Its constructors build the content, point the shared SoundControl
 * at the channel and set an AGCViewModel as DataContext, keyed by "AGC" plus the channel key. The
 * chart's PointMoved events go through chart_PointMoved, which passes only committed moves on to
 * the view model. The view model has to be in place before the chart reports a move, or the
 * forwarded call does nothing.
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
using Calvonia.Modules.ViewModels;
using Mconsole.Modules.Fun;

namespace Mconsole.Modules.Views
{
    /// <summary>
    /// AGCView.xaml 的交互逻辑
    /// </summary>
    public partial class AGCView : TitleUserControl
    {

        #region 构造方法
        public AGCView() : base()
        {
            InitializeComponent();
        }

        public AGCView(Action action, Enum_Channel_Type type) : base(action, type)
        {
            InitializeComponent();
        }


        /// <summary>
        /// The window-style overload has no key, so it derives one from Global.keylist and the
        /// channel type.
        /// </summary>
        public AGCView(Action closeAction, Action maxAction, Enum_Channel_Type type, Brush Titlebrush) : base(closeAction)
        {
            InitializeComponent();
            this.MaxAction = maxAction;

            // SoundControl receives the type parameter and not the field, which is assigned on the
            // next line; both hold the same value.
            SoundControl.SetInstance(this.key, type);
            this.type = type;
            this.Titlebrush = Titlebrush;
            this.Title = "AGC";
            this.TitleTemplate = this.Template_Content;

            this.chart.Index = 37;
            // Both building overloads key the view model the same way, "AGC" followed by a channel
            // key: here the key is looked up by type, and below the key is given directly.
            DataContext = new AGCViewModel("AGC" + DataHandle.GetOutputKey(Global.keylist, type), type);

            // The handler is hooked after DataContext is set, so the first forwarded move already
            // finds the view model.
            this.chart.PointMoved += chart_PointMoved;
        }

        /// <summary>
        /// Here no chart index is set, unlike the window-style overload.
        /// </summary>
        public AGCView(string key, Enum_Channel_Type type, Brush Titlebrush) : base(key, type, Titlebrush)
        {
            InitializeComponent();
            SoundControl.SetInstance(key, type);
            DataContext = new AGCViewModel("AGC" + key, type);
            this.chart.PointMoved += chart_PointMoved;
        }
        #endregion

        #region Model 事件
        /// <summary>
        /// Acts only when update is true: the panel sets the selected channel's AGC from the point
        /// and sends it. Moves with update false send nothing to the device.
        /// </summary>
        private void chart_PointMoved(int idx, Point pos, bool update)
        {
            if (update)
            {
                (DataContext as AGCViewModel)?.Chart_PointMoved(idx, pos, update);
            }
        }
        #endregion

        /// <summary>
        /// Focus goes to the scroll area under the pointer, so the sender must be a ScrollViewer.
        /// </summary>
        private void ScrollViewer_MouseEnter(object sender, MouseEventArgs e)
        {
            ScrollViewer scrollViewer = sender as ScrollViewer;
            scrollViewer.Focus();
        }

        /// <summary>
        /// Focus goes back to the main window; this assumes the application and main window types
        /// shown here.
        /// </summary>
        private void ScrollViewer_MouseLeave(object sender, MouseEventArgs e)
        {
            App app = App.Current as App;
            MainWindow mainWindow = app.MainWindow as MainWindow;
            mainWindow.Focus();
        }
    }
}
