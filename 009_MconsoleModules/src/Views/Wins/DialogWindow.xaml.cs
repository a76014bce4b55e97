/*
 * Window that hosts Prism dialogs: it loads its XAML layout and implements IDialogWindow so the
 * dialog service can show it and carry a result back.
 */
using Mconsole.Commom.Services;
using Mconsole.Controls.Crl;
using Mconsole.Modules.ViewModels;
using Prism.Services.Dialogs;
using System;
using System.Windows;
using System.Windows.Input;

namespace Mconsole.Modules.Views.Wins
{
    /// <summary>
    /// DialogWindow.xaml 的交互逻辑
    /// </summary>
    public partial class DialogWindow : MCWindow, IDialogWindow
    {
        public DialogWindow()
        {
            InitializeComponent();
        }

        private void DialogWindow_KeyDown(object sender, KeyEventArgs e)
        {
        }
        /// <summary>
        /// Holds the IDialogResult that Prism's dialog service passes to the caller's callback once
        /// the window closes.
        /// </summary>
        public IDialogResult Result { get ; set ; }

        protected override void OnSourceInitialized(EventArgs e)
        {
            base.OnSourceInitialized(e);
        }
        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
        }
    }
}
