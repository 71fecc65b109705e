using Microsoft.Practices.Prism.Regions;

namespace PriraVik.Client.Infrastructure.InteractionRequests
{
    /// <summary>
    /// Implemented by views or view models that need the region manager they were placed under.
    /// </summary>
    public interface IRegionManagerAware
    {
        /// <summary>
        /// Gets or sets the region manager.
        /// </summary>
        /// <value>The region manager.</value>
        IRegionManager RegionManager { get; set; }
    }
}
