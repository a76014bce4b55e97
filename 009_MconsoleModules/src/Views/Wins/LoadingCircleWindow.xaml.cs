/*
 * Prism dialog host window for a loading indicator; its base class and layout come from the XAML
 * half of this partial class.
 */
using Mconsole.Modules.ViewModels;
using Prism.Services.Dialogs;
using System;

namespace Mconsole.Modules.Views.Wins
{
    /// <summary>
    /// LoadingCircleWindow.xaml 的交互逻辑
    /// </summary>
    public partial class LoadingCircleWindow : IDialogWindow
    {
        public LoadingCircleWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Dialog result that the Prism dialog service hands back to the caller on close.
        /// </summary>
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
