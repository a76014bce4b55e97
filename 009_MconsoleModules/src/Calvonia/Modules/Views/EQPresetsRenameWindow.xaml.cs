using System.Windows.Controls;

namespace Calvonia.Modules.Views
{
    /// <summary>
    /// Asks the name of an EQ preset file.
    /// </summary>
    public partial class EQPresetsRenameWindow : UserControl
    {
        public EQPresetsRenameWindow()
        {
            InitializeComponent();
        }
    }
}
