using System.Windows.Controls;

namespace Mconsole.Modules.Views
{
    /// <summary>
    /// The IP setting dialog: a found device, its new address, mask and gateway.
    /// </summary>
    public partial class IPSettingView : UserControl
    {
        public IPSettingView()
        {
            InitializeComponent();
        }
    }
}
