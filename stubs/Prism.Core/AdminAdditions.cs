// Prism stand-in (Prism 8 is not served here): members the device administration screens call.
using System;

namespace Prism.Regions
{
    public static class RegionNavigationCallbackExtensions
    {
        public static void RequestNavigate(this IRegion region, string source, Action<NavigationResult> callback) =>
            region.RequestNavigate(new Uri(source, UriKind.RelativeOrAbsolute), callback, null);
    }
}
