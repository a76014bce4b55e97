/*
 * Registers the matrix, mixer mask, ANC and auto-mix panels for region navigation. Each is keyed
 * by a literal equal to its class name, and navigation requests must use that same string.
 */
using Mconsole.Modules.Views;
using Prism.Ioc;

namespace Mconsole.Modules
{
    /// <summary>Matrix and conference panels.</summary>
    internal static class MixRegistrations
    {
        public static void Register(IContainerRegistry containerRegistry)
        {
            containerRegistry.RegisterForNavigation<In_Out_MatrixMixView>("In_Out_MatrixMixView");
            containerRegistry.RegisterForNavigation<MixerMaskView>("MixerMaskView");
            containerRegistry.RegisterForNavigation<ANCView>("ANCView");
            containerRegistry.RegisterForNavigation<AutoMixView>("AutoMixView");
        }
    }
}
