using Calvonia.Modules.ViewModels;
using System.Windows.Controls;

namespace Mconsole.Modules.Views
{
    /// <summary>
    /// The device preset window (DevPresetsViewModel): the 12 slots and their operations.
    /// </summary>
    public partial class DevPresetsView : UserControl
    {
        public DevPresetsView()
        {
            InitializeComponent();
        }

        private void Presets_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            (DataContext as DevPresetsViewModel)?.SelectionChanged.Execute();
        }
    }
}
