// Stand-in for Prism 8's WPF regions (Prism is not served by the registry): regions, the region
// manager with its attached properties, navigation by registered view name, and region adapters.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Prism.Ioc;

namespace Prism.Regions
{
    public class ViewsCollection : ObservableCollection<object>, IViewsCollection { }

    public class Region : IRegion
    {
        private readonly ViewsCollection _views = new ViewsCollection();
        private readonly ViewsCollection _active = new ViewsCollection();
        private readonly Dictionary<object, string> _names = new Dictionary<object, string>();

        public Region() { NavigationService = new RegionNavigationService(this); }

        public string Name { get; set; }
        public IViewsCollection Views => _views;
        public IViewsCollection ActiveViews => _active;
        public IRegionManager RegionManager { get; set; }
        public IRegionNavigationService NavigationService { get; }

        public IRegionManager Add(object view) => Add(view, null);

        public IRegionManager Add(object view, string viewName)
        {
            // Prism throws InvalidOperationException when the view, or another view with the same
            // name, is already in the region. This stub adds the view again and lets the later
            // name replace the earlier one.
            if (viewName != null) _names[view] = viewName;
            _views.Add(view);
            if (view is DependencyObject d && d.ReadLocalValue(Prism.Regions.RegionManager.RegionManagerProperty) == DependencyProperty.UnsetValue)
                d.SetValue(Prism.Regions.RegionManager.RegionManagerProperty, RegionManager);
            return RegionManager;
        }

        public void Remove(object view)
        {
            // Prism throws ArgumentException for a view that is not in the region; here, removing
            // such a view does nothing.
            _active.Remove(view);
            _views.Remove(view);
            _names.Remove(view);
        }

        /// <summary>As Prism's: the views leave one by one, each raising its Remove.</summary>
        public void RemoveAll()
        {
            foreach (var view in _views.ToList()) Remove(view);
        }

        public virtual void Activate(object view)
        {
            // Prism throws ArgumentException when the view is not in Views; this stub marks it
            // active anyway.
            if (!_active.Contains(view)) _active.Add(view);
        }

        public void Deactivate(object view) => _active.Remove(view);

        public void RequestNavigate(Uri target, Action<NavigationResult> navigationCallback, NavigationParameters navigationParameters) =>
            NavigationService.RequestNavigate(target, navigationCallback, navigationParameters);
    }

    /// <summary>A region that shows one view at a time.</summary>
    public class SingleActiveRegion : Region
    {
        public override void Activate(object view)
        {
            foreach (var old in ActiveViews.ToList()) if (!Equals(old, view)) Deactivate(old);
            base.Activate(view);
        }
    }

    /// <summary>A region whose views are all shown.</summary>
    public class AllActiveRegion : Region
    {
        /// <summary>
        /// Prism's all-active region throws on Deactivate. This one inherits Region's Deactivate,
        /// which drops the view from ActiveViews.
        /// </summary>
        public AllActiveRegion()
        {
            Views.CollectionChanged += (s, e) =>
            {
                if (e.NewItems != null) foreach (var v in e.NewItems) base.Activate(v);
            };
        }
    }

    /// <summary>Navigation inside a region: finds a view that accepts the target or creates the one registered under its name.</summary>
    public class RegionNavigationService : IRegionNavigationService
    {
        public RegionNavigationService(IRegion region) { Region = region; }

        public IRegion Region { get; }

        private static T As<T>(object view) where T : class =>
            view as T ?? (view as FrameworkElement)?.DataContext as T;

        /// <summary>
        /// Unlike Prism, this stub asks no IConfirmNavigationRequest, keeps no journal entry and
        /// raises no navigating or navigated event. A deactivated view also stays in Views whatever
        /// IRegionMemberLifetime says.
        /// </summary>
        public void RequestNavigate(Uri target, Action<NavigationResult> navigationCallback, NavigationParameters navigationParameters)
        {
            var context = new NavigationContext(this, target, navigationParameters);
            try
            {
                string name = target.OriginalString.Split('?')[0];
                object view = Region.Views.FirstOrDefault(v =>
                {
                    var aware = As<INavigationAware>(v);
                    bool sameType = v.GetType().Name == name || v.GetType().FullName == name
                        || ViewRegistry.TypeFor(name) == v.GetType();
                    return sameType && (aware == null || aware.IsNavigationTarget(context));
                });
                if (view == null)
                {
                    view = ViewRegistry.Create(name);
                    Region.Add(view, name);
                }

                foreach (var old in Region.ActiveViews.ToList())
                {
                    if (Equals(old, view)) continue;
                    As<INavigationAware>(old)?.OnNavigatedFrom(context);
                    Region.Deactivate(old);
                }
                Region.Activate(view);
                As<INavigationAware>(view)?.OnNavigatedTo(context);
                navigationCallback?.Invoke(new NavigationResult(context, true));
            }
            catch (Exception ex)
            {
                // Prism reports a failed navigation only to its callback.
                navigationCallback?.Invoke(new NavigationResult(context, ex));
            }
        }
    }

    /// <summary>Views registered for navigation or as dialogs, by name, with their view models.</summary>
    public static class ViewRegistry
    {
        private static readonly Dictionary<string, Type> Views = new Dictionary<string, Type>();
        private static readonly Dictionary<Type, Type> ViewModels = new Dictionary<Type, Type>();

        public static void Register(string name, Type viewType, Type viewModelType)
        {
            Views[name] = viewType;
            if (viewModelType != null) ViewModels[viewType] = viewModelType;
        }

        public static Type TypeFor(string name) => Views.TryGetValue(name, out var t) ? t : null;

        public static object Create(string name)
        {
            var type = TypeFor(name) ?? throw new KeyNotFoundException($"No view is registered under the name '{name}'.");
            var view = ContainerLocator.Container.Resolve(type);
            if (view is FrameworkElement fe && ViewModels.TryGetValue(type, out var vm) && fe.DataContext == null)
                fe.DataContext = ContainerLocator.Container.Resolve(vm);
            return view;
        }
    }

    public interface IRegionBehaviorFactory { }

    public class RegionBehaviorFactory : IRegionBehaviorFactory { }

    public interface IRegionAdapter
    {
        IRegion Initialize(object regionTarget, string regionName);
    }

    public abstract class RegionAdapterBase<T> : IRegionAdapter where T : class
    {
        /// <summary>
        /// The factory is ignored, so no region behaviors are attached, whereas Prism's adapters
        /// add their default behaviors to each new region.
        /// </summary>
        protected RegionAdapterBase(IRegionBehaviorFactory regionBehaviorFactory) { }

        public IRegion Initialize(object regionTarget, string regionName)
        {
            var region = CreateRegion();
            region.Name = regionName;
            Adapt(region, (T)regionTarget);
            return region;
        }

        protected abstract void Adapt(IRegion region, T regionTarget);
        protected abstract IRegion CreateRegion();
    }

    public class ContentControlRegionAdapter : RegionAdapterBase<ContentControl>
    {
        public ContentControlRegionAdapter(IRegionBehaviorFactory factory) : base(factory) { }

        /// <summary>
        /// Prism throws InvalidOperationException if the control already has Content or a Content
        /// binding; this stub overwrites it.
        /// </summary>
        protected override void Adapt(IRegion region, ContentControl regionTarget)
        {
            region.ActiveViews.CollectionChanged += (s, e) => regionTarget.Content = region.ActiveViews.FirstOrDefault();
            region.Views.CollectionChanged += (s, e) =>
            {
                if (e.Action == NotifyCollectionChangedAction.Add && !region.ActiveViews.Any()) region.Activate(e.NewItems[0]);
            };
        }

        protected override IRegion CreateRegion() => new SingleActiveRegion();
    }

    public class ItemsControlRegionAdapter : RegionAdapterBase<ItemsControl>
    {
        public ItemsControlRegionAdapter(IRegionBehaviorFactory factory) : base(factory) { }

        /// <summary>
        /// Prism throws if ItemsSource is already set, and moves existing Items into the region;
        /// this stub replaces ItemsSource outright.
        /// </summary>
        protected override void Adapt(IRegion region, ItemsControl regionTarget) => regionTarget.ItemsSource = region.Views;

        protected override IRegion CreateRegion() => new AllActiveRegion();
    }

    /// <summary>Maps control types to the adapters that turn them into regions.</summary>
    public class RegionAdapterMappings
    {
        private readonly Dictionary<Type, IRegionAdapter> _mappings = new Dictionary<Type, IRegionAdapter>();

        public void RegisterMapping(Type controlType, IRegionAdapter adapter) => _mappings[controlType] = adapter;

        public IRegionAdapter GetMapping(Type controlType)
        {
            for (var t = controlType; t != null; t = t.BaseType)
                if (_mappings.TryGetValue(t, out var a)) return a;
            throw new KeyNotFoundException($"No region adapter is mapped for {controlType}.");
        }
    }

    public class RegionCollection : IRegionCollection
    {
        private readonly List<IRegion> _regions = new List<IRegion>();
        private readonly IRegionManager _owner;

        public RegionCollection(IRegionManager owner) { _owner = owner; }

        public IRegion this[string regionName] =>
            _regions.FirstOrDefault(r => r.Name == regionName) ?? throw new KeyNotFoundException($"The region '{regionName}' is not in the region manager.");

        public void Add(IRegion region)
        {
            // As Prism's: a second region of a name in one manager is refused.
            if (ContainsRegionWithName(region.Name)) throw new ArgumentException($"A region named '{region.Name}' is already in the region manager.");
            region.RegionManager = _owner;
            _regions.Add(region);
        }

        public bool Remove(string regionName) => _regions.RemoveAll(r => r.Name == regionName) > 0;
        public bool ContainsRegionWithName(string regionName) => _regions.Any(r => r.Name == regionName);
        public IEnumerator<IRegion> GetEnumerator() => _regions.GetEnumerator();
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();
    }

    /// <summary>The region manager, and the attached properties that name regions in XAML.</summary>
    public class RegionManager : IRegionManager
    {
        private readonly Dictionary<string, List<Type>> _pending = new Dictionary<string, List<Type>>();

        public RegionManager() { Regions = new RegionCollection(this); }

        public IRegionCollection Regions { get; }

        public IRegionManager CreateRegionManager() => new RegionManager();

        public IRegionManager RegisterViewWithRegion(string regionName, Type viewType)
        {
            if (Regions.ContainsRegionWithName(regionName))
                Regions[regionName].Add(ContainerLocator.Container.Resolve(viewType));
            else
            {
                if (!_pending.TryGetValue(regionName, out var list)) _pending[regionName] = list = new List<Type>();
                list.Add(viewType);
            }
            return this;
        }

        public void RequestNavigate(string regionName, Uri source, Action<NavigationResult> navigationCallback, NavigationParameters navigationParameters)
        {
            if (!Regions.ContainsRegionWithName(regionName))
            {
                navigationCallback?.Invoke(new NavigationResult(new NavigationContext(null, source, navigationParameters),
                    new KeyNotFoundException($"The region '{regionName}' is not in the region manager.")));
                return;
            }
            Regions[regionName].RequestNavigate(source, navigationCallback, navigationParameters);
        }

        internal void AddRegion(IRegion region)
        {
            Regions.Add(region);
            if (_pending.TryGetValue(region.Name, out var list))
            {
                foreach (var t in list) region.Add(ContainerLocator.Container.Resolve(t));
                _pending.Remove(region.Name);
            }
        }

        public static RegionAdapterMappings Mappings { get; set; }

        public static readonly DependencyProperty RegionNameProperty = DependencyProperty.RegisterAttached(
            "RegionName", typeof(string), typeof(RegionManager), new PropertyMetadata(null, OnRegionNameChanged));

        public static readonly DependencyProperty RegionManagerProperty = DependencyProperty.RegisterAttached(
            "RegionManager", typeof(IRegionManager), typeof(RegionManager), new PropertyMetadata(null, (d, e) => CreateRegion(d)));

        public static string GetRegionName(DependencyObject d) => (string)d.GetValue(RegionNameProperty);
        public static void SetRegionName(DependencyObject d, string value) => d.SetValue(RegionNameProperty, value);
        public static IRegionManager GetRegionManager(DependencyObject d) => (IRegionManager)d.GetValue(RegionManagerProperty);
        public static void SetRegionManager(DependencyObject d, IRegionManager value) => d.SetValue(RegionManagerProperty, value);

        private static readonly List<WeakReference<DependencyObject>> PendingTargets = new List<WeakReference<DependencyObject>>();

        private static void OnRegionNameChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (e.NewValue is not string || ContainerLocator.Container == null) return;
            if (FindManager(d) != null) { CreateRegion(d); return; }
            PendingTargets.Add(new WeakReference<DependencyObject>(d));
            if (d is FrameworkElement fe)
            {
                RoutedEventHandler onLoaded = null;
                onLoaded = (s, a) => { fe.Loaded -= onLoaded; CreateRegion(fe); };
                fe.Loaded += onLoaded;
            }
        }

        /// <summary>Creates the regions whose targets were waiting for their region manager.</summary>
        public static void UpdateRegions()
        {
            foreach (var w in PendingTargets.ToArray())
                if (w.TryGetTarget(out var d)) CreateRegion(d);
            PendingTargets.Clear();
        }

        private static void CreateRegion(DependencyObject d)
        {
            string name = GetRegionName(d);
            if (name == null || Mappings == null) return;
            // As Prism's: a region with no region manager above it is left uncreated.
            if (FindManager(d) is not RegionManager rm || rm._created.Contains(d)) return;
            rm._created.Add(d);
            rm.AddRegion(Mappings.GetMapping(d.GetType()).Initialize(d, name));
        }

        private readonly HashSet<DependencyObject> _created = new HashSet<DependencyObject>();

        private static IRegionManager FindManager(DependencyObject d)
        {
            for (var cur = d; cur != null; cur = LogicalTreeHelper.GetParent(cur) ?? (cur is System.Windows.Media.Visual or System.Windows.Media.Media3D.Visual3D ? System.Windows.Media.VisualTreeHelper.GetParent(cur) : null))
            {
                if (cur.GetValue(RegionManagerProperty) is IRegionManager m) return m;
            }
            return null;
        }
    }
}
