using System.Windows.Controls;

namespace Mconsole.Modules.Views
{
    /// <summary>
    /// The speaker preset dialog's import dialog: the preset files to import, each ticked or not.
    /// </summary>
    public partial class ImportSpkPresetView : UserControl
    {
        public ImportSpkPresetView()
        {
            InitializeComponent();
        }
    }
}
