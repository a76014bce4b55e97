using Prism.Events;

namespace Mconsole.Modules.Models.Events
{
    /// <summary>
    /// 删除一个会议设备(左侧右键菜单点击删除会发布)
    /// </summary>
    public class RemoveMeetingDev : PubSubEvent<string>
    {
    }
}
