/*
 * Typed overloads over IAsyncCommand; T is contravariant, so IAsyncCommand<object> can be used as
 * IAsyncCommand<string>.
 */
using System.Threading.Tasks;

namespace Mconsole.Commom.Interface;

public interface IAsyncCommand<in T> : IAsyncCommand
{
	Task ExecuteAsync(T parameter);

	bool CanExecute(T parameter);
}
