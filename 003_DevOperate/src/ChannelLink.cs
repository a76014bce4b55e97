using System.Collections.Generic;
using System.Collections;

namespace DevOperate
{
    /// <summary>
    /// Link gain data for one spectrum analyser; both fields start null and must be created by the
    /// caller.
    /// </summary>
    public class ChannelLink
    {
        /// <summary>
        /// 用于解析频谱仪联动增益时获取频谱仪最多支持的通道数目
        /// 例如散射是6通道，MPM是5通道
        /// </summary>
        public ArrayList channels;

        /// <summary>
        /// key = pnmID，value = channels
        /// 分别存储三种联动模式下使用的增益值
        /// 例如，在“差值模式”中key为30，则value为通道列表，这些通道均使用增益30
        /// 例如，在“比值模式”中key为30，则value为通道列表，这些通道均使用增益30
        /// 例如，在“比值模式”中key为40，则value为通道列表，这些通道均使用增益40
        /// </summary>        
        public Dictionary<string, ArrayList> linkParas;
    }
}
