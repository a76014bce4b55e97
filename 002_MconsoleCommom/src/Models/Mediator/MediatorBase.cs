/*
 * Abstract contract for mediators that receive a typed value and its IChange.
 */
using Mconsole.Commom.Interface;

namespace Mconsole.Commom.Models.Mediator
{
    public abstract class MediatorBase
    {
        public abstract void ValueChangeInvoke<T>(T data, IChange change);
    }
}
