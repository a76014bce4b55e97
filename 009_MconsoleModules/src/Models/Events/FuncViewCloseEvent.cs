using Prism.Common;
using Prism.Events;

namespace Mconsole.Modules.Models.Events
{
    /// <summary>
    /// 关闭窗口
    /// </summary>
    public class FuncViewCloseEvent : PubSubEvent<ParametersBase> { }
}
