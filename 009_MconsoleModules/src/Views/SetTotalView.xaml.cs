/*
 * Code-behind that only builds the layout defined in the view's XAML.
 */
using System.Windows.Controls;

namespace Mconsole.Modules.Views
{
    /// <summary>The total settings dialog (SetTotalViewModel).</summary>
    public partial class SetTotalView : UserControl
    {
        public SetTotalView()
        {
            InitializeComponent();
        }
    }
}
