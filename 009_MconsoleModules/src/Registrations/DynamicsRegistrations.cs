/*
 * Registers the four dynamics views for navigation under their class names; a navigation request
 * must use exactly these strings to reach them.
 */
using Mconsole.Modules.Views;
using Prism.Ioc;

namespace Mconsole.Modules
{
    /// <summary>Dynamics panels: noise gate, limiter, compressor, extender.</summary>
    internal static class DynamicsRegistrations
    {
        public static void Register(IContainerRegistry containerRegistry)
        {
            containerRegistry.RegisterForNavigation<NoiseGateView>("NoiseGateView");
            containerRegistry.RegisterForNavigation<LimiterView>("LimiterView");
            containerRegistry.RegisterForNavigation<CompressorView>("CompressorView");
            containerRegistry.RegisterForNavigation<ExtenderView>("ExtenderView");
        }
    }
}
