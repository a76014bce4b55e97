using System.Collections;
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Controls;
using Prism.Regions;

namespace Mconsole.RegionAdapters
{
	/// <summary>Keeps a panel's children (or a ribbon's items) in step with a region's views.</summary>
	internal static class RegionViews
	{
		public static void Sync(IRegion region, UIElementCollection children)
		{
			region.Views.CollectionChanged += delegate (object s, NotifyCollectionChangedEventArgs e)
			{
				if (e.OldItems != null) foreach (UIElement view in e.OldItems) children.Remove(view);
				if (e.NewItems != null) foreach (UIElement view in e.NewItems) children.Add(view);
			};
		}

		public static void Sync(IRegion region, ItemCollection items)
		{
			region.Views.CollectionChanged += delegate (object s, NotifyCollectionChangedEventArgs e)
			{
				if (e.OldItems != null) foreach (object view in e.OldItems) items.Remove(view);
				if (e.NewItems != null) foreach (object view in e.NewItems) items.Add(view);
			};
		}
	}

	/// <summary>The data of a tab strip region: how many of its pages are visible.</summary>
	public class ShowRegionList
	{
		public int VisibleCount { get; set; }
	}

	/// <summary>A tab page that can be closed when its region shows more than one page.</summary>
	public class CusTabItem : TabItem
	{
		public bool CanClosed { get; set; }
	}
}
