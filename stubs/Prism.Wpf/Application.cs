// Stand-in for Prism 8's PrismApplication and ViewModelLocator (Prism is not served by the
// registry): builds the container (Unity), registers the services, the region adapters and the
// modules, creates the shell and shows it.
using System;
using System.Windows;
using System.Windows.Controls;
using Prism.Events;
using Prism.Ioc;
using Prism.Modularity;
using Prism.Regions;
using Prism.Services.Dialogs;

namespace Prism.Unity
{
    public abstract class PrismApplication : Application
    {
        public IContainerProvider Container => ContainerLocator.Container;

        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            Initialize();
            OnInitialized();
        }

        protected virtual void Initialize()
        {
            ContainerLocator.SetContainerExtension(() => new UnityContainerExtension());
            var container = ContainerLocator.Current;
            container.RegisterSingleton<IEventAggregator, EventAggregator>();
            container.RegisterSingleton<IRegionManager, RegionManager>();
            container.RegisterSingleton<IDialogService, DialogService>();
            container.RegisterSingleton<IRegionBehaviorFactory, RegionBehaviorFactory>();
            container.RegisterSingleton<RegionAdapterMappings>();
            container.RegisterSingleton<IModuleCatalog, ModuleCatalog>();
            RegisterTypes(container);

            var mappings = container.Resolve<RegionAdapterMappings>();
            // Only ContentControl and ItemsControl are mapped here; Prism also maps Selector to
            // its SelectorRegionAdapter.
            mappings.RegisterMapping(typeof(ContentControl), new ContentControlRegionAdapter(container.Resolve<IRegionBehaviorFactory>()));
            mappings.RegisterMapping(typeof(ItemsControl), new ItemsControlRegionAdapter(container.Resolve<IRegionBehaviorFactory>()));
            ConfigureRegionAdapterMappings(mappings);
            RegionManager.Mappings = mappings;

            var catalog = container.Resolve<IModuleCatalog>();
            ConfigureModuleCatalog(catalog);

            var shell = CreateShell();
            if (shell != null)
            {
                RegionManager.SetRegionManager(shell, container.Resolve<IRegionManager>());
                RegionManager.UpdateRegions();
                InitializeShell(shell);
            }
            (catalog as ModuleCatalog)?.Initialize(container);
        }

        protected abstract Window CreateShell();
        protected abstract void RegisterTypes(IContainerRegistry containerRegistry);
        protected virtual void ConfigureRegionAdapterMappings(RegionAdapterMappings regionAdapterMappings) { }
        protected virtual void ConfigureModuleCatalog(IModuleCatalog moduleCatalog) { }
        protected virtual void InitializeShell(Window shell) => MainWindow = shell;
        protected virtual void OnInitialized() => MainWindow?.Show();
    }
}

namespace Prism.Mvvm
{
    /// <summary>Sets a view's DataContext to the view model named after it (Views.XView → ViewModels.XViewModel).</summary>
    public static class ViewModelLocator
    {
        public static readonly DependencyProperty AutoWireViewModelProperty = DependencyProperty.RegisterAttached(
            "AutoWireViewModel", typeof(bool?), typeof(ViewModelLocator), new PropertyMetadata(null, OnAutoWireChanged));

        public static bool? GetAutoWireViewModel(DependencyObject d) => (bool?)d.GetValue(AutoWireViewModelProperty);
        public static void SetAutoWireViewModel(DependencyObject d, bool? value) => d.SetValue(AutoWireViewModelProperty, value);

        private static void OnAutoWireChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // With no container set, nothing is wired here; Prism's locator then creates the view
            // model with Activator.CreateInstance.
            if (e.NewValue is not true || d is not FrameworkElement view || ContainerLocator.Container == null) return;
            var type = view.GetType();
            string name = type.FullName.Replace(".Views.", ".ViewModels.");
            name += name.EndsWith("View") ? "Model" : "ViewModel";
            var vmType = type.Assembly.GetType(name);
            if (vmType != null) view.DataContext = ContainerLocator.Container.Resolve(vmType);
        }
    }
}
