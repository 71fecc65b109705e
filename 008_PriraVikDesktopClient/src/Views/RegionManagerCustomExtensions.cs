namespace PriraVik.Desktop.Client.Views
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Microsoft.Practices.Prism.Regions;
    using CommonServiceLocator;

    public static class RegionManagerCustomExtensions
    {
        /// <summary>
        /// Inserts a view of viewType so it ends up at position index among the region's views.
        /// index may equal the view count, which appends.
        /// </summary>
        public static IRegionManager RegisterViewWithRegionInIndex(this IRegionManager regionManager, string regionName, Type viewType, int index)
        {
            var mainRegion = regionManager.Regions[regionName];
            var viewsCount = mainRegion.Views.Count();

            if (index > viewsCount)
            {
                throw new IndexOutOfRangeException("Tried to add a view to a region that does not have enough views.");
            }
            if (index < 0)
            {
                throw new IndexOutOfRangeException("Tried to add a view in a negative index.");
            }

            object activeView = null;
            // The active view is restored at the end, but only when exactly one view was active.
            if (mainRegion.ActiveViews.Count() == 1)
            {
                // keep the active view
                activeView = mainRegion.ActiveViews.First();
            }

            var viewRegistry = ServiceLocator.Current.GetInstance<IRegionViewRegistry>();

            // Takes every view from position index onward. For example, with 5 views and index 2,
            // this takes views 2, 3 and 4.
            var viewsToMove = mainRegion.Views.SkipWhile((view, removeFrom) => removeFrom < index).ToList();

            // Move the views in the main region to the Stack region
            for (int i = 0; i < viewsToMove.Count; i++)
            {
                // Removing at the same index each pass shifts the next view into that slot, so the
                // whole tail is cleared.
                mainRegion.Remove(mainRegion.Views.ElementAt(index));
            }

            // Register the view with the main region
            viewRegistry.RegisterViewWithRegion(regionName, viewType);

            // Move the Stack views to the main view again
            viewsToMove.ForEach(view => mainRegion.Add(view));

            // Reactivate the active view
            if (activeView != null) mainRegion.Activate(activeView);

            return regionManager;
        }
    }
}
