/*
 * Code-behind for the channel copy user control. It builds the XAML content and routes SizeChanged
 * to OnSizeChanged.
 */
using Mconsole.Modules.ViewModels;
using Prism.Events;
using Prism.Ioc;
using System.Windows;
using System.Windows.Controls;

namespace Mconsole.Modules.Views
{
    /// <summary>
    ///     ChannelCopyView.xaml 的交互逻辑
    /// </summary>
    public partial class ChannelCopyView : UserControl
    {
        public ChannelCopyView()
        {
            InitializeComponent();
            this.SizeChanged += new SizeChangedEventHandler(this.OnSizeChanged);
        }
    }
}
