/*
 * Frame-based page navigation. A page key is resolved from the Prism container as a named
 * registration, the page is handed the navigation parameter if it implements INavigable, and it is
 * then shown in the Frame supplied at construction. GoBack and GetContent work on that same
 * Frame's history and current content.
 */
using Mconsole.Resx.MeetingResx.MeetingConfig;
using Prism.Events;
using Prism.Ioc;
using Prism.Services.Dialogs;
using System.Collections.Generic;
using System.Windows.Controls;

namespace Mconsole.Modules.Models.Meeting
{
    public class NavigationService : INavigationService
    {
        private readonly Frame _frame;

        private readonly Dictionary<string, Page> _pageCache;

        private readonly IDialogService _dialogService;

        private readonly IEventAggregator _eventAggregator;

        public NavigationService(Frame frame, IDialogService dialogService, IEventAggregator eventAggregator)
        {
            _dialogService = dialogService;
            _frame = frame;
            _eventAggregator = eventAggregator;
            _pageCache = new Dictionary<string, Page>();
        }

        public void Navigate(string pageKey, object parameter = null)
        {

            Page page = GetOrCreatePage(pageKey, parameter);

            _frame.Navigate(page);
        }



        /// <summary>
        /// A call with only a key binds to this overload rather than to the one with the optional
        /// parameter, and it forwards null.
        /// </summary>
        public void Navigate(string pageKey)
        {
            Navigate(pageKey, null);
        }


        public void GoBack()
        {
            // With no history, the call does nothing.
            if (_frame.CanGoBack)
            {
                _frame.GoBack();
            }
        }

        private Page GetOrCreatePage(string pageKey, object param = null)
        {
            // Both branches make the same call.
            if (Equals(pageKey, MeetingPagesResx.Meeting.Presets.ToString()))
            {
                return CreatePage(pageKey, param);
            }
            return CreatePage(pageKey, param);
        }

        /// <summary>
        /// The page registered for navigation under pageKey; an INavigable page is handed the
        /// parameter.
        /// </summary>
        private Page CreatePage(string pageKey, object parameter = null)
        {
            // OnNavigatedTo runs before the page is placed in the Frame; pages that do not
            // implement INavigable get no parameter.
            Page page = ContainerLocator.Container.Resolve<object>(pageKey) as Page;
            (page as INavigable)?.OnNavigatedTo(parameter);
            return page;
        }

        /// <summary>
        /// Gives the short type Name of the content, without its namespace.
        /// </summary>
        public string GetContent()
        {
            // Returns null when the frame has no content.
            return _frame.Content?.GetType().Name;
        }
    }
}
