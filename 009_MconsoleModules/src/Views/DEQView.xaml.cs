using System;
using DevOperate;
using Mconsole.Modules.Views.Control;
using System.Windows.Media;
using Mconsole.Controls.Crl;

namespace Mconsole.Modules.Views
{
    /// <summary>
    /// DEQView.xaml 的交互逻辑
    /// </summary>
    public partial class DEQView : TitleUserControl
    {
        public DEQView()
        {
            InitializeComponent();
            InitDrawing();
        }
        /// <summary>
        /// This constructor sets no title or brush and reads the key from base.mWindow.
        /// </summary>
        public DEQView(Action action, Enum_Channel_Type type)
        {
            InitializeComponent();
            InitDrawing();
            //获取设备
            board = new CDeviceEffectParam(base.mWindow.key, type);
            // The returned buffer pointer is never used; the call is kept for its side effect on
            // the board.
            IntPtr ptrDEQBuffer = board.GetDEQ();
            // The Y axis is reset from Param.DEQPointY before Init_Crl, and the graph must exist
            // before the curves and control curve are drawn.
            this.EQChart.DisposePointyAxis(Param.DEQPointY);
            this.EQChart.Init_Crl();
            this.EQChart.Display_EQ_Graph();
            this.EQChart.DrawMultiCurves();

            this.EQChart.UpdateAllState();
            this.EQChart.Draw_Control_Curve();

            // The chart hands back frequency and gain buffers. The first DEQGainsNum ints of each
            // are copied into the shared Param arrays, so each buffer must hold at least that many
            // ints.
            this.EQChart.UpdateEQ = (freBuffer, gainBuffer) =>
            {
                Common.memcopy(Param.DEQGainsPointX, freBuffer, sizeof(int), Param.DEQGainsNum);//频率
                Common.memcopy(Param.DEQGainsPointY, gainBuffer, sizeof(int), Param.DEQGainsNum);//Q值

                // The copy runs on the caller's thread; only the redraw is marshalled to the UI
                // thread.
                this.Dispatcher.Invoke(new Action(() => {
                    this.EQChart.UpdateAllState(Param.nCrruentScatterIndex);
                    this.EQChart.Draw_Control_Curve();
                }));
            };
        }
        public DEQView(Action closeAction, Action maxAction, Enum_Channel_Type type, Brush Titlebrush)
        {
            InitializeComponent();

            base.titleText.Text = UIText.DEQ;
            base.titleBar_Bg.Fill = Titlebrush;
            InitDrawing();


            //获取设备
            board = new CDeviceEffectParam(base.mWindow.key, type);
            // The gains are fetched before GetDEQ and the first drawing, so the curves start from
            // device values.
            board.GetFreGain();//获取增益

            IntPtr ptrDEQBuffer = board.GetDEQ();
            this.EQChart.DisposePointyAxis(Param.DEQPointY);
            this.EQChart.Init_Crl();
            this.EQChart.Display_EQ_Graph();
            this.EQChart.DrawMultiCurves();

            this.EQChart.UpdateAllState();
            this.EQChart.Draw_Control_Curve();



            this.EQChart.UpdateEQ = (freBuffer, gainBuffer) =>
            {
                Common.memcopy(Param.DEQGainsPointX, freBuffer, sizeof(int), Param.DEQGainsNum);//频率
                Common.memcopy(Param.DEQGainsPointY, gainBuffer, sizeof(int), Param.DEQGainsNum);//Q值

                this.Dispatcher.Invoke(new Action(() =>
                {
                    this.EQChart.UpdateAllState(Param.nCrruentScatterIndex);
                    this.EQChart.Draw_Control_Curve();
                }));
            };

        }
        /// <summary>
        /// Same setup as the mWindow constructor, with the key passed in.
        /// </summary>
        public DEQView(string key, Enum_Channel_Type type, Brush Titlebrush)
        {
            InitializeComponent();

            base.titleText.Text = UIText.DEQ;
            base.titleBar_Bg.Fill = Titlebrush;
            InitDrawing();

            //获取设备
            board = new CDeviceEffectParam(key, type);

            board.GetFreGain();//获取增益

            IntPtr ptrDEQBuffer = board.GetDEQ();
            this.EQChart.DisposePointyAxis(Param.DEQPointY);
            this.EQChart.Init_Crl();
            this.EQChart.Display_EQ_Graph();
            this.EQChart.DrawMultiCurves();

            this.EQChart.UpdateAllState();
            this.EQChart.Draw_Control_Curve();

            this.EQChart.UpdateEQ = (freBuffer, gainBuffer) =>
            {
                Common.memcopy(Param.DEQGainsPointX, freBuffer, sizeof(int), Param.DEQGainsNum);//频率
                Common.memcopy(Param.DEQGainsPointY, gainBuffer, sizeof(int), Param.DEQGainsNum);//Q值
                this.Dispatcher.Invoke(new Action(() =>
                {
                    this.EQChart.UpdateAllState(Param.nCrruentScatterIndex);
                    this.EQChart.Draw_Control_Curve();
                }));
            };
        }
    }
}
