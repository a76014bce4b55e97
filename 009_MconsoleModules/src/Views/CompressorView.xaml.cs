using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using DevOperate;
using Mconsole.Controls.Crl;
using AppHelper;
using Mconsole.Modules.Fun;
using Mconsole.Modules.ViewModels;

namespace Mconsole.Modules.Views
{
    /// <summary>
    /// CompressorView.xaml 的交互逻辑
    /// </summary>
    public partial class CompressorView : TitleUserControl
    {
        public CompressorView()
        {
            InitializeComponent();
        }
        /// <summary>
        /// The tile's constructor: the window's close and maximize actions, the channel type and
        /// the title brush.
        /// </summary>
        public CompressorView(Action closeAction, Action maxAction, Enum_Channel_Type type, Brush Titlebrush)
            : this(DataHandle.GetOutputKey(Global.keylist, type), type, Titlebrush)
        {
            base.closeAction = closeAction;
            base.maxAction = maxAction;
        }
        public CompressorView(string key, Enum_Channel_Type type, Brush Titlebrush)
        {
            InitializeComponent();
            base.titleText.Text = UIText.Compressor;
            base.titleBar_Bg.Fill = Titlebrush;
            // The rows are the device's compressor blocks; the chart's points set the selected one.
            DataContext = new ExtenderViewModel("Compressor" + key, type);
            this.chart.PointMoved += new Charts.PointMovedHandler(chart_PointMoved);
        }

        /// <summary>
        /// A finished move of a point sets the selected channel's block from it.
        /// </summary>
        private void chart_PointMoved(int idx, Point pos, bool update)
        {
            if (update)
                (DataContext as ExtenderViewModel)?.Chart_PointMoved(idx, pos, update);
        }
        private void ScrollViewer_MouseEnter(object sender, MouseEventArgs e)
        {}
        private void ScrollViewer_MouseLeave(object sender, MouseEventArgs e)
        {}

    }
}
