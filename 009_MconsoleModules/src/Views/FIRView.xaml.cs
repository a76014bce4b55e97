/*
 * Builds the FIR tile from its XAML. Each of the three constructors calls InitDrawing after
 * InitializeComponent. The two constructors with parameters also set the title to the FIR label
 * and fill the title bar with the given brush.
 */
using System;
using System.Windows.Controls;
using System.Windows.Media;
using AppHelper;
using DevOperate;
using Mconsole.Controls.Crl;

namespace Mconsole.Modules.Views
{
    /// <summary>
    /// FIRView.xaml 的交互逻辑
    /// </summary>
    public partial class FIRView : TitleUserControl
    {
        public FIRView()
        {
            InitializeComponent();
            // This call comes after InitializeComponent, so the elements the XAML creates already
            // exist when it runs; the other constructors keep the same order.
            InitDrawing();
        }
        public FIRView(Action closeAction, Action maxAction, Enum_Channel_Type type, Brush Titlebrush)
        {
            InitializeComponent();
            base.titleText.Text = UIText.FIR;
            base.titleBar_Bg.Fill = Titlebrush;
            InitDrawing();
        }
        public FIRView(string key, Enum_Channel_Type type, Brush Titlebrush)
        {
            InitializeComponent();
            base.titleText.Text = UIText.FIR;
            base.titleBar_Bg.Fill = Titlebrush;
            InitDrawing();
        }
        #region  事件
        //大小变化时
        private void Grid_SizeChanged(object sender, System.Windows.SizeChangedEventArgs e)
        {
        }
        #endregion
    }
}
