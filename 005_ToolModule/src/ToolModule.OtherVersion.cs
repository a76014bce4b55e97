/*
 * Registers nothing visible here; the Prism initialization hook does nothing when called.
 */
using Prism.Ioc;
using Prism.Modularity;

namespace ToolModule
{
    public class ToolModule : IModule
    {
        public void OnInitialized(IContainerProvider containerProvider)
        {
        } 
    }
}
