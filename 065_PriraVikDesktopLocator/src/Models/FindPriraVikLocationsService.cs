/*
 * Answers a single hold-at-location search through the IFindPriraVikLocation interface. It
 * resolves the transaction store from the Unity container and asks the store for the
 * IFindLocations provider. It then turns the incoming request into a LocatorRequest capped at ten
 * results and calls the provider. Each Location in a successful reply is copied into a
 * PriraVikLocation on the outgoing reply. A missing store, a missing provider, a provider error or
 * an exception all come back as a reply with Error set and a message, not as a thrown exception.
 */
namespace PriraVik.Desktop.Locator.Models
{
    using PriraVik.BusinessObjects;
    using PriraVik.BusinessObjects.Enums;
    using PriraVik.BusinessObjects.Locator;
    using PriraVik.Client.Infrastructure.Adapters.Logging;
    using PriraVik.Client.Infrastructure.Services;
    using PriraVik.Client.Infrastructure.Settings;
    using WebServiceSettings = PriraVik.Client.Infrastructure.Settings.WebServiceSettings;
    using Microsoft.Practices.Prism.Events;
    using Unity;
    using System;

    public class FindPriraVikLocationsService : IFindPriraVikLocation
    {
        private IUnityContainer _container;
        private IEventAggregator _eventaggregator;
        private ILogger _logger;

        /// <summary>
        /// The container, event aggregator and logger are kept to read web service settings and to
        /// be handed on to the provider's FindLocations call.
        /// </summary>
        public FindPriraVikLocationsService(IUnityContainer container, IEventAggregator eventaggregator, ILogger logger)
        {
            _container = container;
            _eventaggregator = eventaggregator;
            _logger = logger;
        }

        /// <summary>
        /// Explicit interface implementation, so FindLocations can be reached only through an
        /// IFindPriraVikLocation reference, not through the class type.
        /// </summary>
        PriraVikHoldAtLocationReply IFindPriraVikLocation.FindLocations(PriraVikHoldAtLocationRequest r)
        {
            PriraVik.BusinessObjects.PriraVikHoldAtLocationReply reply = new PriraVik.BusinessObjects.PriraVikHoldAtLocationReply();
            try
            {
                ITransactionStore store = _container.Resolve<ITransactionStore>();
                // A null store ends the call early with an error reply; no provider lookup
                // happens.
                if(store == null)
                {
                    reply.Error = true;
                    reply.Message = "The Transaction Store is missing, please verify the module is in the framework.";
                    return reply;
                }
                // If the store returns a non-null object of another type, the cast throws
                // InvalidCastException, which the catch below turns into a "General Error" reply.
                IFindLocations fl = (IFindLocations)store.ResolveTransacationProvider(typeof(IFindLocations));
                if (fl == null)
                {
                    reply.Error = true;
                    reply.Message = "The PriraVik Locator module is missing, please verify the module is in the framework.";
                    return reply;
                }

                string requestID = Guid.NewGuid().ToString();
                WSSettings ws = WebServiceSettings.GetSettings(_container);
                LocationReply internalreply = new LocationReply();

                LocatorRequest request = new LocatorRequest();
                // Fixed at ten results; unlike the batch path, the caller cannot choose the count.
                request.MaximumNumberReturned = 10;
                request.Address1 = r.Address1;
                request.City = r.City;
                request.CountryCode = r.Country;
                request.Zip = r.Zip;
                request.State = r.State;

                // Only Express and Ground set a hold flag here. Any other carrier value leaves
                // both flags as LocatorRequest initialises them.
                if (r.Carrier == HoldAtLocationCarriers.Express)
                {
                    request.HoldAtLocation = true;
                }
                else if (r.Carrier == HoldAtLocationCarriers.Ground)
                {
                    request.GroundHoldAtLocation = true;
                }

                // An empty string goes in the last argument, where the batch path passes its batch
                // ID.
                internalreply = fl.FindLocations(request, _container, _logger, _eventaggregator, ws, "");

                if (internalreply.Error == true)
                {
                    reply.Error = true;
                    // The provider's Messages text is passed on unchanged as the reply message.
                    reply.Message = internalreply.Messages;
                    return reply;
                }
                else
                {
                    // Only some of each Location's fields are copied; Distance and Country, for
                    // example, are not carried across.
                    foreach (Location l in internalreply.Locations)
                    {
                        PriraVikLocation holdydeals = new PriraVikLocation();
                        holdydeals.Address1 = l.Address1;
                        holdydeals.Address2 = l.Address2;
                        holdydeals.City = l.City;
                        holdydeals.Description = l.Description;
                        holdydeals.DG = l.DangerousGoods;
                        holdydeals.HAL = l.HoldAtLocation;
                        holdydeals.LastExpressDropOff = l.ExpressLastDropOffTimeWeekdays;
                        holdydeals.LastGroundDropOff = l.GroundLastDropOffTimesWeekdays;
                        holdydeals.Message = "";
                        holdydeals.Name = l.Name;
                        holdydeals.PackingServices = l.PackingServices;
                        holdydeals.Returns = l.ReturnsSystem;
                        holdydeals.SaturdayHours = l.SaturdayHours;
                        holdydeals.State = l.State;
                        holdydeals.Supplies = l.PackingSupplies;
                        holdydeals.WeekdayHours = l.WeekdayHours;
                        holdydeals.Zip = l.Zip;
                        reply.Locations.Add(holdydeals);
                    }
                }
            }
            catch (Exception ex)
            {
                reply.Error = true;
                // Any message already on the reply is kept after the exception text. For example,
                // an exception message "Timeout" with Message still empty or null gives "General
                // Error: Timeout;".
                reply.Message = "General Error: " + ex.Message + ";" + reply.Message;
            }

            return reply;
        }
    }
}
