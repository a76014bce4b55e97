/*
 * Input source panel for one channel; the keyed constructor gives the view model the key as it is,
 * with no prefix, unlike the other panels.
 */
using DevOperate;
using Mconsole.Controls.Crl;
using Mconsole.Modules.Fun;
using Mconsole.Modules.ViewModels;
using System;
using System.CodeDom;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Mconsole.Modules.Views
{
    /// <summary>
    /// InputSourceView.xaml 的交互逻辑
    /// </summary>
    public partial class InputSourceView : TitleUserControl
    {
        public InputSourceView()
        {
            InitializeComponent();
        }

        public InputSourceView(Action closeAction, Action maxAction,Enum_Channel_Type type, Brush Titlebrush) 
            : this(DataHandle.GetOutputKey(Global.keylist,type), type, Titlebrush)
        {
            base.closeAction = closeAction;
            base.maxAction = maxAction;
        }

        public InputSourceView(string key, Enum_Channel_Type type, Brush Titlebrush) 
            :this()
        {
            DataContext = new InputSourceViewModel(key);
            // Disposal is hooked only here, so a view built only with the parameterless
            // constructor disposes nothing on unload.
            Unloaded += (s, e) => (DataContext as InputSourceViewModel)?.Dispose();
        }
        private void NumberTextBox_KeyDown(object sender, KeyEventArgs e)
        {
        }

        private void MCTextBox_KeyDown(object sender, KeyEventArgs e)
        {
        }
    }
}
