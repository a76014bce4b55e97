/*
 * Code-behind that only initializes the controls declared in its XAML file.
 */
using System.Windows.Controls;

namespace Mconsole.Modules.Views.Wins
{
    /// <summary>
    /// VolumeActionLogView.xaml 的交互逻辑
    /// </summary>
    public partial class VolumeActionLogView : UserControl
    {
        public VolumeActionLogView()
        {
            InitializeComponent();
        }
    }
}
