using System.Windows.Controls;

namespace Mconsole.Modules.Views
{
    /// <summary>
    /// The device menu's firmware upgrade dialog.
    /// </summary>
    public partial class FirmwareUpgradeView : UserControl
    {
        public FirmwareUpgradeView()
        {
            InitializeComponent();
        }
    }
}
