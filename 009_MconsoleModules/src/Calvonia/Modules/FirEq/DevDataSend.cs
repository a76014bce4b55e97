using DevOperate;
using PeltaNix.Model;

namespace Calvonia.Modules.ViewModels
{
    /// <summary>
    /// The FIR-based EQ frames of a device's channel.
    /// </summary>
    public static class DevDataSend
    {
        /// <summary>
        /// The link entry of the device (the current device when the DevMess names none).
        /// </summary>
        public static DevRelatedInfo Link(DevMess dev)
        {
            return CSysMess.GetDevRelatedInfoForGUID(dev?.DevGuid) ?? CSysMess.CurDevRel;
        }

        /// <summary>
        /// The channel's FIR coefficients, in one frame.
        /// </summary>
        public static DataFrame Fir_Preset_Data_Write(DevMess dev, float[] data)
        {
            FIRDataSet set = new FIRDataSet { Channel = (byte)dev.ChannelID, Data = data };
            return Build(dev, set, CFunIndex.FUN_FIR_DATA_SET);
        }

        /// <summary>
        /// The channel's FIR setting: its order (point count).
        /// </summary>
        public static DataFrame FIRSetting_Data_Send(DevMess dev, FilterTarget target)
        {
            FIRParam param = new FIRParam { Channel = (byte)dev.ChannelID, Order = target.PointNum };
            return Build(dev, param, CFunIndex.FUN_FIR_PARAM_SET);
        }

        private static DataFrame Build(DevMess dev, object block, CFunIndex fun)
        {
            DevRelatedInfo rel = Link(dev);
            if (rel == null) return null;
            return DataAnalysis.BuildFrame(new BaseMode { ProductID = rel.proid, DevAddr = rel.addr }, block, fun);
        }
    }

    /// <summary>
    /// The FIR a setting frame is for: the channel and its point count.
    /// </summary>
    public class FilterTarget
    {
        public FilterTarget(int channelID)
        {
            ChannelID = channelID;
        }

        public int ChannelID { get; }
        public byte PointNum { get; set; }
    }
}
