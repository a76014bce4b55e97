using DevOperate;
using Mconsole.Commom;
using Mconsole.Services;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;

namespace Mconsole.Modules.ViewModels
{
    public partial class ChannelCopyViewModel
    {
        /// <summary>
        /// Once the target is chosen: the channel type chosen must be the source device's kind;
        /// then the parameters offered are the source device's modules, each checked.
        /// </summary>
        private void CheckChannelType()
        {
            if (ChannelType == null || ChannelType.Value != GetChannelType(SourceDevice.DeviceInfo.DeviceName).ToString())
            {
                ParamterList = new ObservableCollection<CheckBoxItem>();
                XMessageBox.Show("通道种类与源设备不符", "提示", MessageBoxButton.OK, MessageBoxImage.Information);
                return;
            }
            ParamterList = CreatePatamList(SourceDevice.DeviceInfo.guid);
            foreach (CheckBoxItem item in ParamterList)
                item.IsCheckEvent += ParamCheckEvent;
        }

        /// <summary>
        /// Copies the checked modules of the source channel into one target channel and writes
        /// them to the target device.
        /// </summary>
        private void DevCopyChannel(DevMess sourceData, DevMess targetData, List<string> modules, Enum_Channel_Type channelType, string sourceChannel, string targetChannel, string deviceName)
        {
            DevChannel from = SourceDevice.DeviceInfo.Channels.FirstOrDefault(c => c.Id.ToString() == sourceChannel);
            DevChannel to = TargetDevice.DeviceInfo.Channels.FirstOrDefault(c => c.Id.ToString() == targetChannel);
            if (from == null || to == null)
                return;
            DevOperateRelevantMethod.Instance.CopyChannel(TargetDevice.DeviceInfo, sourceData, targetData, modules, from, to);
        }

        /// <summary>
        /// Copies the source device's FIR of every channel into the target device and writes each
        /// (its setting, then its coefficients) to the target device.
        /// </summary>
        private void DevCopy(Dictionary<string, List<FIRDataSet>> source, Dictionary<string, List<FIRDataSet>> target, DevRelatedInfo sourceDevice, DevMess targetData, Enum_Channel_Type channelType)
        {
            if (source == null)
                return;
            if (target == null)
                targetData.FIRData = target = new Dictionary<string, List<FIRDataSet>>();
            Dictionary<string, FIRParam> sourceParams = sourceDevice.DeviceObject?.FirParam_In_Dict;
            foreach (KeyValuePair<string, List<FIRDataSet>> channel in source)
            {
                List<FIRDataSet> chunks = channel.Value.Select(d => new FIRDataSet { PresetNo = d.PresetNo, Channel = d.Channel, ChunkNo = d.ChunkNo, Data = d.Data?.ToArray() }).ToList();
                if (chunks.Count == 0)
                    continue;
                target[channel.Key] = chunks;
                FIRParam param = sourceParams != null && sourceParams.TryGetValue(channel.Key, out FIRParam p) ? p : new FIRParam { Order = (ushort)chunks.Sum(c => c.Data?.Length ?? 0) };
                DevOperateRelevantMethod.Instance.SendFrames(TargetDevice.DeviceInfo, _fIROperated.WriteFirParam(TargetDevice.DeviceInfo, channel.Key, param, chunks));
            }
        }
    }
}
