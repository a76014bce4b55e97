/*
 * Code-behind whose only work is building the controls declared in its XAML markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace Mconsole.Modules.Views.Wins
{
    /// <summary>
    /// VirtualDeviecView.xaml 的交互逻辑
    /// </summary>
    public partial class VirtualDeviecView : UserControl
    {
        public VirtualDeviecView()
        {
            InitializeComponent();
        }
    }
}
