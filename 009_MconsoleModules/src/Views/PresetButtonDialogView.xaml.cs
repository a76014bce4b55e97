using System.Windows.Controls;

namespace Mconsole.Modules.Views
{
    /// <summary>
    /// The device preset window's message dialogs (PresetButtonDialogViewModel).
    /// </summary>
    public partial class PresetButtonDialogView : UserControl
    {
        public PresetButtonDialogView()
        {
            InitializeComponent();
        }
    }
}
