using Prism.Common;
using Prism.Events;

namespace Mconsole.Modules.Models.Events
{
    /// <summary>
    /// 最大化窗口
    /// </summary>
    public class FuncViewMaxEvent : PubSubEvent<ParametersBase> { }
}
