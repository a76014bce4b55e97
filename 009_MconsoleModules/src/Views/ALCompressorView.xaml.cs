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
    /// ALCompressorView.xaml 的交互逻辑
    /// </summary>
    public partial class ALCompressorView : TitleUserControl
    {

        #region 构造方法
        public ALCompressorView() : base()
        {
            InitializeComponent();
        }

        /// <summary>
        /// SetInstance takes the type parameter, so it does not depend on the field being assigned
        /// first. The chart is indexed and subscribed only after InitializeComponent has created
        /// it.
        /// </summary>
        public ALCompressorView(Action closeAction, Action maxAction, Enum_Channel_Type type, Brush Titlebrush) : base(closeAction)
        {
            InitializeComponent();
            this.MaxAction = maxAction;

            SoundControl.SetInstance(this.key, type);
            this.type = type;
            this.Titlebrush = Titlebrush;
            this.Title = "压限";

            this.chart.Index = 23;

            this.TitleTemplate = this.Template_Content;
            this.chart.PointMoved += chart_PointMoved;
        }
        public ALCompressorView(string key, Enum_Channel_Type type, Brush Titlebrush) : base(key, type, Titlebrush)
        {
            InitializeComponent();
            DevOperate.SoundControl.SetInstance(key, type);
            this.chart.SetFlippedThresholds(CSysMess.CurMess?.Get_Comp_For_Type(type)?.GetValueOrDefault(key)?.RmsDrc);
            this.chart.PointMoved += chart_PointMoved;
        }
        #endregion

        #region Model 事件
        /// <summary>
        /// Acts only when update is true: sets the channel's threshold and sends it. Moves
        /// reported with update false send nothing to the device.
        /// </summary>
        private void chart_PointMoved(int idx, Point pos, bool update)
        {
            if (update)
            {
                // The point's Y is the threshold with its sign flipped (Y = 30 sets -30 dB); the
                // block of this panel's channel goes to the device the panel shows.
                SoundControl.SetInstance(this.key, this.type);
                SoundControl.Instance().SetDbCompressor((int)SoundControl.Instance().GetStudio(),
                SoundControl.Instance().GetChannel(), (float)(pos.Y * -1));
            }
        }
        #endregion


        /// <summary>
        /// Focus follows the pointer: entering gives keyboard and wheel input to this scroll
        /// viewer, and leaving hands it back to the main window.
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
