/*
 * Code-behind for the OperateValidateView view whose constructor builds its XAML content.
 */
namespace Mconsole.Modules.Views.Wins.Presets
{
    /// <summary>
    /// OperateValidateView.xaml 的交互逻辑
    /// </summary>
    public partial class OperateValidateView
    {
        public OperateValidateView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// e.Handled stays false, so typed characters reach the password box.
        /// </summary>
        private void PasswordBox_PreviewTextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
        {
            
        }

        /// <summary>
        /// Empty body: loading the grid runs no set-up.
        /// </summary>
        private void Grid_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            
        }
    }
}
