using System.Windows.Controls;
using DevOperate;
using Mconsole.Modules.ViewModels;
using Prism.Ioc;

namespace Mconsole.Modules.Views
{
    /// <summary>
    ///     OutputSettingProcessView.xaml 的交互逻辑
    /// </summary>
    public partial class OutputSettingProcessView 
    {
        /// <summary>
        /// Resolved from the Prism container as a field initializer, before either constructor body
        /// runs.
        /// </summary>
        private OutputSettingProcessViewModel _dataContext = ContainerLocator.Container.Resolve<OutputSettingProcessViewModel>();

        public OutputSettingProcessView()
        {
            // Handlers are attached before InitializeComponent, so they are in place before the
            // XAML content loads.
            this.SizeChanged += new System.Windows.SizeChangedEventHandler(this.OnSizeChanged);
            this.SourceInitialized += new System.EventHandler(this.OnSourceInitialized);
            InitializeComponent();            
        }

        /// <summary>
        /// Channel constructor. The base gets the same arguments, then the view model is bound and
        /// reinitialised for this channel.
        /// </summary>
        public OutputSettingProcessView(string code, string channel, Enum_Channel_Type type) : base(code, channel, type)
        {
            DataContext = _dataContext;
            // DataContext is set before ReInit, so bindings see the reloaded values.
            _dataContext.ReInit(code, channel, type);
        }
    }
}
