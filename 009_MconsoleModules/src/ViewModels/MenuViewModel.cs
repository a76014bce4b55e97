/*
 * Shows the application's menu and routes each entry's click to a navigation of the details
 * region. Every time the view is navigated to, MenuList is refilled from the App's menu, and each
 * entry's Click_Event is wired to Click.
 */
using Mconsole.Commom.Models;
using Mconsole.Commom.MVVM;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using Prism.Regions;
using Prism.Commands;
using Mconsole.Commom;
using DevOperate;
using Mconsole.Controls;
using System.Windows.Controls.Primitives;

namespace Mconsole.Modules.ViewModels
{
    public class MenuViewModel : RegionViewModelBase
    {
        public DelegateCommand<string> ClickCommand { get; private set; }
        public ObservableCollection<MenuInfo> MenuList { get; set; }
        /// <summary>
        /// The region manager is resolved from Prism's container. If there is no container it stays
        /// null, and Click then ignores every click.
        /// </summary>
        public MenuViewModel() : base(Prism.Ioc.ContainerLocator.Container?.Resolve(typeof(IRegionManager)) as IRegionManager)
        {
            ClickCommand = new DelegateCommand<string>(Click);
            MenuList = new ObservableCollection<MenuInfo>();
        }

        /// <summary>
        /// Fills MenuList with the menu the start built; each entry's click comes back to Click.
        /// </summary>
        public override void OnNavigatedTo(NavigationContext navigationContext)
        {
            MenuList.Clear();
            foreach (MenuInfo item in (Application.Current as App)?.MenuList ?? new ObservableCollection<MenuInfo>())
            {
                // The handler is removed before it is added, so repeated navigations leave exactly
                // one Click per entry; removing a handler that is not attached does nothing.
                item.Click_Event -= Click;
                item.Click_Event += Click;
                MenuList.Add(item);
            }
        }

        /// <summary>
        /// Shows the view registered under nameSpace in the details region.
        /// </summary>
        private void Click(string nameSpace)
        {
            if (string.IsNullOrEmpty(nameSpace) || RegionManager == null) return;
            // The navigation result is ignored.
            RegionManager.RequestNavigate("DetailsRegion", nameSpace, result => { });
        }
    }
}
