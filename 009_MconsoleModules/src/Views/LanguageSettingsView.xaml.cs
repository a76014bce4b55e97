using System.Windows.Controls;

namespace Mconsole.Modules.Views
{
    /// <summary>
    /// The language choice: each button sets the language its view model switches to.
    /// </summary>
    public partial class LanguageSettingsView : UserControl
    {
        public LanguageSettingsView()
        {
            InitializeComponent();
        }
    }
}
