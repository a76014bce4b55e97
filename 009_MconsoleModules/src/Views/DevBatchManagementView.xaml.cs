using DevOperate;
using Mconsole.Commom;
using Mconsole.Modules.Models.Meeting;
using Mconsole.Modules.ViewModels;
using Mconsole.RBAC;
using Prism.Events;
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
        /// Navigation hook required by INavigable: the view model takes the parameter.
        /// </summary>
        public void OnNavigatedTo(object parameter)
        {
            (DataContext as DevBatchManagementViewModel)?.Initialize(parameter);
        }
    }
}
