// Stand-in for Prism 4's view registry and region behavior factory (IRegionViewRegistry,
// RegionViewRegistry, IRegionBehaviorFactory, RegionBehaviorFactory), written from this program's
// callers: a view type registered with a region name is created and added to regions of that name.
using System;
using System.Collections.Generic;
using System.Linq;
using CommonServiceLocator;

namespace Microsoft.Practices.Prism.Regions
{
    public interface IRegionViewRegistry
    {
        /// <summary>Regions of this name, now and later, get a view of this type.</summary>
        void RegisterViewWithRegion(string regionName, Type viewType);

        /// <summary>Adds to the region the views registered for its name, now and as they are registered.</summary>
        void AutoPopulate(IRegion region);
    }

    /// <summary>Views are created through the service locator (the container).</summary>
    public class RegionViewRegistry : IRegionViewRegistry
    {
        private readonly IServiceLocator _serviceLocator;
        private readonly List<KeyValuePair<string, Type>> _registrations = new List<KeyValuePair<string, Type>>();
        private readonly List<WeakReference> _regions = new List<WeakReference>();

        public RegionViewRegistry(IServiceLocator serviceLocator)
        {
            _serviceLocator = serviceLocator;
        }

        public void RegisterViewWithRegion(string regionName, Type viewType)
        {
            _registrations.Add(new KeyValuePair<string, Type>(regionName, viewType));
            _regions.RemoveAll(r => !r.IsAlive);
            foreach (IRegion region in _regions.Select(r => r.Target).OfType<IRegion>().Where(r => r.Name == regionName).ToList())
                region.Add(_serviceLocator.GetInstance(viewType));
        }

        public void AutoPopulate(IRegion region)
        {
            foreach (KeyValuePair<string, Type> registration in _registrations.Where(r => r.Key == region.Name).ToList())
                region.Add(_serviceLocator.GetInstance(registration.Value));
            _regions.Add(new WeakReference(region));
        }
    }

    /// <summary>What a region adapter gives each region it makes.</summary>
    public interface IRegionBehaviorFactory
    {
        void AttachBehaviors(IRegion region);
    }

    /// <summary>The one behavior: a region fills itself from the view registry.</summary>
    public class RegionBehaviorFactory : IRegionBehaviorFactory
    {
        private readonly IRegionViewRegistry _regionViewRegistry;

        public RegionBehaviorFactory(IRegionViewRegistry regionViewRegistry)
        {
            _regionViewRegistry = regionViewRegistry;
        }

        public void AttachBehaviors(IRegion region)
        {
            _regionViewRegistry.AutoPopulate(region);
        }
    }
}
