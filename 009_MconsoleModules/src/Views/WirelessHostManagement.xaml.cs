using System.Windows.Controls;

namespace Mconsole.Modules.Views
{
    /// <summary>
    /// WirelessHostManagement.xaml 的交互逻辑
    /// </summary>
    public partial class WirelessHostManagement : Page
    {
        /// <summary>
        /// Code-behind only loads the XAML; host data and commands live outside this file.
        /// </summary>
        public WirelessHostManagement()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Selection changes on this combo box do nothing here; any reaction to them must come from
        /// bindings.
        /// </summary>
        private void MCComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

        }
    }
}
