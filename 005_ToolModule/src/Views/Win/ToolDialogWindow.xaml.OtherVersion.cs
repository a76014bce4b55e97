/*
 * A window for Prism's dialog service. It implements IDialogWindow with a settable Result property
 * on an MCWindow base.
 */
using Prism.Services.Dialogs;
using System.Windows;

namespace ToolModule.Views.Win
{
    /// <summary>
    /// ToolDialogWindow.xaml 的交互逻辑
    /// </summary>
    public partial class ToolDialogWindow : Mconsole.Controls.Crl.MCWindow, IDialogWindow
    {
		public ToolDialogWindow()
		{
			InitializeComponent();
		}

        public IDialogResult Result { get; set; }
    }
}
