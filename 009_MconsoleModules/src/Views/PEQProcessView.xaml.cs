/*
 * Code-behind for the PEQ processing view. The channel constructor binds a resolved view model and
 * re-initialises it with the device code, channel and channel type.
 */
using DevOperate;
using Mconsole.Modules.ViewModels;
using Prism.Ioc;
using System;
using System.Windows;

namespace Mconsole.Modules.Views
{
    /// <summary>
    /// PEQProcessView.xaml 的交互逻辑
    /// </summary>
    public partial class PEQProcessView 
    {
        /// <summary>
        /// Resolved for every instance, including the parameterless constructor, which does not
        /// bind it.
        /// </summary>
        private PEQProcessViewModel _dataContext = ContainerLocator.Container.Resolve<PEQProcessViewModel>();

        public PEQProcessView()
        {
            InitializeComponent();            
        }

        public PEQProcessView(string code, string channel, Enum_Channel_Type type) : base(code, channel, type)
        {
            InitializeComponent();
            // Assigned before ReInit, which then loads the channel's settings into the bound
            // model.
            DataContext = _dataContext;
            _dataContext.ReInit(code, channel, type);
        }
    }
}
