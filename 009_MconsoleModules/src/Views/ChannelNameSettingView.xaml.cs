using Mconsole.Controls.Crl;
using Mconsole.Modules.ViewModels;
using Prism.Events;
using Prism.Ioc;
using System.Windows;
using System.Windows.Controls;

namespace Mconsole.Modules.Views
{
    /// <summary>
    ///     ChannelNameSettingView.xaml 的交互逻辑
    /// </summary>
    public partial class ChannelNameSettingView : UserControl
    {
        public ChannelNameSettingView()
        {
            InitializeComponent();
            // The size handler is attached after InitializeComponent.
            this.SizeChanged += new SizeChangedEventHandler(this.OnSizeChanged);
        } 
    }
}
