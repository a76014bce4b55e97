using System.Windows;
using System.Windows.Controls;
using Mconsole.Commom.Common.Exceptions;
using Mconsole.Controls.Crl;
using Mconsole.Controls.ModalDialog;
using Mconsole.Modules.ViewModels.Fc;
using Mconsole.Mvvm.Mvvm;
using Mconsole.Commom.Common.Helpers;
using Mconsole.Commom.Common.MEF;
using Mconsole.Controls.Crl.Composite;
using Mconsole.Modules.UIApi;
using Mconsole.Modules.ModelApi.Model;
using Newtonsoft.Json;
using Mconsole.RuleBase.RuleAttribute;
using Mconsole.Commom.ViewModel;

namespace Mconsole.Modules.Views.Wins.Group
{
    /// <summary>
    /// DeviceTabView.xaml 的交互逻辑
    /// </summary>
    public partial class DeviceTabView : UserControl
    {
        /// <summary>
        /// The code-behind adds nothing beyond the XAML, so tabs and content come from its markup
        /// and bindings.
        /// </summary>
        public DeviceTabView()
        {
            InitializeComponent();
        }
    }
}
