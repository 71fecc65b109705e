// Stand-in for Prism 4's region adapters (IRegionAdapter, RegionAdapterBase<T>, RegionAdapterMappings,
// and adapters for Selector and ItemsControl), written from this program's callers: an adapter
// turns a control into a region that shows the region's views.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Microsoft.Practices.Prism.Regions
{
    public interface IRegionAdapter
    {
        IRegion Initialize(object regionTarget, string regionName);
    }

    /// <summary>
    /// Makes the region (CreateRegion), names it, joins it to the control (Adapt), then lets the
    /// behavior factory fill it with the views registered for its name.
    /// </summary>
    public abstract class RegionAdapterBase<T> : IRegionAdapter where T : class
    {
        private readonly IRegionBehaviorFactory _regionBehaviorFactory;

        protected RegionAdapterBase(IRegionBehaviorFactory regionBehaviorFactory)
        {
            _regionBehaviorFactory = regionBehaviorFactory;
        }

        public IRegion Initialize(object regionTarget, string regionName)
        {
            IRegion region = CreateRegion();
            region.Name = regionName;
            Adapt(region, (T)regionTarget);
            _regionBehaviorFactory.AttachBehaviors(region);
            return region;
        }

        protected abstract void Adapt(IRegion region, T regionTarget);

        protected abstract IRegion CreateRegion();
    }

    /// <summary>
    /// The adapter for each kind of control; a control takes the adapter of its nearest registered
    /// base type. Selector and ItemsControl have built-in adapters, used when nothing is registered
    /// for them, so that the bootstrapper's run touches no WPF control type.
    /// </summary>
    public class RegionAdapterMappings
    {
        private readonly Dictionary<Type, IRegionAdapter> _mappings = new Dictionary<Type, IRegionAdapter>();
        private readonly IRegionBehaviorFactory _regionBehaviorFactory;

        public RegionAdapterMappings(IRegionBehaviorFactory regionBehaviorFactory)
        {
            _regionBehaviorFactory = regionBehaviorFactory;
        }

        public void RegisterMapping(Type controlType, IRegionAdapter adapter)
        {
            _mappings[controlType] = adapter;
        }

        public IRegionAdapter GetMapping(Type controlType)
        {
            for (Type type = controlType; type != null; type = type.BaseType)
            {
                IRegionAdapter adapter;
                if (_mappings.TryGetValue(type, out adapter))
                    return adapter;
            }
            IRegionAdapter builtIn = BuiltInAdapter(controlType);
            if (builtIn == null)
                throw new KeyNotFoundException("No region adapter is registered for " + controlType.FullName + ".");
            return builtIn;
        }

        private IRegionAdapter BuiltInAdapter(Type controlType)
        {
            if (typeof(Selector).IsAssignableFrom(controlType))
                return _mappings[typeof(Selector)] = new SelectorRegionAdapter(_regionBehaviorFactory);
            if (typeof(ItemsControl).IsAssignableFrom(controlType))
                return _mappings[typeof(ItemsControl)] = new ItemsControlRegionAdapter(_regionBehaviorFactory);
            return null;
        }
    }

    /// <summary>An ItemsControl shows all the region's views, all of them active.</summary>
    internal class ItemsControlRegionAdapter : RegionAdapterBase<ItemsControl>
    {
        public ItemsControlRegionAdapter(IRegionBehaviorFactory regionBehaviorFactory)
            : base(regionBehaviorFactory)
        {
        }

        protected override void Adapt(IRegion region, ItemsControl regionTarget)
        {
            regionTarget.ItemsSource = region.Views;
        }

        protected override IRegion CreateRegion()
        {
            return new AllActiveRegion();
        }
    }

    /// <summary>
    /// A Selector (such as a TabControl) shows the region's views; its selected item is the one
    /// active view, whether the selection or the region changes first.
    /// </summary>
    internal class SelectorRegionAdapter : RegionAdapterBase<Selector>
    {
        public SelectorRegionAdapter(IRegionBehaviorFactory regionBehaviorFactory)
            : base(regionBehaviorFactory)
        {
        }

        protected override void Adapt(IRegion region, Selector regionTarget)
        {
            regionTarget.ItemsSource = region.Views;
            region.ActiveViews.CollectionChanged += (sender, e) =>
            {
                if (e.Action == NotifyCollectionChangedAction.Add)
                    regionTarget.SelectedItem = e.NewItems[0];
            };
            regionTarget.SelectionChanged += (sender, e) =>
            {
                // Selection changes of selectors inside the views bubble up here too.
                if (e.OriginalSource != regionTarget)
                    return;
                foreach (object view in e.RemovedItems)
                    if (region.ActiveViews.Contains(view))
                        region.Deactivate(view);
                foreach (object view in e.AddedItems)
                    if (region.Views.Contains(view) && !region.ActiveViews.Contains(view))
                        region.Activate(view);
            };
        }

        protected override IRegion CreateRegion()
        {
            return new SingleActiveRegion();
        }
    }
}
