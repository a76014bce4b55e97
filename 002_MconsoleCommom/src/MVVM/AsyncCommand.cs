/*
 * Non-generic variant over object parameters whose delegates ignore the parameter; the
 * constructors adapt a token-taking or parameterless delegate and a parameterless predicate to the
 * generic base.
 */
using Mconsole.Commom.Interface;

using System;
using System.Threading.Tasks;

namespace  Mconsole.Commom.MVVM
{
    public sealed class AsyncCommand : AsyncCommand<object>
    {
        public AsyncCommand(Func<System.Threading.CancellationToken, Task> execute, Func<bool> canExecute = null)
            : base((c, ct) => execute(ct), canExecute == null ? (Func<object, bool>)null : c => canExecute())
        {
        }

        public AsyncCommand(Func<Task> execute, Func<bool> canExecute = null)
            : base((c, ct) => execute(), canExecute == null ? (Func<object, bool>)null : c => canExecute())
        {
        }
    }
}
