using Language.Control.Resource;
using Mconsole.Commom.Models;
using Mconsole.Commom.MVVM;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using Prism.Regions;
using Prism.Commands;
using Lib.Net.DeviceEvent;
using Lib.Tool;
using Mconsole.Commom;
using DevOperate;
using Lib.Net;
using Lib.User;
using Mconsole.Controls;
using Mconsole.Commom.Filter;
using Mconsole.Controls.View;
using Mconsole.Commom.View;
using System.Linq.Dynamic.Core;
using System.Windows.Controls.Primitives;

namespace Mconsole.Modules.ViewModels
{
    /// <summary>
    /// Navigation menu: clicking an entry runs Click with that entry's string.
    /// </summary>
    public class MenuViewModel : RegionViewModelBase
    {
        public DelegateCommand<string> ClickCommand { get; private set; }
        /// <summary>
        /// A plain auto-property that raises no change notice. Set it before the view binds, or
        /// replace items inside the collection instead.
        /// </summary>
        public ObservableCollection<MenuInfo> MenuList { get; set; }
        public override void OnNavigatedTo(NavigationContext navigationContext)
        {

        }

        private void Click(string nameSpace)
        {
        }
    }
}
