/*
 * Code-behind for an input gain control that only loads its XAML layout.
 */
using System.Windows.Controls;

namespace Mconsole.Modules.Views.AL.Control
{
    /// <summary>
    /// ALInGainCrl.xaml 的交互逻辑
    /// </summary>
    public partial class ALInGainCrl : UserControl
    {
        public ALInGainCrl()
        {
            InitializeComponent();
        }
    }
}
