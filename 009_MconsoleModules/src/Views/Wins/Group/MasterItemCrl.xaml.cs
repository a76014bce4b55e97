using System.Windows;
using System.Windows.Controls;
using DevOperate;
using Mconsole.Commom.Common.AudioXProcess;
using Mconsole.Commom.Common.Exceptions;
using Mconsole.Commom.Common.Helpers;
using Mconsole.Commom.Enums.ViewModelEnum;
using Mconsole.Commom.ViewModel;
using Mconsole.Modules.Models;
using Mconsole.Modules.UIApi;
using Mconsole.Modules.ViewModels.Fc;
using Mconsole.Mvvm;
using Mconsole.Mvvm.Mvvm;
using Mconsole.RuleBase.ControlRules;

namespace Mconsole.Modules.Views.Wins.Group
{
    /// <summary>
    /// MasterItemCrl.xaml 的交互逻辑
    /// </summary>
    public partial class MasterItemCrl : UserControl
    {
        /// <summary>
        /// The code-behind adds nothing beyond the XAML, so master settings are handled by its
        /// bindings.
        /// </summary>
        public MasterItemCrl()
        {
            InitializeComponent();
        }
    }
}
