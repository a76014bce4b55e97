/*
 * Shows the input power panel: the constructor taking actions resolves a key for the channel type
 * through DataHandle.GetOutputKey and chains to the key constructor, which builds an
 * InputPowerViewModel for that key and disposes it when the control unloads.
 */
using DevOperate;
using Mconsole.Commom;
using Calvonia.Modules.ViewModels;
using Mconsole.Controls.Crl;
using Mconsole.Modules.Fun;
using Mconsole.RBAC;
using Prism.Services.Dialogs;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Mconsole.Modules.Views
{
    /// <summary>
    /// InputPowerView.xaml 的交互逻辑
    /// </summary>
    public partial class InputPowerView : TitleUserControl
    {
        public InputPowerView()
        {
            InitializeComponent();

        }

        public InputPowerView(Action action, Enum_Channel_Type type)
        {
            InitializeComponent();
        }

        /// <summary>
        /// The chained constructor runs first, so DataContext already exists when the close and
        /// maximise actions are stored on the base.
        /// </summary>
        public InputPowerView(Action closeAction, Action maxAction, Enum_Channel_Type type,
            Brush Titlebrush)
            : this(DataHandle.GetOutputKey(Global.keylist, type), type, Titlebrush)
        {
            base.closeAction = closeAction;
            base.maxAction = maxAction;
        }
        /// <summary>
        /// The rows are the device's phantom power blocks; the panel starts on the key's channel.
        /// </summary>
        public InputPowerView(string key, Enum_Channel_Type type, Brush Titlebrush)
        {
            InitializeComponent();
            DataContext = new InputPowerViewModel(key);
            // The lambda reads DataContext at unload time, so if it has been replaced by something
            // other than an InputPowerViewModel nothing is disposed.
            Unloaded += (s, e) => (DataContext as InputPowerViewModel)?.Dispose();
        }



        private void ScrollViewer_MouseEnter(object sender, MouseEventArgs e)
        {
            ;
        }

        private void ScrollViewer_MouseLeave(object sender, MouseEventArgs e)
        {
            ;
        }
    }
}
