using Mconsole.Modules.ViewModels;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Mconsole.Modules.Dialog
{
    /// <summary>
    /// Progress window of a long device operation: the bar and text of its LoadingCircleViewModel.
    /// </summary>
    public class LoadingCircleDialog : Window
    {
        public LoadingCircleDialog(LoadingCircleViewModel model)
        {
            DataContext = model;
            Width = 320;
            SizeToContent = SizeToContent.Height;
            WindowStyle = WindowStyle.ToolWindow;
            ShowInTaskbar = false;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            ProgressBar bar = new ProgressBar { Height = 12, Maximum = 100 };
            bar.SetBinding(ProgressBar.ValueProperty, new Binding(nameof(LoadingCircleViewModel.CurrentValue)));
            TextBlock text = new TextBlock { Margin = new Thickness(0, 8, 0, 0), TextWrapping = TextWrapping.Wrap };
            text.SetBinding(TextBlock.TextProperty, new Binding(nameof(LoadingCircleViewModel.printText)));
            Content = new StackPanel { Margin = new Thickness(16), Children = { bar, text } };
        }

        /// <summary>
        /// Shows a message (a step or the outcome) under the bar.
        /// </summary>
        public void WriteCNommand(string text)
        {
            ((LoadingCircleViewModel)DataContext).printText = text;
        }
    }
}
