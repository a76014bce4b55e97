/*
 * Code-behind for the Dante output processing view. It resolves its view model from the Prism
 * container. When built with a device code, channel and channel type, it binds that view model as
 * DataContext and re-initialises it for that channel. The parameterless constructor resolves the
 * view model but never binds it.
 */
using DevOperate;
using Mconsole.Modules.ViewModels;
using Prism.Ioc;
using System;
using System.Windows;
using System.Windows.Controls;

namespace Mconsole.Modules.Views
{
    /// <summary>
    /// OutputSettingDanteProcessView.xaml 的交互逻辑
    /// </summary>
    public partial class OutputSettingDanteProcessView 
    {
        /// <summary>
        /// This initializer runs in both constructors, ahead of the base constructor.
        /// </summary>
        private OutputSettingDanteProcessViewModel _dataContext = ContainerLocator.Container.Resolve<OutputSettingDanteProcessViewModel>();

        public OutputSettingDanteProcessView()
        {
            // Handlers are attached before InitializeComponent, so they are in place before the
            // XAML content loads.
            this.SizeChanged += new System.Windows.SizeChangedEventHandler(this.OnSizeChanged);
            this.SourceInitialized += new System.EventHandler(this.OnSourceInitialized);
            InitializeComponent();            
        }

        public OutputSettingDanteProcessView(string code, string channel, Enum_Channel_Type type) : base(code, channel, type)
        {
            this.SizeChanged += new System.Windows.SizeChangedEventHandler(this.OnSizeChanged);
            this.SourceInitialized += new System.EventHandler(this.OnSourceInitialized);
            InitializeComponent();
            // DataContext is assigned first, then ReInit loads the state for the given code,
            // channel and type into the bound view model.
            DataContext = _dataContext;
            _dataContext.ReInit(code, channel, type);
        }
    }
}
