/*
 * Code-behind for the VUListView user control; it only builds its XAML-declared content.
 */
using System.Windows.Controls;

namespace Mconsole.Modules.Views.Wins.Group
{
    /// <summary>
    /// VUListView.xaml 的交互逻辑
    /// </summary>
    public partial class VUListView : UserControl
    {
        public VUListView()
        {
            InitializeComponent();

        }
    }
}
