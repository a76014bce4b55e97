/*
 * Test signal settings user control; its constructor only loads the elements its XAML defines.
 */
using System.Windows.Controls;

namespace Mconsole.Modules.Views
{
    /// <summary>
    /// TestSignalSettingsView.xaml 的交互逻辑
    /// </summary>
    public partial class TestSignalSettingsView : UserControl
    {
        public TestSignalSettingsView()
        {
            InitializeComponent();
        }
    }
}
