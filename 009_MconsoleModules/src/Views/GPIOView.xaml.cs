using System.Windows.Controls;

namespace Mconsole.Modules.Views
{
    /// <summary>
    /// The GPIO dialog: the pins, the side of the selected pin and its parameter rows.
    /// </summary>
    public partial class GPIOView : UserControl
    {
        public GPIOView()
        {
            InitializeComponent();
        }
    }
}
