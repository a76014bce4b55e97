using DevOperate;
using Mconsole.Commom;
using Mconsole.Commom.Convert;
using Mconsole.Controls.Crl;
using Mconsole.CoreService.Service;
using Mconsole.MainViewToolControl;
using Mconsole.Modules.Models.Control;
using Mconsole.Modules.ViewModels;
using Mconsole.Modules.ViewModels.Control;
using Mconsole.RBAC;
using Prism.Navigation.Regions;
using Prism.Services.Dialogs;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

namespace Mconsole.Modules.Views
{
    /// <summary>
    /// In_Out_MatrixMixView.xaml 的交互逻辑
    /// </summary>
    public partial class In_Out_MatrixMixView : TitleUserControl
    {
        /// <summary>
        /// Parameterless constructor; it only loads the XAML.
        /// </summary>
        public In_Out_MatrixMixView()
        {
            InitializeComponent();
        }
        public In_Out_MatrixMixView(Action closeAction, Action maxAction, Enum_Channel_Type type)
        {
            InitializeComponent();


        }
        /// <summary>
        /// The key, channel type and title brush are not used; the result is the same as the
        /// parameterless constructor.
        /// </summary>
        public In_Out_MatrixMixView(string key, Enum_Channel_Type type, Brush Titlebrush)
        {
            InitializeComponent();
        }
    }
}
