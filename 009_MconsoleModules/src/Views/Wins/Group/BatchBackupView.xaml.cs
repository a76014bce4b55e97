using System.Linq.Expressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using Mconsole.Commom;
using Mconsole.Commom.ViewModel;
using Mconsole.Controls;
using Mconsole.Controls.Crl;
using Mconsole.Controls.ModalDialog;
using Mconsole.Controls.UService;
using Mconsole.Mvvm;
using Mconsole.Mvvm.Mvvm;
using Mconsole.Commom.Common.Exceptions;
using Mconsole.Commom.Common.Helpers;
using Mconsole.Controls.Crl.ButtonModal;
using Mconsole.Modules.Models;
using Mconsole.Modules.ViewModels;
using Mconsole.Modules.ViewModels.Fc;
using Mconsole.ModuleServices;
using System.Windows.Threading;
using Mconsole.RuleBase.RuleAttribute;
using Mconsole.Modules.UIApi;
using static Mconsole.Controls.Crl.BackupType;

namespace Mconsole.Modules.Views.Wins.Group
{
    /// <summary>
    /// BatchBackupView.xaml 的交互逻辑
    /// </summary>
    public partial class BatchBackupView
    {
        public BatchBackupView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The XAML wires this handler in; checking the box runs no code here, so the checked state
        /// reaches the bindings unchanged.
        /// </summary>
        private void CheckBox_Checked(object sender, RoutedEventArgs e)
        {
           
        }

        /// <summary>
        /// Every call returns null for any input, so callers have to handle a null result.
        /// </summary>
        private T FindAncestor<T>(DependencyObject current)
    where T : DependencyObject
        {
            return null;
        }
    }
}
