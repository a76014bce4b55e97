/*
 * Code-behind for the home view, which picks the page shown in the Region_TOOL region once its
 * grid has loaded. The region manager comes from the injecting constructor. The parameterless
 * constructor leaves it null, in which case Grid_Loaded ends in its catch and only logs.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using AppHelper;
using Prism.Regions;

namespace ToolModule.Views
{
    /// <summary>
    /// HomeView.xaml 的交互逻辑
    /// </summary>
    public partial class HomeView : UserControl
    {
        private IRegionManager _regionManager;

        public HomeView(IRegionManager regionManager)
        {
            InitializeComponent();

            this._regionManager = regionManager;          
        }

        public HomeView()
        {          
            InitializeComponent();
        }

        private void Grid_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                IRegion region = _regionManager.Regions["Region_TOOL"];

                // If ContentRegion holds neither a ConnSettingView nor a DeviceMenuView,
                // Region_TOOL is navigated to ConnSettingView and the method returns.
                var view = _regionManager.Regions["ContentRegion"].Views.FirstOrDefault(p => p is ConnSettingView || p is DeviceMenuView);
                if (view == null)
                {
                    AppHelper.AppLog.WriteLog(MCLogType.Debug, "没有加载到导航的第一页view");
                    this._regionManager.RequestNavigate("Region_TOOL", nameof(ConnSettingView));
                    return;
                }

                AppHelper.AppLog.WriteLog(MCLogType.Debug, "加载到3个菜单");
                    var viewToReactive = _regionManager.Regions["Region_TOOL"].Views.FirstOrDefault(p => p is ConnSettingView);
                // Otherwise the ConnSettingView already in Region_TOOL is deactivated and then
                // activated, so its activation is applied again even if it was already active.
                region.Deactivate(viewToReactive);
                region.Activate(viewToReactive);
            }
            catch (Exception ex)
            {
                AppHelper.AppLog.WriteLog(MCLogType.Error, "首页选中菜单异常");
            }
          


        }
    }
}
