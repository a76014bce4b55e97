using System.Windows.Controls;

namespace Mconsole.Modules.Views
{
    /// <summary>
    /// The name dialog of the device preset window ("SetPresetsDialog"): its OK hands the name back.
    /// </summary>
    public partial class SetPresetsDialogView : UserControl
    {
        public SetPresetsDialogView()
        {
            InitializeComponent();
        }
    }
}
