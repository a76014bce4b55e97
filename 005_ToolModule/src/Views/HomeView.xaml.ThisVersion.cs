/*
 * Code-behind for the home view. Once its grid loads, it attaches the view model's region manager
 * to ContentCtrl and then starts the view model's loading.
 */
using Prism.Events;
using Prism.Mvvm;
using Prism.Regions;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using ToolModule.ViewModels;

namespace ToolModule.Views
{
    /// <summary>
    /// HomeView.xaml 的交互逻辑
    /// </summary>
    public partial class HomeView : UserControl
    {

        private IRegionManager _regionManager;

        #region Construct
        public HomeView(IRegionManager regionManager)
        {
            InitializeComponent();
            _regionManager = regionManager;
        }

        public HomeView()
        {
            InitializeComponent();
        }
        #endregion

        private void Grid_Loaded(object sender, RoutedEventArgs e)
        {
            var viewModel = this.DataContext as HomeViewModel;
            if (viewModel != null)
            {
                var model = this.DataContext as HomeViewModel;


                // If ToolRegion already exists and ExeType is 2, the region is removed before
                // ContentCtrl is attached. With any other ExeType, the existing region and
                // attachment are left alone. If ToolRegion is absent, ContentCtrl is attached
                // directly. The view model's region manager is used here, not the one passed to
                // the constructor.
                if (model._regionManager.Regions.Any(p => p.Name == "ToolRegion"))
                {
                    if (TeltaRex.Global.SysParam.ExeType == 2)
                    {
                        model._regionManager.Regions.Remove("ToolRegion");
                        RegionManager.SetRegionManager(ContentCtrl, model._regionManager);
                    }
                }
                else
                {
                    RegionManager.SetRegionManager(ContentCtrl, model._regionManager);
                }
              
                model.Loading();
            }
        }
    }
}
