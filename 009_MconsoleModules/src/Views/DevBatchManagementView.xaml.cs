using DevOperate;
using Mconsole.Commom;
using Mconsole.CoreService.Service;
using Mconsole.CoreService.Service.Models;
using Mconsole.MainViewToolControl;
using Mconsole.Modules.Models.Meeting;
using Mconsole.Modules.Services;
using Mconsole.RBAC;
using Prism.Events;
using Prism.Navigation.Regions;
using System.Windows;
using System.Windows.Controls;

namespace Mconsole.Modules.Views
{
    /// <summary>
    /// 设备批量配置界面
    /// </summary>
    public partial class DevBatchManagementView : Page, INavigable
    {
        /// <summary>
        /// Batch configuration page; only the XAML is loaded here.
        /// </summary>
        public DevBatchManagementView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Navigation hook required by INavigable; nothing is refreshed on arrival.
        /// </summary>
        public void OnNavigatedTo(object parameter)
        {
        }
    }
}
