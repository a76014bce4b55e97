// Stand-in for the Prism.Regions navigation contracts (Prism 8 is not served by the registry).
// The region manager itself lives in the Prism.Wpf stand-in.
using System;
using System.Collections.Generic;
using Prism.Common;

namespace Prism.Regions
{
    public interface INavigationParameters : IParameters { }

    public class NavigationParameters : ParametersBase, INavigationParameters
    {
        public NavigationParameters() { }
        public NavigationParameters(string query) : base(query) { }
    }

    public class NavigationResult
    {
        /// <summary>
        /// The context argument is ignored; Prism's NavigationResult keeps it in a Context
        /// property.
        /// </summary>
        public NavigationResult(NavigationContext context, bool? result) { Result = result; }
        public NavigationResult(NavigationContext context, Exception error) { Error = error; Result = false; }
        public bool? Result { get; }
        public Exception Error { get; }
    }

    public class NavigationContext
    {
        public NavigationContext(IRegionNavigationService navigationService, Uri uri, NavigationParameters navigationParameters = null)
        {
            NavigationService = navigationService;
            Uri = uri;
            // The caller's own parameters object is kept and the query entries are appended to it,
            // so for a key present in both, GetValue finds the passed value. Prism builds a new
            // set from the query and copies the passed entries after it.
            Parameters = navigationParameters ?? new NavigationParameters();
            if (uri != null)
            {
                string text = uri.OriginalString;
                int q = text.IndexOf('?');
                if (q >= 0) foreach (var p in new NavigationParameters(text.Substring(q + 1))) Parameters.Add(p.Key, p.Value);
            }
        }

        public IRegionNavigationService NavigationService { get; }
        public Uri Uri { get; }
        public NavigationParameters Parameters { get; }
    }

    public interface INavigationAware
    {
        void OnNavigatedTo(NavigationContext navigationContext);
        bool IsNavigationTarget(NavigationContext navigationContext);
        void OnNavigatedFrom(NavigationContext navigationContext);
    }

    public interface IConfirmNavigationRequest : INavigationAware
    {
        void ConfirmNavigationRequest(NavigationContext navigationContext, Action<bool> continuationCallback);
    }

    public interface IRegionNavigationService
    {
        IRegion Region { get; }
        void RequestNavigate(Uri target, Action<NavigationResult> navigationCallback, NavigationParameters navigationParameters);
    }

    public interface IViewsCollection : IEnumerable<object>, System.Collections.Specialized.INotifyCollectionChanged
    {
        bool Contains(object value);
    }

    public interface IRegion
    {
        string Name { get; set; }
        IViewsCollection Views { get; }
        IViewsCollection ActiveViews { get; }
        IRegionManager RegionManager { get; set; }
        IRegionNavigationService NavigationService { get; }
        IRegionManager Add(object view);
        IRegionManager Add(object view, string viewName);
        void Remove(object view);
        void RemoveAll();
        void Activate(object view);
        void Deactivate(object view);
        void RequestNavigate(Uri target, Action<NavigationResult> navigationCallback, NavigationParameters navigationParameters);
    }

    public interface IRegionCollection : IEnumerable<IRegion>
    {
        IRegion this[string regionName] { get; }
        void Add(IRegion region);
        bool Remove(string regionName);
        bool ContainsRegionWithName(string regionName);
    }

    public interface IRegionManager
    {
        IRegionCollection Regions { get; }
        IRegionManager CreateRegionManager();
        IRegionManager RegisterViewWithRegion(string regionName, Type viewType);
        void RequestNavigate(string regionName, Uri source, Action<NavigationResult> navigationCallback, NavigationParameters navigationParameters);
    }

    public static class NavigationExtensions
    {
        /// <summary>
        /// These overloads pass a null callback where Prism's pass a callback that does nothing.
        /// </summary>
        public static void RequestNavigate(this IRegionManager manager, string regionName, string source) =>
            manager.RequestNavigate(regionName, new Uri(source, UriKind.RelativeOrAbsolute), null, null);
        public static void RequestNavigate(this IRegionManager manager, string regionName, string source, Action<NavigationResult> callback) =>
            manager.RequestNavigate(regionName, new Uri(source, UriKind.RelativeOrAbsolute), callback, null);
        public static void RequestNavigate(this IRegionManager manager, string regionName, string source, NavigationParameters parameters) =>
            manager.RequestNavigate(regionName, new Uri(source, UriKind.RelativeOrAbsolute), null, parameters);
        public static void RequestNavigate(this IRegionManager manager, string regionName, string source, Action<NavigationResult> callback, NavigationParameters parameters) =>
            manager.RequestNavigate(regionName, new Uri(source, UriKind.RelativeOrAbsolute), callback, parameters);
        public static void RequestNavigate(this IRegion region, string source) =>
            region.RequestNavigate(new Uri(source, UriKind.RelativeOrAbsolute), null, null);
        public static void RequestNavigate(this IRegion region, string source, NavigationParameters parameters) =>
            region.RequestNavigate(new Uri(source, UriKind.RelativeOrAbsolute), null, parameters);
        public static void RequestNavigate(this IRegion region, string source, Action<NavigationResult> callback, NavigationParameters parameters) =>
            region.RequestNavigate(new Uri(source, UriKind.RelativeOrAbsolute), callback, parameters);
    }
}
