using Prism.Regions;
using System.Linq;

namespace Mconsole.Commom.MVVM
{
    /// <summary>
    /// Region helpers the region adapters use.
    /// </summary>
    public static class RegionExtensions
    {
        /// <summary>
        /// Position of a view in the region's views, -1 when the region does not hold it.
        /// </summary>
        public static int GetIndex(this IRegion region, object view)
        {
            return region.Views.ToList().IndexOf(view);
        }
    }
}
