using System.Windows.Controls;

namespace Mconsole.Modules.Views
{
    /// <summary>
    /// WirelessMicManagement.xaml 的交互逻辑
    /// </summary>
    public partial class WirelessMicManagement : Page
    {
        /// <summary>
        /// Only loads the XAML; the page holds no state of its own.
        /// </summary>
        public WirelessMicManagement()
        {
            InitializeComponent();
        }
    }
}
