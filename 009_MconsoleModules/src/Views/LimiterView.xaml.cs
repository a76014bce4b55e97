using DevOperate;
using Mconsole.Controls.Crl;
using Mconsole.Modules.Fun;
using Mconsole.Modules.ViewModels;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Mconsole.Modules.Views
{
    /// <summary>
    /// LimiterView.xaml 的交互逻辑
    /// </summary>
    public partial class LimiterView : TitleUserControl
    {
        public LimiterView()
        {
            InitializeComponent();
            
        }

        /// <summary>
        /// Variant with only a close callback and a white title brush.
        /// </summary>
        public LimiterView(Action action, Enum_Channel_Type type) :this(DataHandle.GetOutputKey(Global.keylist, type),type, Brushes.White)
        {
            closeAction = action;
        }

        public LimiterView(Action closeAction, Action maxAction, Enum_Channel_Type type, Brush Titlebrush) 
            :this(DataHandle.GetOutputKey(Global.keylist,type), type, Titlebrush)
        {
            base.closeAction = closeAction;
            base.maxAction = maxAction;
        }

        public LimiterView(string key, Enum_Channel_Type type, Brush Titlebrush) :this()
        {
            // Settings are read under "Limiter" + key + the pin number, matching the view model's
            // key prefix.
            DataContext = new LimiterViewModel("Limiter" + (string)key.Clone(), Titlebrush);
            bd_thrd.Background = Titlebrush;
            chart.gradientStroke = Titlebrush;
            // Pins are placed from stored settings; the casts throw if a setting comes back null.
            chart.SetPin(LimiterViewModel.thrd_num, (double)DataHandle.GetLimiterSetting("Limiter" + key + LimiterViewModel.thrd_num, Global.deskModel));
            chart.SetPin(LimiterViewModel.atk_num, (double)DataHandle.GetLimiterSetting("Limiter" + key + LimiterViewModel.atk_num, Global.deskModel));
            chart.SetPin(LimiterViewModel.rel_num, (double)DataHandle.GetLimiterSetting("Limiter" + key + LimiterViewModel.rel_num, Global.deskModel));
        }


        #region 更新DataContext
        /// <summary>
        /// A drag (update true) and its end (false) both send the point's values; the pin index is
        /// kept on the view model.
        /// </summary>
        private void chart_PointMoved(int idx, Point pos, bool update)
        {
            var viewmodel = DataContext as LimiterViewModel;
            if (viewmodel == null) return;
            // The X and Y of the dragged point feed threshold and release, truncated to integers,
            // and go to the device in one frame.
            viewmodel.Chart_PointMoved(idx, pos, update);
        }
        #endregion

        private void ScrollViewer_MouseEnter(object sender, MouseEventArgs e)
        {
            // Click handlers are added on enter and removed on leave, so they stay attached only
            // while the pointer is over the list.
            foreach (GainButton item in gd_OutputModel.Children)
            {
                item.MouseLeftButtonDown2 += Item_MouseLeftButtonDown;
            }
        }
        /// <summary>
        /// A button of the output-mode list sets the selected channel's output mode (its Tag), which
        /// moves the threshold's upper bound.
        /// </summary>
        private void Item_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            var viewmodel = DataContext as LimiterViewModel;
            if (viewmodel?.SelectModel?.AMPOutMode?.Mode == null || (sender as GainButton)?.Tag is not string mode) return;
            viewmodel.SelectModel.AMPOutMode.Mode.Mode = uint.Parse(mode);
            viewmodel.SetLimitThrdMaximun();
        }

        private void ScrollViewer_MouseLeave(object sender, MouseEventArgs e)
        {
            foreach (GainButton item in gd_OutputModel.Children)
            {
                item.MouseLeftButtonDown2 -= Item_MouseLeftButtonDown;
            }
        }
    }
}
