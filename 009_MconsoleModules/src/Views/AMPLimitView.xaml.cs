using System.Windows.Controls;

namespace Mconsole.Modules.Views
{
    /// <summary>
    /// The amplifier's limit rows (AMPLimitViewModel).
    /// </summary>
    public partial class AMPLimitView : UserControl
    {
        public AMPLimitView()
        {
            InitializeComponent();
        }
    }
}
