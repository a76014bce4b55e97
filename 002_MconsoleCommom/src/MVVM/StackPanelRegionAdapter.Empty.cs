/*
 * Prism region adapter for StackPanel hosts. The base class calls CreateRegion to build a plain
 * Region, which allows several active views, and then calls Adapt with the panel.
 */
using System.Collections.Specialized;
using System.Windows.Controls;
using Prism.Regions;

namespace Mconsole.Commom.MVVM;

public class StackPanelRegionAdapter : RegionAdapterBase<StackPanel>
{
	public StackPanelRegionAdapter(IRegionBehaviorFactory regionBehaviorFactory)
		: base(regionBehaviorFactory)
	{
	}

	protected override void Adapt(IRegion region, StackPanel regionTarget)
	{
		region.Views.CollectionChanged += delegate(object sender, NotifyCollectionChangedEventArgs e)
		{
		};
	}

	protected override IRegion CreateRegion()
	{
		return new Region();
	}
}
