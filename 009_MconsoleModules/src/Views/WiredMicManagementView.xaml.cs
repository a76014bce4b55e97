/*
 * Code-behind for a wired microphone's menu; its constructor only builds the XAML-defined content.
 */
using System.Windows.Controls;

namespace Mconsole.Modules.Views
{
    /// <summary>A wired microphone's menu (WiredMicManagementViewModel).</summary>
    public partial class WiredMicManagementView : UserControl
    {
        public WiredMicManagementView()
        {
            InitializeComponent();
        }
    }
}
