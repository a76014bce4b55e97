/*
 * Output panel. Every constructor chains to the parameterless one, which loads the XAML and hooks
 * disposal of the OutPutViewModel on unload. The view model is built either from a single action
 * or from a channel key taken as it is.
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
    /// OutPutView.xaml 的交互逻辑
    /// </summary>
    public partial class OutPutView : TitleUserControl
    {
        double scrollDistance = 0;
        public OutPutView()
        {
            InitializeComponent();
            // The panel closes with its window: it stops sending for the device's gains.
            Unloaded += (s, e) => (DataContext as OutPutViewModel)?.Dispose();
        }

        /// <summary>
        /// This view model gets only the action, no channel key.
        /// </summary>
        public OutPutView(Action action)
            :this()
        {
            DataContext = new OutPutViewModel(action);
        }

        /// <summary>
        /// The key comes from Global.keylist for the type; the title brush is passed along but the
        /// keyed constructor does not use it.
        /// </summary>
        public OutPutView(Action closeAction, Action maxAction, Enum_Channel_Type type, Brush Titlebrush) 
            :this(DataHandle.GetOutputKey(Global.keylist,type),type,Titlebrush)
        {
            base.closeAction = closeAction;
            base.maxAction = maxAction;
        }

        public OutPutView(string key, Enum_Channel_Type type, Brush Titlebrush) 
            :this()
        {
            DataContext = new OutPutViewModel(key);
        }

        private void FunctionView_ScrollViewer_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
          
        }
        private void ScrollViewer_MouseEnter(object sender, MouseEventArgs e)
        {
            e.Handled = true;
        }
        private void ScrollViewer_MouseLeave(object sender, MouseEventArgs e)
        {
        }
    }
}
