using System;
using DevOperate;
using System.Windows;
using System.Windows.Media;
using Mconsole.Controls.Crl;
using AppHelper;
using Mconsole.Modules.Fun;
using Mconsole.Modules.ViewModels;

namespace Mconsole.Modules.Views
{
    /// <summary>
    /// ExtenderView.xaml 的交互逻辑
    /// </summary>
    public partial class ExtenderView : TitleUserControl
    {
        /// <summary>
        /// The parameterless constructor only builds the visuals: no rows and no chart points.
        /// </summary>
        public ExtenderView()
        {
            InitializeComponent();

        }
        /// <summary>
        /// The tile's constructor: the window's close and maximize actions, the channel type and
        /// the title brush.
        /// </summary>
        public ExtenderView(Action closeAction, Action maxAction, Enum_Channel_Type type, Brush Titlebrush)
            : this(DataHandle.GetOutputKey(Global.keylist, type), type, Titlebrush)
        {
            base.closeAction = closeAction;
            base.maxAction = maxAction;
        }
        public ExtenderView(string key, Enum_Channel_Type type, Brush Titlebrush)
        {
            InitializeComponent();
            base.titleText.Text = UIText.Extender;
            base.titleBar_Bg.Fill = Titlebrush;
            // The rows are the device's extender blocks; the chart's points set the selected one.
            DataContext = new ExtenderViewModel("Extender" + key, type);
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
    }
}
