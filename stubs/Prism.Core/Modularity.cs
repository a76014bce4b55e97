// Stand-in for Prism.Modularity (Prism 8 is not served by the registry): modules and their catalog.
using System;
using System.Collections.Generic;
using Prism.Ioc;

namespace Prism.Modularity
{
    public interface IModule
    {
        void RegisterTypes(IContainerRegistry containerRegistry);
        void OnInitialized(IContainerProvider containerProvider);
    }

    public interface IModuleCatalog
    {
        IEnumerable<Type> Modules { get; }
        IModuleCatalog AddModule(Type moduleType);
    }

    public class ModuleCatalog : IModuleCatalog
    {
        private readonly List<Type> _modules = new List<Type>();
        public IEnumerable<Type> Modules => _modules;

        public IModuleCatalog AddModule(Type moduleType)
        {
            if (!_modules.Contains(moduleType)) _modules.Add(moduleType);
            return this;
        }

        /// <summary>Creates each module, lets it register its types, then initializes it.</summary>
        public void Initialize(IContainerExtension container)
        {
            // Prism resolves each module from the container and calls RegisterTypes and
            // OnInitialized on it before moving to the next. Here modules are built with
            // Activator, and all of them register before any initializes.
            var created = new List<IModule>();
            foreach (var type in _modules)
            {
                var module = (IModule)Activator.CreateInstance(type);
                module.RegisterTypes(container);
                created.Add(module);
            }
            foreach (var module in created) module.OnInitialized(container);
        }
    }

    public static class ModuleCatalogExtensions
    {
        public static IModuleCatalog AddModule<T>(this IModuleCatalog catalog) where T : IModule => catalog.AddModule(typeof(T));
    }
}
