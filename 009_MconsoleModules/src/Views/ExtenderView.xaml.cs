using System;
using DevOperate;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Effects;
using Mconsole.Controls.Crl;
using DevOperate.MCDataCore;

namespace Mconsole.Modules.Views
{
    /// <summary>
    /// ExtenderView.xaml 的交互逻辑
    /// </summary>
    public partial class ExtenderView : TitleUserControl
    {
        /// <summary>
        /// The parameterless constructor only builds the visuals: no board, no chart points and no
        /// device subscription.
        /// </summary>
        public ExtenderView()
        {
            InitializeComponent();

        }
        /// <summary>
        /// closeAction and maxAction are accepted but never used; the board key comes from
        /// base.mWindow, so mWindow must already be set when this runs.
        /// </summary>
        public ExtenderView(Action closeAction, Action maxAction, Enum_Channel_Type type, Brush Titlebrush)
        {
            InitializeComponent();
            base.titleText.Text = UIText.Extender;
            base.titleBar_Bg.Fill = Titlebrush;
            // InitDrawing runs before any SetPoints call so the chart is ready to receive points.
            InitDrawing();
            // This subscribes to a singleton and there is no matching unsubscribe, so McData keeps
            // every constructed view alive.
            McData.Instance.NotifyTabSettingChanged += McData_NotifyTabSettingChanged;
            board = new CDeviceEffectParam(base.mWindow.key, type);
            // Parameter set 1 is drawn first; set 4 replaces it two lines later, after the centre
            // X has been taken from point 3 of set 4.
            this.chart.SetPoints(board.GetExtenderParam(1));
           
            // X_CenterPoint is shared state in Param, so it must be set before points that depend
            // on it are laid out.
            Param.X_CenterPoint = (int)board.GetExtenderParam(4)[3].X;
            this.chart.SetPoints(board.GetExtenderParam(4));
            this.chart.IsMove = true;
            this.chart.PointMoved += new Charts.PointMovedHandler(chart_PointMoved);
            // Entries of parameter set 6 give the point indices (their Y values): the first is
            // shown and the second hidden at start.
            this.chart.UnVisibleOnePoint((int)board.GetExtenderParam(6)[0].Y, TagStatus_Show);
            this.chart.UnVisibleOnePointUpdate((int)board.GetExtenderParam(6)[1].Y, TagStatus_Hide);
          
            // Device updates can arrive off the UI thread, so every chart change is marshalled
            // through Dispatcher.Invoke.
            board.UpdateEffect(message =>
            {
                this.Dispatcher.Invoke(new Action(() => {
                    this.chart.SetPoints(message.Points);
                   
                    // The centre is recomputed from the incoming point 3 on every update, so it
                    // follows the device.
                    Param.X_CenterPoint = (int)message.Points[3].X;
                   
                    // The coefficients are refreshed on each update from the current Slope,
                    // Threshold and ratio range.
                    CoefficientP = Math.Abs((int)Slope * 6);// 参数调整系数值
                    // The divisor is the integer value of |Threshold|; a Threshold whose magnitude
                    // is below 1 makes it 0 and throws DivideByZeroException (integer division).
                    // Example: a ratio span of 20 with Threshold -40 gives 0.5.
                    CoefficientR = (CompressorRatioMax - CompressorRatioMin) / (int)(Math.Abs(-Threshold));
                    // When point 31 sits at the ratio maximum, the curve behaves like a limiter,
                    // so ratio, threshold and knee handles are hidden and only gain is shown.
                    if ((int)RatioMax == (int)message.Points[31].Y)
                    {
                        this.chart.UnVisibleOnePointUpdate((int)message.Points[31].Y, TagStatus_Hide);//Ratio
                        this.chart.UnVisibleOnePointUpdate((int)message.Points[1].Y, TagStatus_Hide);//Threshold
                        this.chart.UnVisibleOnePointUpdate((int)message.Points[7].Y, TagStatus_Hide);//KneeWidth
                        this.chart.UnVisibleOnePointUpdate((int)message.Points[5].Y, TagStatus_Show);//Gain
                    }
                    else
                    {
                        // The gain handle index comes from the board's initial set 4, not from the
                        // message.
                        this.chart.UnVisibleOnePointUpdate((int)board.GetExtenderParam(4)[5].Y, TagStatus_Hide);//Gain
                        this.chart.UnVisibleOnePointUpdate((int)message.Points[1].Y, TagStatus_Show);//Threshold
                        this.chart.UnVisibleOnePoint((int)message.Points[7].Y, TagStatus_Show);//KneeWidth
                        this.chart.UnVisibleOnePointUpdate((int)message.Points[31].Y, TagStatus_Show);//Ratio
                    }

                    // Two-stage compressor mode also exposes the second-stage handles at points 40
                    // and 41.
                    if (McData.Instance.DeviceMsg.IsALCConfigDynamicModeTwoStageCompressor)
                    {
                        this.chart.UnVisibleOnePoint((int)message.Points[40].Y, TagStatus_Show);
                        this.chart.UnVisibleOnePointUpdate((int)message.Points[41].Y, TagStatus_Show);
                    }

                }));
            });
        }
        /// <summary>
        /// Same setup as the action-based constructor, except the key is passed in and mWindow is
        /// not needed.
        /// </summary>
        public ExtenderView(string key, Enum_Channel_Type type, Brush Titlebrush)
        {
            InitializeComponent();
            base.titleText.Text = UIText.Extender;
            base.titleBar_Bg.Fill = Titlebrush;
            InitDrawing();
            /// <summary>
            /// 切换模块需要刷新p点
            /// </summary>
            McData.Instance.NotifyTabSettingChanged += McData_NotifyTabSettingChanged;
            board = new CDeviceEffectParam(key, type);
            this.chart.SetPoints(board.GetExtenderParam(1));
           
            Param.X_CenterPoint = (int)board.GetExtenderParam(4)[3].X;
            this.chart.SetPoints(board.GetExtenderParam(4));
            this.chart.IsMove = true;
            this.chart.PointMoved += new Charts.PointMovedHandler(chart_PointMoved);
            this.chart.UnVisibleOnePoint((int)board.GetExtenderParam(6)[0].Y, TagStatus_Show);//Threshold
            this.chart.UnVisibleOnePointUpdate((int)board.GetExtenderParam(6)[1].Y, TagStatus_Hide);//KneeWidth

            board.UpdateEffect(message =>
            {
                this.Dispatcher.Invoke(new Action(() => {
                    this.chart.SetPoints(message.Points);
                    Param.X_CenterPoint = (int)message.Points[3].X;
                    CoefficientP = Math.Abs((int)Slope * 6);// 参数调整系数值
                    CoefficientR = (CompressorRatioMax - CompressorRatioMin) / (int)(Math.Abs(-Threshold));
                    // This branch mixes UnVisibleOnePoint and UnVisibleOnePointUpdate differently
                    // from the other constructor; keep the two consistent if either is changed.
                    if ( (int)RatioMax == (int)message.Points[31].Y)
                    {
                        this.chart.UnVisibleOnePoint((int)message.Points[31].Y, TagStatus_Hide);//Ratio
                        this.chart.UnVisibleOnePointUpdate((int)message.Points[1].Y, TagStatus_Hide);//Threshold
                        this.chart.UnVisibleOnePoint((int)message.Points[7].Y, TagStatus_Hide);//KneeWidth
                        this.chart.UnVisibleOnePointUpdate((int)message.Points[5].Y, TagStatus_Show);//Gain
                    }
                    else
                    {
                        this.chart.UnVisibleOnePoint((int)board.GetExtenderParam(4)[5].Y, TagStatus_Hide);//Gain
                        this.chart.UnVisibleOnePoint((int)message.Points[1].Y, TagStatus_Show);//Threshold
                        this.chart.UnVisibleOnePointUpdate((int)message.Points[7].Y, TagStatus_Show);//KneeWidth
                        this.chart.UnVisibleOnePoint((int)message.Points[31].Y, TagStatus_Show);//Ratio
                    }
                    if (McData.Instance.DeviceMsg.IsALCConfigDynamicModeTwoStageCompressor)
                    {
                        this.chart.UnVisibleOnePoint((int)message.Points[40].Y, TagStatus_Show);
                        this.chart.UnVisibleOnePointUpdate((int)message.Points[41].Y, TagStatus_Show);
                    }

                }));
            });
        }

        private void chart_PointMoved(int idx, Point pos, bool update)
        {
        }
    }
}
