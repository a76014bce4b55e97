/*
 * Prism dialog host window built on MCWindow: it loads its XAML layout and holds the Result that
 * the dialog service returns to the caller. Both lifecycle overrides only defer to the base
 * window.
 */
using System;
using System.Windows;
using Mconsole.Commom.Services;
using Mconsole.Controls.Crl;
using Mconsole.Modules.ViewModels;
using Prism.Services.Dialogs;

namespace Mconsole.Modules.Views.Wins.Tempale
{
    /// <summary>
    /// SizeDialogWindow.xaml 的交互逻辑
    /// </summary>
    public partial class SizeDialogWindow : MCWindow, IDialogWindow
    {
        public SizeDialogWindow()
        {
            InitializeComponent();
        }

        
        public IDialogResult Result { get; set; }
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
