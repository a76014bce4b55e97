/*
 * Declares OnNavigatedTo, which receives an object parameter when navigated to.
 */
namespace Mconsole.Modules.Models.Meeting
{
    public interface INavigable
    {
        void OnNavigatedTo(object parameter);
    }
}
