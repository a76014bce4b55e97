/*
 * Extends ICommand with a Task-returning ExecuteAsync. The generic form adds overloads taking a
 * contravariant T instead of object.
 */
using System.Threading.Tasks;
using System.Windows.Input;

namespace Mconsole.Commom.Interface
{
    /// <summary>
    /// 异步ICommand,通过扩展ICommand接口,额外给出异步相关支持
    /// </summary>
    public interface IAsyncCommand : ICommand
    {
        Task ExecuteAsync(object parameter);

        /// <summary>
        /// This CanExecute has ICommand's signature, so one public method satisfies both
        /// interfaces.
        /// </summary>
        bool CanExecute(object parameter);
    }

    /// <summary>
    /// 扩展ICommand的IAsyncCommand泛型
    /// </summary>
    public interface IAsyncCommand<in T> : IAsyncCommand
    {
        Task ExecuteAsync(T parameter);

        bool CanExecute(T parameter);
    }
}
