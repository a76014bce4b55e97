using Prism.Regions;
using System;

namespace  Mconsole.Commom.MVVM
{
    /// <summary>
    /// This class contains base region interaction code to reduce redundant memebers in inheritance
    /// </summary>
    public class RegionViewModelBase : ViewModelBase, INavigationAware, IConfirmNavigationRequest
    {
        /// <summary>
        /// Private setter; assigned once in the constructor.
        /// </summary>
        protected IRegionManager RegionManager { get; private set; }

        /// <summary>
        /// For view models the container builds without a region manager.
        /// </summary>
        public RegionViewModelBase()
        {
        }

        /// <summary>
        /// Default ctor.
        /// Accepts an injected region manager instance
        /// </summary>
        /// <param name="regionManager"> : the region manager instance </param>
        public RegionViewModelBase(IRegionManager regionManager)
        {
            RegionManager = regionManager;
        }

        /// <summary>
        /// Used for continuation interrupt. When you navigate to "this", and then navigate to "another"
        /// I'll have a chance to accept/disagree this navigation
        /// WARNING : must call the given callback method, otherwise navigation would not goes on at all
        /// </summary>
        /// <param name="navigationContext"></param>
        /// <param name="continuationCallback"></param>
        public virtual void ConfirmNavigationRequest(NavigationContext navigationContext, Action<bool> continuationCallback)
        {
            // Always approves leaving; overrides that need to veto must still invoke the callback,
            // with false, or navigation stalls.
            continuationCallback(true);
        }

        /// <summary>
        /// Used for multi-instance view, to determine
        /// if this view could handle a request.
        /// If yes, we'll be reused; if not, I'm going to be created for a another view
        /// </summary>
        /// <param name="navigationContext"> : navigation context of the new view </param>
        /// <returns> determine value </returns>
        public virtual bool IsNavigationTarget(NavigationContext navigationContext)
        {
            // Returning true makes the region reuse this existing instance for every navigation
            // request.
            return true;
        }

        /// <summary>
        /// Called after the region forgets about this view
        /// </summary>
        /// <param name="navigationContext"> : navigation context of leaving process </param>
        public virtual void OnNavigatedFrom(NavigationContext navigationContext)
        {
        }

        /// <summary>
        /// Called before the region gets this view instance, in order to
        /// give the view a chance to do something before it's loaded
        /// </summary>
        /// <param name="navigationContext"> : navigation context of request URI </param>
        public virtual void OnNavigatedTo(NavigationContext navigationContext)
        {
        }
    }
}
