using System.Windows.Controls;

namespace Mconsole.Modules.Views
{
    /// <summary>
    /// The number entry dialog (NumKeyboardViewModel).
    /// </summary>
    public partial class NumKeyboardView : UserControl
    {
        public NumKeyboardView()
        {
            InitializeComponent();
        }
    }
}
