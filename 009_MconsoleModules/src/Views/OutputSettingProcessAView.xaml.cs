/*
 * Code-behind for output processing view A. Its channel constructor binds a container-resolved
 * view model as DataContext and re-initialises it for the given code, channel and type.
 */
using DevOperate;
using Mconsole.Modules.ViewModels;
using Prism.Ioc;

namespace Mconsole.Modules.Views
{
    /// <summary>
    ///     OutputSettingProcessAView.xaml 的交互逻辑
    /// </summary>
    public partial class OutputSettingProcessAView
    {
        /// <summary>
        /// Resolved by both constructors, but bound only by the channel constructor.
        /// </summary>
        private OutputSettingProcessAViewModel _dataContext = ContainerLocator.Container.Resolve<OutputSettingProcessAViewModel>();

        public OutputSettingProcessAView()
        {
            InitializeComponent();
        }

        public OutputSettingProcessAView(string code, string channel, Enum_Channel_Type type) : base(code, channel, type)
        {
            InitializeComponent();
            // Binding happens before ReInit, so the view model is loaded for the channel while
            // already attached.
            DataContext = _dataContext;
            _dataContext.ReInit(code, channel, type);
        }
    }
}
