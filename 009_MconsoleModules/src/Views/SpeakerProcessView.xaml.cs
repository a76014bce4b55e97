/*
 * Code-behind for the speaker processing view. The three-argument constructor binds a view model
 * taken from the Prism container and reloads it for the given device channel.
 */
using DevOperate;
using Mconsole.Modules.ViewModels;
using Prism.Ioc;
using System;
using System.Windows;

namespace Mconsole.Modules.Views
{
    /// <summary>
    /// SpeakerProcessView.xaml 的交互逻辑
    /// </summary>
    public partial class SpeakerProcessView 
    {
        /// <summary>
        /// This field initializer resolves the model for every instance, though only the
        /// three-argument constructor binds it.
        /// </summary>
        private SpeakerProcessViewModel _dataContext = ContainerLocator.Container.Resolve<SpeakerProcessViewModel>();
                
        public SpeakerProcessView()
        {
            InitializeComponent();            
        }

        public SpeakerProcessView(string code, string channel, Enum_Channel_Type type) : base(code, channel, type)
        {
            InitializeComponent();
            // The view model is bound first, then ReInit prepares it for the passed code, channel
            // and type.
            DataContext = _dataContext;
            _dataContext.ReInit(code, channel, type);
        }
    }
}
