/*
 * Bindable row for one channel. Channel, ChannelName, Name and IsLock notify through Prism's
 * SetProperty. The index, type, routing and microphone values are plain auto-properties that raise
 * no PropertyChanged.
 */
using Prism.Mvvm;

namespace Mconsole.Modules.Models.Win
{
    public class ChannelNameModel : BindableBase
    {
        private string _channel;
        private string _channelName;
        private string _name;
        /// <summary>
        /// Rows start locked unless a caller clears IsLock.
        /// </summary>
        private bool _isLock = true;
        public string Channel
        {
            get { return _channel; }
            set { SetProperty(ref _channel, value); }
        }

        public string ChannelName
        {
            get { return _channelName; }
            set { SetProperty(ref _channelName, value); }
        }

        public string Name
        {
            get { return _name; }
            set { SetProperty(ref _name, value); }
        }

        public bool IsLock
        {
            get { return _isLock; }
            set { SetProperty(ref _isLock, value); }
        }

        /// <summary>The row's label in the list (the dialog may prefix the group's name).</summary>
        public string channelName
        {
            get { return _channelName; }
            // Writes the same field as ChannelName and raises PropertyChanged under the name
            // ChannelName, so both spellings stay in step and bindings on ChannelName refresh.
            set { SetProperty(ref _channelName, value, nameof(ChannelName)); }
        }

        public int ChannelIdx { get; set; }
        public int NameMax { get; set; }
        public byte ChannelType { get; set; }
        public string Processingchannel { get; set; }
        public string Dante { get; set; }
        public string AES67 { get; set; }
        public int MicType { get; set; }
        public int MicSens { get; set; }
      }
}
