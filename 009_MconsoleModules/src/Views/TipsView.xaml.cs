/*
 * Tips user control built from its XAML; its constructor does nothing beyond InitializeComponent,
 * which creates the named elements.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using Mconsole.Controls.Crl;
using AppHelper;

namespace Mconsole.Modules.Views
{
	/// <summary>
	/// TipsView.xaml 的交互逻辑
	/// </summary>
	public partial class TipsView : UserControl
	{
        public TipsView()
		{
			this.InitializeComponent();
		}
        private void Grid_Loaded(object sender, RoutedEventArgs e)
        {
        }
    }
}
