/*
 * Code-behind for a WPF user control whose constructor only builds the content declared in its
 * XAML.
 */
using System.Windows.Controls;

namespace Mconsole.Modules.Views.Wins.DeviceInfo
{
    /// <summary>
    /// AutoStandbyView.xaml 的交互逻辑
    /// </summary>
    public partial class AutoStandbyView : UserControl
    {
        public AutoStandbyView()
        {
            InitializeComponent();
        }
    }
}
