/*
 * Code-behind for a channel control that loads its XAML and exposes one bindable brush for its
 * title background.
 */
using Mconsole.Controls.Crl;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Mconsole.Modules.Views.AL.Control
{
    /// <summary>
    /// AlChannelCrl.xaml 的交互逻辑
    /// </summary>
    public partial class AlChannelCrl : UserControl
    {
        public AlChannelCrl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Registered as a dependency property so XAML can bind or style it; it defaults to a
        /// transparent brush.
        /// </summary>
        public static readonly DependencyProperty TitleBackgroundProperty =
    DependencyProperty.Register("TitleBackground", typeof(Brush), typeof(AlChannelCrl), new PropertyMetadata(Brushes.Transparent));

        public Brush TitleBackground
        {
            get { return (Brush)GetValue(TitleBackgroundProperty); }
            set { SetValue(TitleBackgroundProperty, value); }
        }




    }
}
