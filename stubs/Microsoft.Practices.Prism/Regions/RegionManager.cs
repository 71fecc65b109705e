// Stand-in for Prism 4's region manager (IRegionManager, RegionManager, RegionCollection), written
// from this program's callers: the named regions of a window, and the attached properties that
// give an element its region manager (RegionManager) and turn a control into a region (RegionName).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using CommonServiceLocator;

namespace Microsoft.Practices.Prism.Regions
{
    public interface IRegionManager
    {
        RegionCollection Regions { get; }

        /// <summary>Adds the view to the named region, which must exist.</summary>
        IRegionManager AddToRegion(string regionName, object view);
    }

    public class RegionManager : IRegionManager
    {
        public static readonly DependencyProperty RegionManagerProperty =
            DependencyProperty.RegisterAttached("RegionManager", typeof(IRegionManager), typeof(RegionManager), new PropertyMetadata(null));

        public static readonly DependencyProperty RegionNameProperty =
            DependencyProperty.RegisterAttached("RegionName", typeof(string), typeof(RegionManager), new PropertyMetadata(null, OnRegionNameChanged));

        /// <summary>Regions made from controls that have not yet found the region manager above them.</summary>
        private static readonly List<KeyValuePair<DependencyObject, IRegion>> PendingRegions = new List<KeyValuePair<DependencyObject, IRegion>>();

        private readonly RegionCollection _regions = new RegionCollection();

        public RegionCollection Regions
        {
            get { return _regions; }
        }

        public IRegionManager AddToRegion(string regionName, object view)
        {
            Regions[regionName].Add(view);
            return this;
        }

        public static void SetRegionManager(DependencyObject target, IRegionManager value)
        {
            target.SetValue(RegionManagerProperty, value);
        }

        public static string GetRegionName(DependencyObject regionTarget)
        {
            return (string)regionTarget.GetValue(RegionNameProperty);
        }

        public static void SetRegionName(DependencyObject regionTarget, string regionName)
        {
            regionTarget.SetValue(RegionNameProperty, regionName);
        }

        /// <summary>
        /// Adds each region made from a control to the region manager of the control or of its
        /// nearest ancestor that has one. The bootstrapper calls this once the shell has its region
        /// manager; a control calls it again when it is loaded.
        /// </summary>
        public static void UpdateRegions()
        {
            if (PendingRegions.Count > 0)
                AttachPendingRegions();
        }

        /// <summary>
        /// The control's region adapter (from the RegionAdapterMappings that the service locator
        /// holds) makes the region; it joins a region manager as soon as one is found above it.
        /// </summary>
        private static void OnRegionNameChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
        {
            string regionName = e.NewValue as string;
            if (string.IsNullOrEmpty(regionName))
                return;
            var mappings = ServiceLocator.Current.GetInstance<RegionAdapterMappings>();
            IRegion region = mappings.GetMapping(target.GetType()).Initialize(target, regionName);
            PendingRegions.Add(new KeyValuePair<DependencyObject, IRegion>(target, region));
            var element = target as FrameworkElement;
            if (element != null && !element.IsLoaded)
                element.Loaded += OnRegionTargetLoaded;
            UpdateRegions();
        }

        private static void OnRegionTargetLoaded(object sender, RoutedEventArgs e)
        {
            ((FrameworkElement)sender).Loaded -= OnRegionTargetLoaded;
            UpdateRegions();
        }

        private static void AttachPendingRegions()
        {
            foreach (KeyValuePair<DependencyObject, IRegion> pending in PendingRegions.ToList())
            {
                IRegionManager manager = FindRegionManager(pending.Key);
                if (manager == null)
                    continue;
                if (!manager.Regions.ContainsRegionWithName(pending.Value.Name))
                    manager.Regions.Add(pending.Value);
                PendingRegions.Remove(pending);
            }
        }

        private static IRegionManager FindRegionManager(DependencyObject element)
        {
            for (DependencyObject current = element; current != null; current = GetParent(current))
            {
                var manager = current.GetValue(RegionManagerProperty) as IRegionManager;
                if (manager != null)
                    return manager;
            }
            return null;
        }

        private static DependencyObject GetParent(DependencyObject element)
        {
            DependencyObject parent = LogicalTreeHelper.GetParent(element);
            if (parent == null && element is Visual)
                parent = VisualTreeHelper.GetParent(element);
            return parent;
        }
    }

    /// <summary>A region manager's regions, by name; it tells when a region is added.</summary>
    public sealed class RegionCollection : IEnumerable<IRegion>, INotifyCollectionChanged
    {
        private readonly List<IRegion> _regions = new List<IRegion>();

        public event NotifyCollectionChangedEventHandler CollectionChanged;

        public IRegion this[string regionName]
        {
            get
            {
                IRegion region = _regions.FirstOrDefault(r => r.Name == regionName);
                if (region == null)
                    throw new KeyNotFoundException("The region manager does not contain the region '" + regionName + "'.");
                return region;
            }
        }

        public bool ContainsRegionWithName(string regionName)
        {
            return _regions.Any(r => r.Name == regionName);
        }

        public void Add(IRegion region)
        {
            if (string.IsNullOrEmpty(region.Name))
                throw new ArgumentException("A region needs a name to join a region manager.", "region");
            if (ContainsRegionWithName(region.Name))
                throw new ArgumentException("The region manager already contains a region named '" + region.Name + "'.", "region");
            _regions.Add(region);
            NotifyCollectionChangedEventHandler handler = CollectionChanged;
            if (handler != null)
                handler(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, region, _regions.Count - 1));
        }

        public IEnumerator<IRegion> GetEnumerator()
        {
            return _regions.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
