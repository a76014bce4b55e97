using System.Windows.Controls;

namespace Mconsole.Modules.Views.Control
{
    /// <summary>
    /// Interaction logic for AutoMixChannel.xaml
    /// </summary>
    public partial class AutoMixChannel : UserControl
    {
        /// <summary>
        /// Code-behind only loads the XAML for one automatic-mix channel strip.
        /// </summary>
        public AutoMixChannel()
        {
            InitializeComponent();
        }
    }
}
