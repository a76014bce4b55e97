/*
 * Code-behind with no logic of its own beyond building the XAML layout.
 */
using System.Windows.Controls;

namespace Mconsole.Modules.Views
{
    /// <summary>The USB pairing dialog (UsbPairingCheckViewModel).</summary>
    public partial class UsbPairingCheckView : UserControl
    {
        public UsbPairingCheckView()
        {
            InitializeComponent();
        }
    }
}
