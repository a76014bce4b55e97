using System.Windows.Controls;
using Prism.Regions;

namespace ToolModule.Views
{
    /// <summary>
    /// ToolMainView.xaml 的交互逻辑
    /// </summary>
    public partial class ToolMainView : UserControl
    {
        private IRegionManager _regionManager;

        /// <summary>
        /// Code-behind only builds the XAML tree; this view holds no logic of its own.
        /// </summary>
        public ToolMainView()
        {
            InitializeComponent();
            // The window holding the view closed: its model's timers and handlers are released.
            Unloaded += (s, e) => (DataContext as ViewModels.ToolMainViewModel)?.Dispose();
        }
    }
}
