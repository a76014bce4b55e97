using DevOperate;
using Mconsole.Commom;
using Mconsole.Controls.Crl;
using Mconsole.MainViewToolControl;
using Mconsole.Modules.Models.Control;
using Mconsole.Modules.ViewModels;
using Mconsole.Modules.ViewModels.Control;
using Mconsole.RBAC;
using Prism.Navigation.Regions;
using Prism.Regions;
using Prism.Services.Dialogs;
using System.Windows;
using System.Windows.Controls;

namespace Mconsole.Modules.Views
{
    /// <summary>
    /// AECProcessView.xaml 的交互逻辑
    /// </summary>
    public partial class AECProcessView : ProcessButton
    {
        AECProcessViewModel _dataContext;
      
        public AECProcessView()
        {
            InitializeComponent();
            this.sw_aec.IsVisibleChanged += PopupBlockOperation_IsVisibleChanged;
        }
        /// <summary>
        /// Chains to this() so the XAML and the sw_aec visibility handler are set up first; then it
        /// sets the title to the code and stores the channel and device type.
        /// </summary>
        public AECProcessView(string code, string channel, Enum_Channel_Type type) : this()
        {
            this.Title = code;
            this._channel = channel;
            this._devtype = type;

        }
    }
}
