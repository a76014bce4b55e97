using Calvonia.RBAC.Common.Helpers;
using Calvonia.RBAC.ViewModels;
using Calvonia.RBAC.Views;
using System.ComponentModel;
using System.Windows.Controls;
using Prism.Mvvm;
using Prism.Regions;

namespace Calvonia.RBAC.Examples
{
    /// <summary>
    /// Example class showing how to use the RolePermissionConfigViewModel
    /// </summary>
    public class RolePermissionConfigExample : BindableBase
    {
        /// <summary>
        /// The same view model instance is shared by every view this class creates.
        /// </summary>
        private readonly RolePermissionConfigViewModel _configViewModel;

        public RolePermissionConfigExample(RolePermissionConfigViewModel configViewModel)
        {
            _configViewModel = configViewModel;
            // The handler is never removed, so this object lives at least as long as the config
            // view model.
            _configViewModel.PropertyChanged += OnConfigViewModelPropertyChanged;
        }

        /// <summary>
        /// Shows how to open the role permission configuration as a dialog
        /// </summary>
        public void ShowConfigDialog()
        {
            // The view is created and bound but never shown or stored, so it is dropped when the
            // method returns.
            var configView = new RolePermissionConfigView();
            configView.DataContext = _configViewModel;

            // Normally you would pass this to a Window or Frame control
        }

        /// <summary>
        /// Example of how to embed the configuration view in an existing window
        /// </summary>
        public void EmbedInMainView(Grid mainGrid)
        {
            // Each call creates a new view, but all of them bind to the single shared view model.
            var configView = new RolePermissionConfigView();
            configView.DataContext = _configViewModel;

            // Clear the grid and add the config view
            mainGrid.Children.Clear();
            // Clear removes every existing child first, so the grid shows only the config view
            // afterwards.
            mainGrid.Children.Add(configView);
        }

        /// <summary>
        /// Example of how to use the configuration view with a Prism region
        /// </summary>
        public void LoadViaRegion(IRegionManager regionManager)
        {
            // Navigate to the configuration view in a specific region
            regionManager.RequestNavigate("ContentRegion", "RolePermissionConfigView");
        }

        /// <summary>
        /// Shows how to programmatically load and monitor permission changes
        /// </summary>
        public void MonitorPermissionChanges()
        {
            // You can listen to property changes to track when permissions are saved
            // Subscription already done in constructor
        }

        /// <summary>
        /// Runs for every property change on the config view model, and only the IsBusy change is
        /// singled out.
        /// </summary>
        private void OnConfigViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // nameof gives the string "IsBusy", so this matches only that property name.
            if (e.PropertyName == nameof(_configViewModel.IsBusy))
            {
                // Example: do something when permissions are saved
                // You may want to refresh the application's permission state
            }
        }

        /// <summary>
        /// Example of how to trigger saving the permissions programmatically
        /// </summary>
        public void TriggerSaveProgrammatically()
        {
            // You can programmatically trigger save before closing, for example
            _configViewModel.SavePermissionsCommand.Execute(null);
        }

        /// <summary>
        /// Example of how to get the currently selected role from config view
        /// </summary>
        public void GetSelectedRole()
        {
            // In your ViewModel, you can access the current role selection
            string currentRole = _configViewModel.SelectedRole;
        }

        /// <summary>
        /// Example of how to customize the available permission categories
        /// </summary>
        public void CustomizePermissionCategories()
        {
            // Note: In the current implementation, categories are fixed in the ViewModel
            // For extensibility, you can modify the LoadPermissions method in the ViewModel
            // to load from a configuration file or attach additional category logic
        }
    }
}
