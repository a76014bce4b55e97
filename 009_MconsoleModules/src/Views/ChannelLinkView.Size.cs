/*
 * Gives ChannelLinkView, CommunicationView and CameraSettingView SizeChanged handlers that leave
 * the layout as it is. It also gives ChannelLinkView a field holding a channel number.
 */
using System.Windows;

namespace Mconsole.Modules.Views
{
    public partial class ChannelLinkView
    {
        /// <summary>
        /// Number of the channel the first checked box names.
        /// </summary>
        private int _channalIndex;

        private void OnSizeChanged(object sender, SizeChangedEventArgs e)
        {
        }
    }

    public partial class CommunicationView
    {
        private void OnSizeChanged(object sender, SizeChangedEventArgs e)
        {
        }
    }

    public partial class CameraSettingView
    {
        private void OnSizeChanged(object sender, SizeChangedEventArgs e)
        {
        }
    }
}
