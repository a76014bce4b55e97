/*
 * Hosts a Prism region in a StackPanel, where every added view stays active, and gives the panel a
 * faint random background on each load. Newly activated CusTabItem views become closable unless
 * the panel's ShowRegionList data context reports a VisibleCount of one or less.
 */
using System;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Prism.Regions;

namespace Mconsole.RegionAdapters
{
	public class StackPanelRegionAdapter : RegionAdapterBase<StackPanel>
	{
		public StackPanelRegionAdapter(IRegionBehaviorFactory regionBehaviorFactory) : base(regionBehaviorFactory)
		{
		}

		protected override void Adapt(IRegion region, StackPanel regionTarget)
		{
			RegionViews.Sync(region, regionTarget.Children);
			regionTarget.Loaded += delegate (object s, RoutedEventArgs e)
			{
				StackPanel stackPanel = s as StackPanel;
				if (stackPanel != null)
				{
					stackPanel.Background = new ImageBrush(new BitmapImage(new Uri($"/Mconsole;component/Resources/bg_{new Random((int)DateTime.Now.Ticks).Next(1, 6)}.jpg", UriKind.Relative)));
					stackPanel.Background.Opacity = 0.3;
				}
			};
			region.ActiveViews.CollectionChanged += delegate (object s, NotifyCollectionChangedEventArgs e)
			{
				if (e.Action != NotifyCollectionChangedAction.Add)
				{
					return;
				}
				ShowRegionList showRegionList = regionTarget.DataContext as ShowRegionList;
				// With a VisibleCount of 1 the tabs keep their setting, and with 2 they become
				// closable. If the data context is not a ShowRegionList, the lifted comparison
				// with null is false, so the tabs are made closable too.
				if (showRegionList?.VisibleCount <= 1)
				{
					return;
				}
				e.NewItems.OfType<CusTabItem>().ToList<CusTabItem>().ForEach(delegate (CusTabItem x)
				{
					x.CanClosed = true;
				});
			};
		}

		protected override IRegion CreateRegion()
		{
			return new AllActiveRegion();
		}
	}
}
