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

        /// <summary>The channel list takes the height the view grows to.</summary>
        private void OnSizeChanged(object sender, SizeChangedEventArgs e)
        {
            ChannelGrid.MaxHeight = e.NewSize.Height;
        }
    }
}
