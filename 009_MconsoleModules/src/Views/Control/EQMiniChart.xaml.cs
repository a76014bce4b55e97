using Mconsole.Modules.Common.Enums;
using Mconsole.Modules.Common.Helper;
using Mconsole.Modules.Common.Tools;
using Mconsole.Modules.Models.EQ;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Mconsole.Modules.Views.Control
{
    /// <summary>
    /// EQMiniChart.xaml 的交互逻辑
    /// </summary>
    public partial class EQMiniChart : UserControl
    {
        /// <summary>
        /// Curve is drawn into a DrawingVisual; width and height hold the last measured size of the
        /// drawing area.
        /// </summary>
        private DrawingVisual _drawingVisual;
        private int width;
        private int height;

        public static readonly DependencyProperty LineDataProperty = DependencyProperty.Register("LineData", typeof(EQChartModel), typeof(EQMiniChart), new PropertyMetadata(null));
       
        /// <summary>
        /// LinePointNum defaults to 0 and is unsigned, so negative point counts cannot be bound.
        /// </summary>
        public static readonly DependencyProperty LinePointNumProperty = DependencyProperty.Register("LinePointNum", typeof(uint), typeof(EQMiniChart), new PropertyMetadata((uint)0));
        /// <summary>
        /// ChangeKey has no metadata, so its default is null; a new value signals that the curve
        /// should be redrawn.
        /// </summary>
        public static readonly DependencyProperty ChangeKeyProperty = DependencyProperty.Register("ChangeKey", typeof(string), typeof(EQMiniChart));

        public EQChartModel LineData
        {
            get { return (EQChartModel)GetValue(LineDataProperty); }
            set { SetValue(LineDataProperty, value); }
        }
        public string ChangeKey
        {
            get { return (string)GetValue(ChangeKeyProperty); }
            set { SetValue(ChangeKeyProperty, value); }
        }
        public uint LinePointNum
        {
            get { return (uint)GetValue(LinePointNumProperty); }
            set { SetValue(LinePointNumProperty, value); }
        }   

        public EQMiniChart()
        {
            InitializeComponent();
        }

        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
        }
        private void DrawLines()
        {
        }
        private void DrawLine(DrawingContext drawingContext, Point[] points, System.Windows.Media.Brush lineBrush)
        {
        }
        private Point[] GetEQPointList()
        {
            return null;
        }

        /// <summary>
        /// Plot-area edges in pixels, recorded when the main grid changes size.
        /// </summary>
        private float _tableLeft;
        private float _tableRight;
        private float _tableTop;
        private float _tableBottom;
        private void gd_main_SizeChanged(object sender, SizeChangedEventArgs e)
        {
        }
    }
}
