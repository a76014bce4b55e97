/*
 * Code-behind for the output processing view. The three-argument constructor binds a
 * container-resolved view model and reloads it for one device channel.
 */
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
        /// Runs before either constructor body, so the parameterless constructor also resolves a
        /// view model it never uses as DataContext.
        /// </summary>
        private OutputSettingProcessViewModel _dataContext = ContainerLocator.Container.Resolve<OutputSettingProcessViewModel>();

        public OutputSettingProcessView()
        {
            InitializeComponent();            
        }

        public OutputSettingProcessView(string code, string channel, Enum_Channel_Type type) : base(code, channel, type)
        {
            InitializeComponent();
            // ReInit follows the DataContext assignment, so it prepares the bound view model for
            // the given channel.
            DataContext = _dataContext;
            _dataContext.ReInit(code, channel, type);
        }
    }
}
