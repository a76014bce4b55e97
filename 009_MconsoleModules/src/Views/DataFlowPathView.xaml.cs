using System.Windows.Controls;

namespace Mconsole.Modules.Views
{
    /// <summary>
    /// Interaction logic for DataFlowPathView.xaml
    /// </summary>
    public partial class DataFlowPathView : UserControl
    {
        /// <summary>
        /// This panel takes no node or channel, so whatever it binds comes from its XAML or from an
        /// inherited DataContext.
        /// </summary>
        public DataFlowPathView()
        {
            InitializeComponent();
        }
    }
}
