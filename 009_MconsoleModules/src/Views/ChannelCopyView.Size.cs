/*
 * Forwards changes in the source, target and channel-type selections to commands of the
 * ChannelCopyViewModel held in DataContext.
 */
using Mconsole.Modules.ViewModels;
using System.Windows;
using System.Windows.Controls;

namespace Mconsole.Modules.Views
{
    public partial class ChannelCopyView
    {
        private void OnSizeChanged(object sender, SizeChangedEventArgs e)
        {
        }

        /// <summary>
        /// Null when DataContext is missing or of another type; every handler below then does
        /// nothing.
        /// </summary>
        private ChannelCopyViewModel Model => DataContext as ChannelCopyViewModel;

        private void SourceDevice_SelectionChanged(object sender, SelectionChangedEventArgs e) => Model?.SourceDeviceCommand.Execute();

        private void TargetDevice_SelectionChanged(object sender, SelectionChangedEventArgs e) => Model?.TargetDeviceCommand.Execute();

        /// <summary>A channel type chosen lists the target's channels of that type, once a target is chosen.</summary>
        private void ChannelType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (Model?.TargetDevice != null)
                Model.ChannelCommand.Execute();
        }
    }
}
