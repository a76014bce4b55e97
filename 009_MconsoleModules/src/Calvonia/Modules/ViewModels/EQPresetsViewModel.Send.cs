using DevOperate;
using Mconsole.Commom.Events;
using Mconsole.Commom.Helper;
using Mconsole.Services;
using System.Globalization;
using System.IO;
using System.Linq;

namespace Calvonia.Modules.ViewModels
{
    /// <summary>
    /// The device the preset dialog works on, its frames on the device's link and its preset files.
    /// </summary>
    public partial class EQPresetsViewModel
    {
        /// <summary>
        /// The device (and its channel) the dialog was opened for.
        /// </summary>
        public DevMess DevMess { get; set; }

        /// <summary>
        /// Key of the link the last frame went on; its acknowledgements are published as DataReceiveEvent.
        /// </summary>
        private string _linkKey;

        /// <summary>
        /// A web device's frame: web devices take the same frames over the same link.
        /// </summary>
        private void SendCmd(DataFrame frame)
        {
            SendCmd(DevMess, frame);
        }

        /// <summary>
        /// Queues the frame on the device's link; with no link, the frame is answered as refused.
        /// </summary>
        private void SendCmd(DevMess dev, DataFrame frame)
        {
            DevOperateRelevantMethod link = DevOperateRelevantMethod.Instance;
            DevRelatedInfo rel = DevDataSend.Link(dev);
            if (frame == null || rel?.Ip == null || !link.ClientConnectCollection.TryGetValue(rel.Ip, out DevConnection conn))
            {
                _eventAggregator.GetEvent<DataReceiveEvent>().Publish(new DataReceiveModel { key = string.Empty, Err = 1 });
                return;
            }
            _linkKey = conn.Conn._key;
            link.ReceiveBLL.DevWriteBack_Event -= DevWriteBack;
            link.ReceiveBLL.DevWriteBack_Event += DevWriteBack;
            link.DevConn.SendFrameAdd(_linkKey, frame);
        }

        private void DevWriteBack(string key, object baseMode)
        {
            if (key == _linkKey)
                _eventAggregator.GetEvent<DataReceiveEvent>().Publish(new DataReceiveModel { key = key, Err = 0 });
        }

        /// <summary>
        /// Writes the FIR coefficients the device holds for its channel to the preset file, one value a line.
        /// </summary>
        private void FilterFir(Enum_Channel_Type channelType, string savePath)
        {
            float[] taps = FirHelper.GetFirData(DevMess, DevMess.ChannelID.ToString(), channelType);
            File.WriteAllLines(savePath, taps.Select(t => t.ToString("R", CultureInfo.InvariantCulture)));
        }
    }
}
