using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using DevOperate;
using Mconsole.Controls.Crl;
using DevOperate.MCDataCore;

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
        /// closeAction and maxAction are unused; base.mWindow must be set before this constructor
        /// runs.
        /// </summary>
        public CompressorView(Action closeAction, Action maxAction, Enum_Channel_Type type, Brush Titlebrush)
        {
            InitializeComponent();
            base.titleText.Text = UIText.Compressor;
            base.titleBar_Bg.Fill = Titlebrush;
            InitDrawing();
            McData.Instance.NotifyTabSettingChanged += McData_NotifyTabSettingChanged;
            //获取设备
            board = new CDeviceEffectParam(base.mWindow.key, type);
            this.chart.SetPoints(board.GetCompressorParam(1));//设置点位
            // The guide line is built from points 7 to 9 of set 1 before set 4 replaces the chart
            // points, so this order must be kept.
            MakeLine((int)Param.X_CenterPoint, Param.X_Axis, (int)Param.X_Axis + Param.Y_Axis, this.chart.Points[7], this.chart.Points[8], this.chart.Points[9]);
           
            this.chart.SetPoints(board.GetCompressorParam(4));
            this.chart.IsMove = true;
            this.chart.PointMoved += new Charts.PointMovedHandler(chart_PointMoved);
            this.chart.UnVisibleOnePoint((int)board.GetCompressorParam(6)[0].Y, TagStatus_Show);
            this.chart.UnVisibleOnePointUpdate((int)board.GetCompressorParam(6)[1].Y, TagStatus_Hide);
            // Each update re-centres X from point 4 and then redraws the knee and visibility
            // state.
            board.UpdateEffect(message =>
            {
                this.Dispatcher.Invoke(new Action(() => {
                        this.chart.SetPoints(message.Points);
                       
                        Param.X_CenterPoint = (int)message.Points[4].X;
                       
                        CoefficientP = Math.Abs((int)Slope * 6);// 参数调整系数值
                        // Integer division by (int)|Threshold| throws when |Threshold| is below 1.
                        CoefficientR = (CompressorRatioMax - CompressorRatioMin) / (int)(Math.Abs(-Threshold));
                        
                        // Which gain handle is hidden depends on the sign of Gain: set 8 for
                        // negative, set 10 otherwise.
                        if (Gain < 0)
                            this.chart.UnVisibleOnePointUpdate((int)board.GetCompressorParam(8)[3].Y, TagStatus_Hide);
                        else
                            this.chart.UnVisibleOnePointUpdate((int)board.GetCompressorParam(10)[3].Y, TagStatus_Hide);
                        // The soft-knee curve is drawn only for a non-zero knee width, and it is
                        // skipped when the cast truncates a width below 1 to zero. Example:
                        // Threshold -20, KneeWidth 10 gives a span of (20-5)*pixesToValue.
                        if ((int)Param.KneeWidth != 0)
                        {
                            this.chart.SoftToHardLln(new Point(Param.SoftandHardLinetXVertex1, Param.SoftandHardLinetYVertex1), 
                                                     new Point(Param.X_CenterPoint - 9 * ParamArray.pixesToValue, Param.Y_CenterPoint + 18 * ParamArray.pixesToValue), 
                                                     new Point(Param.SoftandHardLinetXVertex2, Param.SoftandHardLinetYVertex2),
                                                   new Point(Param.X_CenterPoint - (-Threshold + (Param.KneeWidth / 2)) * ParamArray.pixesToValue, Param.Y_CenterPoint + (Gain + ((Threshold - Param.KneeWidth / 2) / CoefficientR)) * ParamArray.pixesToValue), 
                                                   (-Threshold - Param.KneeWidth / 2) * ParamArray.pixesToValue);
                        }
                        

                        // At the ratio maximum or in limiter mode, all ratio curves and handles
                        // are hidden and attack time is shown instead.
                        if ((int)RatioMax == (int)message.Points[6].Y || McData.Instance.DeviceMsg.IsALCConfigDynamicModeLmt)
                        {
                            this.chart.UnVisibleLine(ParamArray.compress_Index, TagStatus_Hide);
                            this.chart.UnVisibleLine(ParamArray.smart_Index, TagStatus_Hide);
                            this.chart.UnVisibleLine(ParamArray.soft_Index, TagStatus_Hide);
                            this.chart.UnVisibleLine(ParamArray.hard_Index, TagStatus_Hide);
                            this.chart.UnVisibleOnePointUpdate((int)message.Points[6].Y, TagStatus_Hide);//Ratio
                            this.chart.UnVisibleOnePointUpdate((int)message.Points[1].Y, TagStatus_Hide);//Threshold
                            this.chart.UnVisibleOnePoint((int)message.Points[3].Y, TagStatus_Hide);//KneeWidth
                            this.chart.UnVisibleOnePointUpdate((int)board.GetCompressorParam(6)[0].Y, TagStatus_Show);//attackTime
                        }
                        else
                        {
                            this.chart.UnVisibleOnePointUpdate((int)board.GetCompressorParam(9)[3].Y, TagStatus_Hide);//Gain
                            this.chart.UnVisibleOnePointUpdate((int)board.GetCompressorParam(6)[0].Y, TagStatus_Hide);//attackTime
                            this.chart.UnVisibleOnePointUpdate((int)message.Points[1].Y, TagStatus_Show);//Threshold
                            this.chart.UnVisibleOnePoint((int)message.Points[3].Y, TagStatus_Show);//KneeWidth
                            this.chart.UnVisibleOnePointUpdate((int)message.Points[6].Y, TagStatus_Show);//Ratio
                        }

                        // In compressor or two-stage mode the knee handle and the lln/rln handles
                        // stay visible.
                        if (McData.Instance.DeviceMsg.IsALCConfigDynamicModeCompressor || McData.Instance.DeviceMsg.IsALCConfigDynamicModeTwoStageCompressor)
                        {
                            this.chart.UnVisibleOnePoint((int)message.Points[4].Y, TagStatus_Show);//knee
                            this.chart.UnVisibleOnePoint((int)message.Points[31].Y, TagStatus_Show);//lln
                            this.chart.UnVisibleOnePoint((int)message.Points[34].Y, TagStatus_Show);//rln
                        }

                    }));
            });
        }
        public CompressorView(string key, Enum_Channel_Type type, Brush Titlebrush)
        {
            InitializeComponent();
            base.titleText.Text = UIText.Compressor;
            base.titleBar_Bg.Fill = Titlebrush;
            InitDrawing();
            /// <summary>
            /// 切换模块需要刷新p点
            /// </summary>
            McData.Instance.NotifyTabSettingChanged += McData_NotifyTabSettingChanged;
            //获取设备
            board = new CDeviceEffectParam(key, type);
            this.chart.SetPoints(board.GetCompressorParam(1));
            MakeLine((int)Param.X_CenterPoint, Param.X_Axis, (int)Param.X_Axis + Param.Y_Axis, this.chart.Points[7], this.chart.Points[8], this.chart.Points[9]);
            this.chart.SetPoints(board.GetCompressorParam(4));
            this.chart.IsMove = true;
            this.chart.PointMoved += new Charts.PointMovedHandler(chart_PointMoved);
            this.chart.UnVisibleOnePoint((int)board.GetCompressorParam(6)[0].Y, TagStatus_Show);
            this.chart.UnVisibleOnePointUpdate((int)board.GetCompressorParam(6)[1].Y, TagStatus_Hide);

            board.UpdateEffect(message =>
            {
                this.Dispatcher.Invoke(new Action(() => {
                    
                        this.chart.SetPoints(message.Points);
                    
                        Param.X_CenterPoint = (int)message.Points[4].X;
                        
                        CoefficientP = Math.Abs((int)Slope * 6);// 参数调整系数值
                        CoefficientR = (CompressorRatioMax - CompressorRatioMin) / (int)(Math.Abs(-Threshold));
                       
                        if (Gain < 0)
                            this.chart.UnVisibleOnePointUpdate((int)board.GetCompressorParam(8)[3].Y, TagStatus_Hide);
                        else
                            this.chart.UnVisibleOnePointUpdate((int)board.GetCompressorParam(10)[3].Y, TagStatus_Hide);
                        if ((int)Param.KneeWidth != 0)
                        {
                            this.chart.SoftToHardLln(new Point(Param.SoftandHardLinetXVertex1, Param.SoftandHardLinetYVertex1),
                                                     new Point(Param.X_CenterPoint - 9 * ParamArray.pixesToValue, Param.Y_CenterPoint + 18 * ParamArray.pixesToValue),
                                                     new Point(Param.SoftandHardLinetXVertex2, Param.SoftandHardLinetYVertex2),
                                                   new Point(Param.X_CenterPoint - (-Threshold + (Param.KneeWidth / 2)) * ParamArray.pixesToValue, Param.Y_CenterPoint + (Gain + ((Threshold - Param.KneeWidth / 2) / CoefficientR)) * ParamArray.pixesToValue),
                                                   (-Threshold - Param.KneeWidth / 2) * ParamArray.pixesToValue);
                        }
                      
                        // Unlike the other constructor, these handles are reset before the branch
                        // below sets them again.
                        this.chart.UnVisibleOnePoint((int)message.Points[6].Y, TagStatus_Hide);//Ratio
                        this.chart.UnVisibleOnePoint((int)message.Points[1].Y, TagStatus_Hide);//Threshold
                        this.chart.UnVisibleOnePointUpdate((int)message.Points[3].Y, TagStatus_Hide);//KneeWidth
                        this.chart.UnVisibleOnePoint((int)board.GetCompressorParam(6)[0].Y, TagStatus_Show);//attackTime
                       

                        if ((int)RatioMax == (int)message.Points[6].Y || McData.Instance.DeviceMsg.IsALCConfigDynamicModeLmt)
                        {
                            this.chart.UnVisibleLine(ParamArray.compress_Index, TagStatus_Hide);
                            this.chart.UnVisibleLine(ParamArray.smart_Index, TagStatus_Hide);
                            this.chart.UnVisibleLine(ParamArray.soft_Index, TagStatus_Hide);
                            this.chart.UnVisibleLine(ParamArray.hard_Index, TagStatus_Hide);
                            
                            this.chart.UnVisibleOnePointUpdate((int)message.Points[6].Y, TagStatus_Hide);//Ratio
                            this.chart.UnVisibleOnePointUpdate((int)message.Points[1].Y, TagStatus_Hide);//Threshold
                            this.chart.UnVisibleOnePointUpdate((int)message.Points[3].Y, TagStatus_Hide);//KneeWidth
                            this.chart.UnVisibleOnePointUpdate((int)board.GetCompressorParam(6)[0].Y, TagStatus_Show);//attackTime
                        }
                        else
                        {
                            this.chart.UnVisibleOnePointUpdate((int)board.GetCompressorParam(9)[3].Y, TagStatus_Hide);//Gain
                            this.chart.UnVisibleOnePointUpdate((int)board.GetCompressorParam(6)[0].Y, TagStatus_Hide);//attackTime
                            this.chart.UnVisibleOnePointUpdate((int)message.Points[1].Y, TagStatus_Show);//Threshold
                            this.chart.UnVisibleOnePointUpdate((int)message.Points[3].Y, TagStatus_Show);//KneeWidth
                            this.chart.UnVisibleOnePointUpdate((int)message.Points[6].Y, TagStatus_Show);//Ratio
                        }

                        if (McData.Instance.DeviceMsg.IsALCConfigDynamicModeCompressor || McData.Instance.DeviceMsg.IsALCConfigDynamicModeTwoStageCompressor)
                        {
                            this.chart.UnVisibleOnePoint((int)message.Points[4].Y, TagStatus_Show);//knee
                            this.chart.UnVisibleOnePoint((int)message.Points[31].Y, TagStatus_Show);//lln
                            this.chart.UnVisibleOnePoint((int)message.Points[34].Y, TagStatus_Show);//rln
                        }
                    }));
            });
        }

        private void chart_PointMoved(int idx, Point pos, bool update)
        {
        }
        private void ScrollViewer_MouseEnter(object sender, MouseEventArgs e)
        {}
        private void ScrollViewer_MouseLeave(object sender, MouseEventArgs e)
        {}

    }
}
