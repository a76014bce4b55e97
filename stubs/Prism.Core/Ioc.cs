// Stand-in for Prism.Ioc (Prism 8 is not served by the registry): the container abstraction,
// handed on to the Unity container package.
using System;
using Unity;
using Unity.Lifetime;

namespace Prism.Ioc
{
    public interface IContainerProvider
    {
        object Resolve(Type type);
        object Resolve(Type type, string name);
    }

    public interface IContainerRegistry
    {
        IContainerRegistry RegisterInstance(Type type, object instance);
        IContainerRegistry RegisterInstance(Type type, object instance, string name);
        IContainerRegistry RegisterSingleton(Type from, Type to);
        IContainerRegistry RegisterSingleton(Type from, Type to, string name);
        IContainerRegistry Register(Type from, Type to);
        IContainerRegistry Register(Type from, Type to, string name);
        bool IsRegistered(Type type);
    }

    public interface IContainerExtension : IContainerProvider, IContainerRegistry
    {
    }

    /// <summary>The container of the program, handing every call on to Unity.</summary>
    public class UnityContainerExtension : IContainerExtension
    {
        public IUnityContainer Instance { get; }

        public UnityContainerExtension() : this(new UnityContainer()) { }

        public UnityContainerExtension(IUnityContainer container)
        {
            Instance = container;
            Instance.RegisterInstance<IContainerExtension>(this);
            Instance.RegisterInstance<IContainerProvider>(this);
            Instance.RegisterInstance<IContainerRegistry>(this);
        }

        /// <summary>
        /// Resolution errors come straight from Unity here; Prism's Unity extension wraps them in
        /// ContainerResolutionException.
        /// </summary>
        public object Resolve(Type type) => Instance.Resolve(type);
        public object Resolve(Type type, string name) => Instance.Resolve(type, name);

        public IContainerRegistry RegisterInstance(Type type, object instance) { Instance.RegisterInstance(type, instance); return this; }
        public IContainerRegistry RegisterInstance(Type type, object instance, string name) { Instance.RegisterInstance(type, name, instance); return this; }
        public IContainerRegistry RegisterSingleton(Type from, Type to) { Instance.RegisterSingleton(from, to); return this; }
        public IContainerRegistry RegisterSingleton(Type from, Type to, string name) { Instance.RegisterSingleton(from, to, name); return this; }
        public IContainerRegistry Register(Type from, Type to) { Instance.RegisterType(from, to); return this; }
        public IContainerRegistry Register(Type from, Type to, string name) { Instance.RegisterType(from, to, name); return this; }
        public bool IsRegistered(Type type) => Instance.IsRegistered(type);
    }

    public static class ContainerLocator
    {
        private static IContainerExtension _current;

        public static IContainerExtension Current => _current;
        public static IContainerProvider Container => _current;

        /// <summary>
        /// The factory runs at once here; Prism's locator wraps it in a Lazy and runs it when
        /// Current is first read.
        /// </summary>
        public static void SetContainerExtension(Func<IContainerExtension> factory) => _current = factory();
    }

    public static class ContainerExtensions
    {
        public static T Resolve<T>(this IContainerProvider provider) => (T)provider.Resolve(typeof(T));
        public static T Resolve<T>(this IContainerProvider provider, string name) => (T)provider.Resolve(typeof(T), name);

        public static IContainerRegistry Register<T>(this IContainerRegistry registry) => registry.Register(typeof(T), typeof(T));
        public static IContainerRegistry Register<TFrom, TTo>(this IContainerRegistry registry) where TTo : TFrom => registry.Register(typeof(TFrom), typeof(TTo));
        public static IContainerRegistry Register<TFrom, TTo>(this IContainerRegistry registry, string name) where TTo : TFrom => registry.Register(typeof(TFrom), typeof(TTo), name);
        public static IContainerRegistry RegisterSingleton<T>(this IContainerRegistry registry) => registry.RegisterSingleton(typeof(T), typeof(T));
        public static IContainerRegistry RegisterSingleton<TFrom, TTo>(this IContainerRegistry registry) where TTo : TFrom => registry.RegisterSingleton(typeof(TFrom), typeof(TTo));
        public static IContainerRegistry RegisterInstance<T>(this IContainerRegistry registry, T instance) => registry.RegisterInstance(typeof(T), instance);
        public static IContainerRegistry RegisterInstance<T>(this IContainerRegistry registry, T instance, string name) => registry.RegisterInstance(typeof(T), instance, name);
        public static bool IsRegistered<T>(this IContainerRegistry registry) => registry.IsRegistered(typeof(T));
    }
}
