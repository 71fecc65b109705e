using Microsoft.Practices.Prism.Regions;
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Controls;

namespace PriraVik.Client.Infrastructure
{
    public class StackPanelRegionAdapter : RegionAdapterBase<StackPanel>
    {
        public StackPanelRegionAdapter(IRegionBehaviorFactory regionBehaviorFactory)
            : base(regionBehaviorFactory)
        {
        }

        /// <summary>
        /// Only additions are mirrored into the panel, so views removed from the region stay among
        /// its children. Each view must be a FrameworkElement or the cast throws.
        /// </summary>
        protected override void Adapt(IRegion region, StackPanel regionTarget)
        {
            region.Views.CollectionChanged += (sender, e) =>
            {
                if (e.Action == NotifyCollectionChangedAction.Add)
                {
                    foreach (FrameworkElement element in e.NewItems)
                    {
                        regionTarget.Children.Add(element);
                    }
                }
            };
        }

        /// <summary>
        /// All views are active at once, matching a panel that shows every child.
        /// </summary>
        protected override IRegion CreateRegion()
        {
            return new AllActiveRegion();
        }
    }
}
