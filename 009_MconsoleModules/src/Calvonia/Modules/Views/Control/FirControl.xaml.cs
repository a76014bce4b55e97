/*
 * A bare UserControl whose constructor only loads its XAML-defined content through
 * InitializeComponent.
 */
using System.Windows.Controls;

namespace Calvonia.Modules.Views.Control
{
    /// <summary>
    /// FirControl.xaml 的交互逻辑
    /// </summary>
    public partial class FirControl : UserControl
    {
        public FirControl()
        {
            InitializeComponent();
        }
    }
}
