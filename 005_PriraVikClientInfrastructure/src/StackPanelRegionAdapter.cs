/*
 * Lets a WPF StackPanel host a Prism region. CreateRegion makes an AllActiveRegion, so every view
 * added counts as active, and Adapt keeps the panel's children in step with the region's view
 * collection.
 */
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
        /// Additions, removals and resets are mirrored into the panel, so its children follow the
        /// region's views. Each view must be a FrameworkElement or the cast throws.
        /// </summary>
        protected override void Adapt(IRegion region, StackPanel regionTarget)
        {
            // Only Add, Remove and Reset are handled; Replace and Move changes leave the panel as
            // it was.
            region.Views.CollectionChanged += (sender, e) =>
            {
                if (e.Action == NotifyCollectionChangedAction.Add)
                {
                    foreach (FrameworkElement element in e.NewItems)
                    {
                        regionTarget.Children.Add(element);
                    }
                }
                else if (e.Action == NotifyCollectionChangedAction.Remove)
                {
                    foreach (FrameworkElement element in e.OldItems)
                    {
                        regionTarget.Children.Remove(element);
                    }
                }
                else if (e.Action == NotifyCollectionChangedAction.Reset)
                {
                    // Reset carries no item list, so the panel is rebuilt from the region's
                    // current views.
                    regionTarget.Children.Clear();
                    foreach (FrameworkElement element in region.Views)
                    {
                        regionTarget.Children.Add(element);
                    }
                }
            };
        }

        protected override IRegion CreateRegion()
        {
            return new AllActiveRegion();
        }
    }
}
