/*
 * Extends WPF ICommand with an awaitable ExecuteAsync and a CanExecute that take object.
 */
using System.Threading.Tasks;
using System.Windows.Input;

namespace Mconsole.Commom.Interface;

public interface IAsyncCommand : ICommand
{
	Task ExecuteAsync(object parameter);

	bool CanExecute(object parameter);
}
