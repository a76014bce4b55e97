/*
 * Code-behind for a user control that builds its XAML content and subscribes an empty size handler
 * to SizeChanged, so resizing the view runs no code here.
 */
using Mconsole.Controls.Crl;
using Mconsole.Modules.ViewModels;
using Prism.Events;
using Prism.Ioc;
using System.Windows;
using System.Windows.Controls;

namespace Mconsole.Modules.Views
{
    /// <summary>
    ///     AboutView.xaml 的交互逻辑
    /// </summary>
    public partial class AboutView : UserControl
    {
        public AboutView()
        {
            InitializeComponent();
            this.SizeChanged += new SizeChangedEventHandler(this.OnSizeChanged);
        } 

        private void OnSizeChanged(object sender, SizeChangedEventArgs e)
        {
        }
    }
}
