using Mconsole.Modules.ViewModels;
using System.Windows;

namespace Mconsole.Modules.Views
{
    public partial class InPutNullProcessView
    {
        /// <summary>When the popup opens, the bar shows how many of the process's parameters the device has.</summary>
        private void PopupBlockOperate_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (pb_Main.IsVisible)
                progressBar.Value = (DataContext as InPutNullProcessViewModel)?.VU?.Level ?? 0;
        }
    }
}
