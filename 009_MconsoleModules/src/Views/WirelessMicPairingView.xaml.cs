/*
 * Wireless mic pairing page; its constructor only loads the content its XAML defines.
 */
using System.Windows.Controls;

namespace Mconsole.Modules.Views
{
    /// <summary>
    /// WirelessMicPairingView.xaml 的交互逻辑
    /// </summary>
    public partial class WirelessMicPairingView : Page
    {
        public WirelessMicPairingView()
        {
            InitializeComponent();

        }
    }
}
