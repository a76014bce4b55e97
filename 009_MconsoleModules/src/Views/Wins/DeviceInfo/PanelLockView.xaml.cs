/*
 * Code-behind for a view whose constructor builds the content declared in its XAML.
 */
namespace Mconsole.Modules.Views.Wins.DeviceInfo
{
    /// <summary>
    /// PanelLockView.xaml 的交互逻辑
    /// </summary>
    public partial class PanelLockView
    {
        public PanelLockView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Leaves e.Handled false, so every typed character still reaches the password box.
        /// </summary>
        private void txtPassword_PreviewTextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
        {

        }
    }
}
