/*
 * Lets a Prism region target a WPF StackPanel. Adapt subscribes to the region's view collection
 * and mirrors each addition and removal into the panel's Children. CreateRegion makes every view
 * in the region active at once. Each change is handled through its first item only, either
 * NewItems[0] or OldItems[0].
 */
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Controls;
using Prism.Regions;
namespace Mconsole.Commom.MVVM
{
    public class StackPanelRegionAdapter : RegionAdapterBase<StackPanel>
    {
        public StackPanelRegionAdapter(IRegionBehaviorFactory regionBehaviorFactory) : base(regionBehaviorFactory)
        {
        }

        // Methods
        protected override void Adapt(IRegion region, StackPanel regionTarget)
        {
            region.Views.CollectionChanged += delegate (object sender, NotifyCollectionChangedEventArgs e) {
                // Other actions, such as Replace, Move or Reset, leave the panel unchanged.
                switch (e.Action)
                {
                    case NotifyCollectionChangedAction.Add:
                        {
                            // GetIndex gives the view's position among the region's views; for
                            // example, the third view returns 2, which becomes slot 4.
                            int index = region.GetIndex(e.NewItems[0]);
                            if (index > 0)
                            {
                                // Doubles the slot: view index 1 aims for child slot 2, index 3 for
                                // slot 6, and index 0 stays 0.
                                index = index * 2;
                            }
                            // Insert needs index ≤ Children.Count, so the slot is capped at the
                            // current child count.
                            regionTarget.Children.Insert(System.Math.Min(index, regionTarget.Children.Count), (UIElement)e.NewItems[0]);
                            break;
                        }
                    case NotifyCollectionChangedAction.Remove:
                        regionTarget.Children.Remove((UIElement)e.OldItems[0]);
                        break;
                }
            };
        }

        /// <summary>
        /// AllActiveRegion keeps every added view active, so all of them show in the panel
        /// together.
        /// </summary>
        protected override IRegion CreateRegion() =>
            new AllActiveRegion();

    }
}
