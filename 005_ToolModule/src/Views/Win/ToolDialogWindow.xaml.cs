/*
 * Dialog host window built on MCWindow. Result is the IDialogWindow property that carries the
 * dialog's outcome.
 */
using Mconsole.Controls.Crl;
using Prism.Services.Dialogs;

namespace ToolModule.Views.Win
{
    /// <summary>
    /// ToolDialogWindow.xaml 的交互逻辑
    /// </summary>
    public partial class ToolDialogWindow : MCWindow, IDialogWindow
    {
        public ToolDialogWindow()
        {
            InitializeComponent();
        }
        public IDialogResult Result { get; set; }
    }
}
