/*
 * Code-behind for a user control whose constructor just loads its XAML-defined layout through
 * InitializeComponent.
 */
using System.Windows.Controls;

namespace Mconsole.Modules.Views.Control
{
    /// <summary>
    /// CreateSpkPresetItem.xaml 的交互逻辑
    /// </summary>
    public partial class CreateSpkPresetItem : System.Windows.Controls.UserControl
    {
        public CreateSpkPresetItem()
        {
            InitializeComponent();
        }
    }
}
