/*
 * Contract for a named component that takes value changes of any type and carries a settable
 * MediatorBase.
 */
using Mconsole.Commom.Models.Mediator;

namespace Mconsole.Commom.Interface
{
    /// <summary>
    /// UI上某控件发生变化时所带来的参数变化，此时固可以用代码进行适当事件处理(只依赖事实)
    /// 该接口对应调用该接口需要在某个程序集内完成的
    /// 但如果该动作发生即发生其他事情，该接口无法满足实现这种跨窗口跨程序集的事件
    /// 场景：暂时只用于声道面板组件跨程序集时
    /// </summary>
    public interface IChange
    {
        void ValueChange<T>(T data);
        MediatorBase Mediator { get; set; }
        string Name { get; set; }
    }
}
