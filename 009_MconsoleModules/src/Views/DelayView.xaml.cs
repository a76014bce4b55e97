using System;
using DevOperate;
using System.Windows.Input;
using String = AppHelper.UIText;
using Mconsole.Controls.Crl;

namespace Mconsole.Modules.Views
{
    /// <summary>
    /// DelayView.xaml 的交互逻辑
    /// </summary>
    public partial class DelayView : TitleUserControl
    {
        public DelayView()
        {
            InitializeComponent();
            InitDrawing();
        }
        /// <summary>
        /// This constructor does not subscribe to device updates, so the delay shown is fixed at
        /// construction.
        /// </summary>
        public DelayView(Action action, Enum_Channel_Type type)
        {
            InitializeComponent();
            InitDrawing();
            //获取设备
            board = new CDeviceEffectParam(base.mWindow.key, type);
            this.lv_DelayValue.ItemsSource = board.GetDelay();
            this.lb_DelayValue.Text = board.GetDelayMs().ToString(board.DelayMsFormatStr) + " ms";
        }
        /// <summary>
        /// closeAction and maxAction are unused; base.mWindow must be set before this runs.
        /// </summary>
        public DelayView(Action closeAction, Action maxAction, Enum_Channel_Type type, System.Windows.Media.Brush Titlebrush)
        {
            InitializeComponent();
            base.titleText.Text = String.Delay;
            base.titleBar_Bg.Fill = Titlebrush;
            InitDrawing();

            McData.Instance.NotifyTabSettingChanged += McData_NotifyTabSettingChanged;
            //获取设备
            board = new CDeviceEffectParam(base.mWindow.key, type);

            // The label starts from GetDelayMs with the board's format, but updates recompute it
            // from samples.
            this.lb_DelayValue.Text = board.GetDelayMs().ToString(board.DelayMsFormatStr) + " ms";
            this.lv_DelayValue.ItemsSource = board.GetDelay();
            board.UpdateEffect(message =>
            {
                if (message.Type == MsgType.SetValue)
                {
                    this.Dispatcher.Invoke(new Action(() => {
                        this.lv_DelayValue.ItemsSource = message.Points;
                        // Delay in ms equals samples / sampleRate * 1000, rounded to 2 places.
                        // Example: 480 samples at 48000 gives 10 ms.
                        this.lb_DelayValue.Text = (Math.Round((double)message.Points[0].Y / sampleRate * 1000, 2)).ToString() + " ms";
                    }));
                }//效果器参数更新
                else
                {
                    // Messages other than SetValue update the controls without Dispatcher.Invoke,
                    // so they must already arrive on the UI thread.
                    this.lv_DelayValue.ItemsSource = message.Points;
                    this.lb_DelayValue.Text = (Math.Round((double)message.Points[0].Y / sampleRate * 1000, 2)).ToString() + " ms";
                }
            });
        }
        public DelayView(string key, Enum_Channel_Type type, System.Windows.Media.Brush Titlebrush)
        {
            InitializeComponent();
            base.titleText.Text = String.Delay;
            base.titleBar_Bg.Fill = Titlebrush;
            InitDrawing();

            /// <summary>
            /// 切换模块需要刷新p点
            /// </summary>
            McData.Instance.NotifyTabSettingChanged += McData_NotifyTabSettingChanged;
            //获取设备
            board = new CDeviceEffectParam(key, type);


            // The label is not set here, so it stays empty until the first update arrives.
            this.lv_DelayValue.ItemsSource = board.GetDelay();
            board.UpdateEffect(message =>
            {
                if (message.Type == MsgType.SetValue)
                {
                    this.Dispatcher.Invoke(new Action(() =>
                    {
                        this.lv_DelayValue.ItemsSource = message.Points;
                        this.lb_DelayValue.Text = (Math.Round((double)message.Points[0].Y / sampleRate * 1000, 2)).ToString() + " ms";
                    }));
                }//效果器参数更新
                else
                {
                    this.lv_DelayValue.ItemsSource = message.Points;
                    this.lb_DelayValue.Text = (Math.Round((double)message.Points[0].Y / sampleRate * 1000, 2)).ToString() + " ms";
                }
            });
        }

        private void ScrollViewer_MouseEnter(object sender, MouseEventArgs e)
        {}
        private void ScrollViewer_MouseLeave(object sender, MouseEventArgs e)
        {}
        private void txtValue_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {}
    }
}
