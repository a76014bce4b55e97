using DevOperate;
using Mconsole.Commom;
using Mconsole.Controls.Crl;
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
        /// <summary>
        /// Parameterless constructor; it only loads the XAML, so bindings and content come from the
        /// markup and whatever data context the host assigns.
        /// </summary>
        public InputPowerView()
        {
            InitializeComponent();

        }

        /// <summary>
        /// The action and channel type arguments are accepted but not used; this overload builds
        /// the same view as the parameterless one.
        /// </summary>
        public InputPowerView(Action action, Enum_Channel_Type type)
        {
            InitializeComponent();
        }

        public InputPowerView(Action closeAction, Action maxAction, Enum_Channel_Type type,
            Brush Titlebrush)
        {
            InitializeComponent();


        }
        /// <summary>
        /// The key, channel type and title brush are not read here; only the XAML is loaded.
        /// </summary>
        public InputPowerView(string key, Enum_Channel_Type type, Brush Titlebrush)
        {
            InitializeComponent();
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
