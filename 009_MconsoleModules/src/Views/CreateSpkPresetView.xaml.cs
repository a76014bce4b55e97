using System.Windows.Controls;

namespace Mconsole.Modules.Views
{
    /// <summary>
    /// The speaker preset dialog's create dialog: the preset's name, password and speakers.
    /// </summary>
    public partial class CreateSpkPresetView : UserControl
    {
        public CreateSpkPresetView()
        {
            InitializeComponent();
        }
    }
}
