using DevOperate;
using DevOperate.Base;
using Mconsole.Controls.Modal;
using Mconsole.Controls.UcAll.Adornwindow;
using Mconsole.Modules.Models;
using Mconsole.Modules.VisualHelper;
using Mconsole.Modules.ViewModels;
using Mconsole.Modules.Ws;
using MconsoleExpression.DataModel;
using System.Windows;
using System.Windows.Controls;

namespace Mconsole.Modules.Views
{
    /// <summary>
    /// Interaction logic for DataFlowPathView.xaml
    /// </summary>
    public partial class DataFlowPathView : UserControl
    {
        /// <summary>
        /// This panel takes no node or channel, so whatever it binds comes from its XAML or from an
        /// inherited DataContext.
        /// </summary>
        public DataFlowPathView()
        {
            InitializeComponent();
        }
    }
}
