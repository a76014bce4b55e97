/*
 * Declares navigation by page key, with or without a parameter, going back, and reading the
 * current content.
 */
namespace Mconsole.Modules.Models.Meeting
{
    public interface INavigationService
    {
        void Navigate(string pageKey, object param);

        void Navigate(string pageKey);

        void GoBack();

        string GetContent();
    }
}
