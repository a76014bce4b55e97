/*
 * Hosts a Prism region in a DockPanel, where every added view stays active, and gives the panel a
 * faint random background image each time it loads.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Prism.Regions;

namespace Mconsole.RegionAdapters
{
	public class DockPanelRegionAdapter : RegionAdapterBase<DockPanel>
	{
		public DockPanelRegionAdapter(IRegionBehaviorFactory regionBehaviorFactory) : base(regionBehaviorFactory)
		{
		}

		protected override void Adapt(IRegion region, DockPanel regionTarget)
		{
			RegionViews.Sync(region, regionTarget.Children);
			regionTarget.Loaded += delegate (object s, RoutedEventArgs e)
			{
				DockPanel dockPanel = s as DockPanel;
				if (dockPanel != null)
				{
					// Next(1, 6) yields 1 to 5, so the URI names one of bg_1.jpg to bg_5.jpg in
					// the Mconsole assembly's resources.
					dockPanel.Background = new ImageBrush(new BitmapImage(new Uri($"/Mconsole;component/Resources/bg_{new Random((int)DateTime.Now.Ticks).Next(1, 6)}.jpg", UriKind.Relative)));
					dockPanel.Background.Opacity = 0.3;
				}
			};
		}

		protected override IRegion CreateRegion()
		{
			return new AllActiveRegion();
		}
	}
}
