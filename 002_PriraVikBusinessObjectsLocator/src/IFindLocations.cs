using Unity;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using Microsoft.Practices.Prism.Events;
using PriraVik.Client.Infrastructure.Security;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.BusinessObjects.Locator;

namespace PriraVik.BusinessObjects.Locator
{
    /// <summary>
    /// This defines the "Contract" for all transactions within this module
    /// </summary>
    public interface IFindLocations
    {
        /// <summary>
        /// This executes the transaction.
        /// </summary>
        LocationReply FindLocations(LocatorRequest LR, IUnityContainer container, ILogger logger, IEventAggregator eventaggregator, WSSettings wsSettings, string JobGUID = "");
    }
}
