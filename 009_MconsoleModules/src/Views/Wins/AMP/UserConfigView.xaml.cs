using Prism.Events;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using ViewModelBase = Mconsole.Controls.Common.Base.ViewModelBase;
using Mconsole.Modules.Events;
using DevOperate.MessageBox;
using Mconsole.Modules.Models;
using Mconsole.Modules.ViewModels.Wins.AMP;
using Mconsole.Modules.ViewModels.Wins.Setting;
using Mconsole.RBAC.Enums;
using Mconsole.Commom.Tool;
using Newtonsoft.Json;
using Mconsole.Modules.Common.Helper;
using System.Collections.Specialized;
using Mconsole.Modules.Common.Tools;
using Mconsole.Modules.Common.Enums;

namespace Mconsole.Modules.Views.Wins.AMP
{
    /// <summary>
    /// UserConfigView.xaml 的交互逻辑
    /// </summary>
    public partial class UserConfigView : UserControl
    {
        /// <summary>
        /// Code-behind for user configuration; loading, collection-change and refresh hooks exist
        /// but do nothing here.
        /// </summary>
        public UserConfigView()
        {
            InitializeComponent();
        }
        private void Grid_Loaded(object sender, RoutedEventArgs e)
        {
        }
        private void OnItemsCollectionChanged(object s, NotifyCollectionChangedEventArgs args)
        {
        }

        private void RefreshView()
        {

        }

    }
}
