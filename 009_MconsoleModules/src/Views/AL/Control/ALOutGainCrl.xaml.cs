/*
 * Code-behind for an output gain control; its constructor only loads the layout from XAML.
 */
using Mconsole.Controls.Crl;
using System.Windows;
using System.Windows.Controls;

namespace Mconsole.Modules.Views.AL.Control
{
    /// <summary>
    /// ALOutGainCrl.xaml 的交互逻辑
    /// </summary>
    public partial class ALOutGainCrl : UserControl
    {
        public ALOutGainCrl()
        {
            InitializeComponent();
        }
    }
}
