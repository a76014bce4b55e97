/*
 * User control code-behind that only builds its XAML content through InitializeComponent.
 */
using System.Windows.Controls;

namespace ToolModule.Views.Home
{
    /// <summary>
    /// LoadingCrl.xaml 的交互逻辑
    /// </summary>
    public partial class LoadingCrl : UserControl
    {
        public LoadingCrl()
        {
            InitializeComponent();
        }
    }
}
