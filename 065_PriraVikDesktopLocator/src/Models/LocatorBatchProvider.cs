/*
 * Runs one item of a locator batch. It turns a BatchLocatorRequest into a business-layer
 * LocatorRequest, looks up locations near the given address through the IFindLocations provider,
 * and wraps each found location as a LocationResultItem row. The container, logger, event
 * aggregator and web service settings all arrive on the BatchInformation argument, so the class
 * keeps nothing between calls. Failures set Error and Message on the IntegrationBatchReply and
 * leave an empty OutputObjects list. The no-result case returns an empty list without setting
 * Error.
 */
using PriraVik.BusinessObjects.Locator;
using PriraVik.Client.Infrastructure.Integration;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Settings;
using Unity;
using System;
using System.Collections.Generic;

namespace PriraVik.Desktop.Locator.Models
{
    public class LocatorBatchProvider : IIntegrationBatchable
    {
        public IntegrationBatchReply ProcessItem(BatchInformation information)
        {
            // The reply always echoes the batch ID and the input object and starts with Error
            // false and an empty message. Each return path then changes only what went wrong.
            LocationReply r = new LocationReply();
            IntegrationBatchReply result = new IntegrationBatchReply();
            result.BatchJobID = information.BatchID;
            result.InputObject = information.InputObject;
            result.Error = false;
            result.Message = "";

            // Collects one LocationResultItem per found location; on success, the whole list is
            // added as a single entry of OutputObjects.
            List<LocationResultItem> los = new List<LocationResultItem>();

         
            // Type check first: any other input type goes to the else branch and gets an error
            // reply naming that type.
            if (information.InputObject is BatchLocatorRequest)
            {
                BatchLocatorRequest btr = (BatchLocatorRequest)information.InputObject;
                // Web service settings come from the batch information, not from the container as
                // in the single-search service.
                WSSettings ws = information.WebServiceSettings;

                // A missing store or a missing provider each returns at once, with Error set and
                // an empty output list.
                ITransactionStore store = information.Container.Resolve<ITransactionStore>();
                if (store == null)
                {
                    result.Error = true;
                    result.Message = "The Transaction Store is missing, please verify the module is in the framework.";
                    Location l = new Location() { Name = "ERROR", Description = result.Message };
                    result.OutputObjects = new List<Object>();
                    return result;
                }
                IFindLocations fl = (IFindLocations)store.ResolveTransacationProvider(typeof(IFindLocations));
                if (fl == null)
                {
                    result.Error = true;
                    result.Message = "The tracking module is missing, please verify the module is in the framework.";
                    Location l = new Location() { Name = "ERROR", Description = result.Message };
                    result.OutputObjects = new List<Object>();
                    return result;
                }

                LocatorRequest request = new LocatorRequest();
                // Uses the batch request's own count, five by default, where the single-search
                // path fixes ten.
                request.MaximumNumberReturned = btr.MaximumNumberReturned;
                request.Address1 = btr.Address1;
                request.City = btr.City;
                request.CountryCode = btr.CountryCode;
                // Batch searches always look near the given address.
                request.SearchType = LocationSearchType.NEARADDRESS;
                request.State = btr.State;
                request.Zip = btr.Zip;

                // Maps the model LocationType onto the business-layer enum. A value not listed
                // leaves request.LocationType as LocatorRequest initialises it.
                switch (btr.LocationType)
                {
                    case Models.LocationType.PriraVikAuthorizedShipCenter:
                        request.LocationType = BusinessObjects.Locator.LocationType.PriraVikAuthorizedShipCenter;
                        break;

                    case Models.LocationType.None:
                        request.LocationType = BusinessObjects.Locator.LocationType.NONE;
                        break;

                    case Models.LocationType.SelfService:
                        request.LocationType = BusinessObjects.Locator.LocationType.SELFSERVICE;
                        break;

                    case Models.LocationType.Staffed:
                        request.LocationType = BusinessObjects.Locator.LocationType.STAFFED;
                        break;
                }

                // The service type is sent as the Carrier. Anything not matched, including
                // ServiceType.None, falls to the default and becomes NONE.
                switch (btr.ServiceType)
                {
                    case Models.ServiceType.Express:
                        request.Carrier = BusinessObjects.Locator.ServiceType.EXPRESS;
                        break;

                    case Models.ServiceType.Ground:
                        request.Carrier = BusinessObjects.Locator.ServiceType.GROUND;
                        break;

                    case Models.ServiceType.Home:
                        request.Carrier = BusinessObjects.Locator.ServiceType.HOMEDELIVERY;
                        break;

                    case Models.ServiceType.Freight:
                        request.Carrier = BusinessObjects.Locator.ServiceType.FREIGHT;
                        break;

                    default:
                        request.Carrier = BusinessObjects.Locator.ServiceType.NONE;
                        break;
                }

                // The redirect mapping has no default, so an unlisted value leaves the request's
                // initial redirect setting in place.
                switch (btr.RedirectToHoldLocation)
                {
                    case RedirectToHoldLocationType.None:
                        request.RedirectToHoldLocation = BusinessObjects.Locator.RedirectToHoldLocationType.NONE;
                        break;

                    case RedirectToHoldLocationType.EXPRESS:
                        request.RedirectToHoldLocation = BusinessObjects.Locator.RedirectToHoldLocationType.EXPRESS;
                        break;

                    case RedirectToHoldLocationType.GROUND:
                        request.RedirectToHoldLocation = BusinessObjects.Locator.RedirectToHoldLocationType.GROUND;
                        break;

                    case RedirectToHoldLocationType.HOMEDELIVERY:
                        request.RedirectToHoldLocation = BusinessObjects.Locator.RedirectToHoldLocationType.HOMEDELIVERY;
                        break;
                }

                // The feature flags are copied one to one, with no translation.
                request.GroundHoldAtLocation = btr.GroundHoldAtLocation;
                request.HoldAtLocation = btr.HoldAtLocation;
                request.PackingServices = btr.PackingServices;
                request.PackingSupplies = btr.PackingSupplies;
                request.ReturnsSystem = btr.ReturnsSystem;
                request.SaturdayService = btr.SaturdayService;
                request.SearchSameStateOnly = btr.SearchSameStateOnly;
                request.DangerousGoods = btr.DangerousGoods;
                // SearchID becomes the row index sent with the search. The request constructor
                // fills it with a GUID, but a caller may replace it.
                request.SearchRowIndex = btr.SearchID;

                // A null or empty ID is replaced with a fresh GUID, so every search carries a
                // non-empty row index. For example, SearchID "" yields a new GUID here, while
                // FormatItem still stamps the empty SearchID on the rows.
                if (request.SearchRowIndex == null || request.SearchRowIndex == "")
                    request.SearchRowIndex = Guid.NewGuid().ToString();

                // The batch ID goes in the last argument, where the single-search service passes
                // an empty string.
                LocationReply realreply = fl.FindLocations(request, information.Container,
                    information.Logger, information.EventAggregator, ws, information.BatchID);

                // A provider error is passed through with its Messages text and an empty output
                // list.
                if (realreply.Error)
                {
                    result.Error = true;
                    result.Message = realreply.Messages;
                    Location l = new Location() { Name = "ERROR", Description = result.Message };
                    result.OutputObjects = new List<object>();
                    return result;
                }

                // Zero locations is not treated as an error: Error stays false and Message stays
                // empty, but OutputObjects is an empty list, so the item yields no rows.
                if (realreply.Locations == null || realreply.Locations.Count == 0)
                {
                    //To make sure the does not get dropped.
                    Location l = new Location() { Name = "ERROR", Description = "Request returned 0 locations" };
                    result.OutputObjects = new List<Object>();
                    return result;
                }

                // For example, three locations found near one address give three rows, each
                // carrying the same SearchID and the same Near address fields.
                foreach (Location l in realreply.Locations)
                {
                    los.Add(FormatItem(btr, l));
                }

                ((List<object>)result.OutputObjects).Add(los);
            }
            else
            {
                // The message names the full type of the unsupported input, and the output list is
                // still set to empty.
                result.Error = true;
                result.Message = information.InputObject.GetType().ToString() + " is not supported by the location finder provider";
                Location l = new Location() { Name = "ERROR", Description = result.Message };
                LocationResultItem lo = new LocationResultItem(null, l, 0);
                los.Add(lo);

                result.OutputObjects = new List<Object>();
            }

            return result;
        }

        /// <summary>
        /// Builds one result row. Location details come from l, while SearchID and the Near fields
        /// come from the request, so each row records which search and which address produced it.
        /// </summary>
        private LocationResultItem FormatItem(BatchLocatorRequest r, Location l)
        {
            LocationResultItem result = new LocationResultItem();
            result.SearchID = r.SearchID;
            result.Address1 = l.Address1;
            result.Address2 = l.Address2;
            result.AuthorizedShippingCenter = l.AuthorizedShippingCenter;
            result.City = l.City;
            result.Country = l.Country;
            result.DangerousGoods = l.DangerousGoods;
            result.Description = l.Description;
            result.Distance = l.Distance;
            result.Express = l.Express;
            result.ExpressLastDropOffTimeSaturdays = l.ExpressLastDropOffTimeSaturdays;
            result.GroundLastDropOffTimesSaturdays = l.GroundLastDropOffTimesSaturdays;
            result.GroundLastDropOffTimesWeekdays = l.GroundLastDropOffTimesWeekdays;
            result.ExpressLastDropOffTimeWeekdays = l.ExpressLastDropOffTimeWeekdays;
            result.Ground = l.Ground;
            result.GroundHoldAtLocation = l.GroundHoldAtLocation;
            result.HoldAtLocation = l.HoldAtLocation;
            result.Name = l.Name;
            result.NearAddress1 = r.Address1;
            result.NearCity = r.City;
            result.NearCountry = r.CountryCode;
            result.NearState = r.State;
            result.NearZip = r.Zip;
            result.PackingServices = l.PackingServices;
            result.PackingSupplies = l.PackingSupplies;
            result.ReturnsSystem = l.ReturnsSystem;
            result.SaturdayHours = l.SaturdayHours;
            result.SaturdayService = l.SaturdayService;
            result.SelfService = l.SelfService;
            result.Staffed = l.Staffed;
            result.State = l.State;
            result.WeekdayHours = l.WeekdayHours;
            result.Zip = l.Zip;

            return result;
        }
    }
}
