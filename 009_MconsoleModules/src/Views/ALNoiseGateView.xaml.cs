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
    /// ALNoiseGateView.xaml 的交互逻辑
    /// </summary>
    public partial class ALNoiseGateView : TitleUserControl
    {


        #region 构造方法
        public ALNoiseGateView() : base()
        {
            InitializeComponent();
        }

        /// <summary>
        /// SetInstance uses the type parameter, so the device selection is fixed before the chart
        /// can report a move.
        /// </summary>
        public ALNoiseGateView(Action closeAction, Action maxAction, Enum_Channel_Type type, Brush Titlebrush) : base(closeAction)
        {
            InitializeComponent();
            this.MaxAction = maxAction;

            SoundControl.SetInstance(this.key, type);
            this.type = type;
            this.Titlebrush = Titlebrush;
            this.Title = "噪声门";

            this.TitleTemplate = this.Template_Content;
            this.chart.PointMoved += chart_PointMoved;
        }

        public ALNoiseGateView(string key, Enum_Channel_Type type, Brush Titlebrush) : base(key, type, Titlebrush)
        {
            InitializeComponent();
            DevOperate.SoundControl.SetInstance(key, type);
            this.chart.SetFlippedThresholds(CSysMess.CurMess?.NoiseGateList?.GetValueOrDefault(key)?.RmsDrc);
        }
        #endregion

        #region Model 事件
        /// <summary>
        /// On update, sends the point's Y to the device as the gate level with its sign flipped.
        /// For example, a point at Y = 30 sends -30.
        /// </summary>
        private void chart_PointMoved(int idx, Point pos, bool update)
        {
            if (update)
            {
                // Studio and channel are read from the shared instance at send time, pointed at
                // this panel's channel first (another panel may have been opened since).
                SoundControl.SetInstance(this.key, this.type);
                SoundControl.Instance().SetDbGate((int)SoundControl.Instance().GetStudio(),
                SoundControl.Instance().GetChannel(), (float)(pos.Y * -1));
            }
        }
        #endregion

        private void ScrollViewer_MouseEnter(object sender, MouseEventArgs e)
        {
            ScrollViewer scrollViewer = sender as ScrollViewer;
            scrollViewer.Focus();
        }

        private void ScrollViewer_MouseLeave(object sender, MouseEventArgs e)
        {
            App app = App.Current as App;
            MainWindow mainWindow = app.MainWindow as MainWindow;
            mainWindow.Focus();
        }

        /// <summary>
        /// The chart index, template and move handler are applied on load, after the visual tree
        /// exists, for either constructor; the handler is hung once however often the panel shows.
        /// </summary>
        private void TitleUserControl_Loaded(object sender, RoutedEventArgs e)
        {

            this.chart.Index = 26;

            this.TitleTemplate = this.Template_Content;
            this.chart.PointMoved -= chart_PointMoved;
            this.chart.PointMoved += chart_PointMoved;
        }
    }
}
