using Prism.Events;

namespace Mconsole.Modules.Models.Events
{
    /// <summary>
    /// div 显示/关闭 是否启用(蓝色气泡功能)
    /// </summary>
    public class EnabledMag : PubSubEvent<bool> { }
}
