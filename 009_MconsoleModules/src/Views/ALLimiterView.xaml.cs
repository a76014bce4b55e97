using DevOperate;
using Prism.Common;
using Prism.Regions;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Mconsole.Controls.Crl;
using System.Windows.Input;
using AppHelper;

namespace Mconsole.Modules.Views
{
    /// <summary>
    /// ALLimiterView.xaml 的交互逻辑
    /// </summary>
    public partial class ALLimiterView : TitleUserControl
    {

        #region 构造方法
        public ALLimiterView() : base()
        {
            InitializeComponent();
        }

        /// <summary>
        /// This overload sets only the title and template. It does not call SetInstance or
        /// subscribe to the chart.
        /// </summary>
        public ALLimiterView(Action action, Enum_Channel_Type type) : base(action, type)
        {
            InitializeComponent();
            this.Title = "限幅";
            this.TitleTemplate = this.Template_Content;
        }

        /// <summary>
        /// The chart exists only after InitializeComponent, so indexing and subscribing must follow
        /// it.
        /// </summary>
        public ALLimiterView(Action closeAction, Action maxAction, Enum_Channel_Type type, Brush Titlebrush) : base(closeAction)
        {
            InitializeComponent();
            this.MaxAction = maxAction;

            SoundControl.SetInstance(this.key, type);
            this.type = type;
            this.Titlebrush = Titlebrush;
            this.Title = "限幅";

            this.chart.Index = 33;

            this.TitleTemplate = this.Template_Content;
            this.chart.PointMoved += chart_PointMoved;
        } 
        public ALLimiterView(string key, Enum_Channel_Type type, Brush Titlebrush) : base(key, type, Titlebrush)
        {
            InitializeComponent();
            SoundControl.SetInstance(key, type);
            this.chart.SetFlippedThresholds(CSysMess.CurMess?.ClipList?.GetValueOrDefault(key)?.PeakDrc);
            this.chart.PointMoved += chart_PointMoved;
        }


        #endregion

        #region Model 事件
        /// <summary>
        /// Acts only when update is true: sets the channel's threshold and sends it. Moves with
        /// update false change nothing on the device.
        /// </summary>
        private void chart_PointMoved(int idx, Point pos, bool update)
        {
            if (update)
            {
                // The point's Y is the threshold with its sign flipped (Y = 30 sets -30 dB); the
                // block of this panel's channel goes to the device the panel shows.
                SoundControl.SetInstance(this.key, this.type);
                SoundControl.Instance().SetDbLimiter((int)SoundControl.Instance().GetStudio(),
                SoundControl.Instance().GetChannel(), (float)(pos.Y * -1));
            }
        }
        #endregion


        /// <summary>
        /// Entering gives focus to the scroll viewer so it receives wheel and key input. Leaving
        /// returns focus to the main window.
        /// </summary>
        private void ScrollViewer_MouseEnter(object sender, MouseEventArgs e)
        {
            ScrollViewer scrollViewer = sender as ScrollViewer;
            scrollViewer.Focus();
        }

        private void ScrollViewer_MouseLeave(object sender, MouseEventArgs e)
        {
            // Requires the running application to be App with a MainWindow of that type.
            App app = App.Current as App;
            MainWindow mainWindow = app.MainWindow as MainWindow;
            mainWindow.Focus();
        }
    }
}
