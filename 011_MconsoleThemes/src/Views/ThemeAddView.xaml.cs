using System.Windows.Controls;

namespace Mconsole.Themes.Views
{
    /// <summary>
    /// The add-theme dialog: a name and a code, OK hands them to the opener.
    /// </summary>
    public partial class ThemeAddView : UserControl
    {
        public ThemeAddView()
        {
            InitializeComponent();
        }
    }
}
