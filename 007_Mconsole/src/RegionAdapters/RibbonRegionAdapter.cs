/*
 * Hosts a Prism region in a Ribbon, where every added view stays active, and hands each newly
 * added view the region's manager.
 */
using System;
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Ribbon;
using Prism.Regions;

namespace Mconsole.RegionAdapters
{
	public class RibbonRegionAdapter : RegionAdapterBase<Ribbon>
	{
		public RibbonRegionAdapter(IRegionBehaviorFactory regionBehaviorFactory) : base(regionBehaviorFactory)
		{
		}

		protected override void Adapt(IRegion region, Ribbon regionTarget)
		{
			RegionViews.Sync(region, regionTarget.Items);
			region.Views.CollectionChanged += delegate (object sender, NotifyCollectionChangedEventArgs e)
			{
				if (e.Action != NotifyCollectionChangedAction.Add)
				{
					return;
				}
				// Setting the attached RegionManager property lets regions declared inside the
				// view resolve through this same manager; a view that is not a DependencyObject
				// makes the cast throw.
				foreach (object obj in e.NewItems)
				{
					((DependencyObject)obj).SetValue(RegionManager.RegionManagerProperty, region.RegionManager);
				}
			};
		}

		protected override IRegion CreateRegion()
		{
			return new AllActiveRegion();
		}
	}
}
