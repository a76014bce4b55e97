using System.Windows.Controls;

namespace Calvonia.Modules.Views
{
    /// <summary>
    /// The FIR-based EQ preset files of a channel: save, rename, delete, use.
    /// </summary>
    public partial class EQPresetsView : UserControl
    {
        public EQPresetsView()
        {
            InitializeComponent();
        }
    }
}
