/*
 * Turns one batch job entry into an address-based location search and returns the found locations
 * as flat result rows. Process checks that the input is a BatchLocatorRequest, resolves the
 * transaction store from the job's container, and asks the store for the location-finding
 * provider. It then copies the request fields into a LocatorRequest, calls FindLocations, and maps
 * each returned Location through FormatItem into a LocationResultItem. Its own checks report
 * failure as data, not as an exception: a missing store or provider, a provider error, an empty
 * result or an unsupported input type each give an output list with one row named ERROR.
 */
using System;
using System.Collections.Generic;

using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Command;
using PriraVik.Client.Infrastructure.BatchService;
using PriraVik.Client.Infrastructure.Commands;
using PriraVik.Client.Infrastructure.Constants;
using PriraVik.Client.Infrastructure.Contracts.Batch;
using PriraVik.Client.Infrastructure.Contracts.PriraVikPackageDimension;
using PriraVik.Client.Infrastructure.Contracts.RateServices;
using PriraVik.Client.Infrastructure.Contracts.SearchService;
using PriraVik.Client.Infrastructure.Contracts.ServiceRequestor;
using PriraVik.Client.Infrastructure.Contracts.SPODServices;
using PriraVik.Client.Infrastructure.Contracts.TransactionService;
using PriraVik.Client.Infrastructure.Contracts.UploadGLOBALTAG;
using PriraVik.Client.Infrastructure.Contracts.WebHookService;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Exceptions;
using PriraVik.Client.Infrastructure.Extensions;
using PriraVik.Client.Infrastructure.Interfaces;
using PriraVik.Client.Infrastructure.Messages;
using PriraVik.Client.Infrastructure.Models;
using PriraVik.Client.Infrastructure.Parsing;
using PriraVik.Client.Infrastructure.RoutingHelpers;
using PriraVik.Client.Infrastructure.Security;
using PriraVik.Client.Infrastructure.XMLNetObjects;
using Microsoft.Practices.Prism.Mvvm;
using PriraVik.Client.Infrastructure.Regions;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Controllers;
using PriraVik.Client.Infrastructure.Behavior;

using System.Windows.Threading;
using PriraVik.Client.Infrastructure.CommandConfiguration;

using Microsoft.Practices.Prism.Events;
using Unity;
using Microsoft.Practices.Prism.PubSubEvents;
using CommonServiceLocator;
using System.Windows;
using System.ComponentModel;


using PriraVik.BusinessObjects.Locator;


namespace PriraVik.Desktop.Locator.Models
{
    /// <summary>
    /// Holds no fields, so each Process call depends only on the BatchInformation passed in.
    /// </summary>
    public class BatchLocator : IBatchAble
    {
        /// <summary>
        /// Implemented explicitly, so it can only be called through an IBatchAble reference, not
        /// through a BatchLocator variable.
        /// </summary>
        BatchReply IBatchAble.Process(BatchInformation information)
        {
            // Placeholder only; the provider's reply replaces it before it is read.
            LocationReply reply = new LocationReply();

            BatchReply batchReply = new BatchReply();
            // Echoing the JobGUID and the input lets the caller match this reply to its job and
            // request; Error and Message start clear and are set only by the failure paths.
            batchReply.BatchGUID = information.JobGUID;
            batchReply.Input = information.ToMap;
            batchReply.Error = false;
            batchReply.Message = "";

            // Rows collect here, and every path assigns this list to Output before returning.
            List<LocationResultItem> returnVal = new List<LocationResultItem>();

            // Any other input type falls to the else branch at the end and yields a single ERROR
            // row.
            if (information.ToMap is BatchLocatorRequest)
            {
                BatchLocatorRequest ba = (BatchLocatorRequest)information.ToMap;
                PriraVik.Client.Infrastructure.Settings.WSSettings wss = information.WebServieSettings;


                PriraVik.Client.Infrastructure.Services.ITransactionStore ts = information.Container.Resolve<PriraVik.Client.Infrastructure.Services.ITransactionStore>();
                // A null store ends processing here with an ERROR row built from the request, so
                // the row still carries the SearchID and search address.
                if (ts == null)
                {
                    batchReply.Error = true;
                    batchReply.Message = "The Transaction Store is missing, please verify the module is in the framework.";
                    PriraVik.BusinessObjects.Locator.Location l = new PriraVik.BusinessObjects.Locator.Location();
                    l.Name = "ERROR";
                    l.Description = batchReply.Message;
                    returnVal.Add(FormatItem(ba, l));
                    batchReply.Output = returnVal;

                    return batchReply;

                }
                // The direct cast would throw InvalidCastException if the store returned an object
                // that does not implement IFindLocations; only a null result reaches the check
                // below.
                PriraVik.BusinessObjects.Locator.IFindLocations trackingProvider = (PriraVik.BusinessObjects.Locator.IFindLocations)ts.ResolveTransacationProvider(typeof(PriraVik.BusinessObjects.Locator.IFindLocations));
                if (trackingProvider == null)
                {
                    batchReply.Error = true;
                    batchReply.Message = "The tracking module is missing, please verify the module is in the framework.";
                    PriraVik.BusinessObjects.Locator.Location l = new PriraVik.BusinessObjects.Locator.Location();
                    l.Name = "ERROR";
                    l.Description = batchReply.Message;
                    returnVal.Add(FormatItem(ba, l));
                    batchReply.Output = returnVal;

                    return batchReply;
                }

                    // SearchType is fixed to ADDRESS, so the search always runs on the address
                    // fields copied from the batch request.
                    LocatorRequest request = new LocatorRequest();
                    request.MaximumNumberReturned = ba.MaximumNumberReturned;
                    request.Address1 = ba.Address1;
                    request.City = ba.City;
                    request.CountryCode = ba.CountryCode;
                    request.SearchType = LocationSearchType.ADDRESS;
                    request.State = ba.State;
                    request.Zip = ba.Zip;

            // Maps the batch enum onto the business-object enum with matching names; a value not
            // listed here leaves the request's RedirectToHoldLocation at its default.
            switch (ba.RedirectToHoldLocation)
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

                  
            };


                    request.GroundHoldAtLocation = ba.GroundHoldAtLocation;
                    request.HoldAtLocation = ba.HoldAtLocation;
                    request.PackingServices = ba.PackingServices;
                    request.PackingSupplies = ba.PackingSupplies;
                    request.ReturnsSystem = ba.ReturnsSystem;
                    request.SaturdayService = ba.SaturdayService;
                    request.SearchSameStateOnly = ba.SearchSameStateOnly;
                    request.DangerousGoods = ba.DangerousGoods;
                    request.SearchRowIndex = ba.SearchID;
                    // A null or empty SearchID is replaced by a fresh GUID string, so the provider
                    // always gets a non-empty row index. FormatItem still copies the original
                    // SearchID, so rows from such a search keep the empty or null value.
                    if (request.SearchRowIndex == null || request.SearchRowIndex == "") request.SearchRowIndex = Guid.NewGuid().ToString();

                   
                  
                        // The provider gets the job's container, logger, event aggregator, web
                        // service settings and JobGUID along with the request.
                        reply = trackingProvider.FindLocations(request, information.Container,  information.Logger,  information.EventAggregator,  wss,  information.JobGUID);

                        // The provider's Messages text becomes both the batch message and the
                        // ERROR row's Description.
                        if (reply.Error)
                        {
                            batchReply.Error = true;
                            batchReply.Message = reply.Messages;
                            PriraVik.BusinessObjects.Locator.Location l = new PriraVik.BusinessObjects.Locator.Location();
                            l.Name = "ERROR";
                            l.Description = batchReply.Message;
                            returnVal.Add(FormatItem(ba, l));
                            batchReply.Output = returnVal;

                        }
                        else
                        {

                            // No locations is not flagged as a batch error: Error stays false and
                            // Message stays empty. For example, a search with zero matches returns
                            // Error false with one row named ERROR described as "Request returned
                            // 0 locations".
                            if (reply.Locations == null || reply.Locations.Count == 0)
                            {
                                PriraVik.BusinessObjects.Locator.Location l = new PriraVik.BusinessObjects.Locator.Location();
                                l.Name = "ERROR";
                                l.Description = "Request returned 0 locations";
                                returnVal.Add(FormatItem(ba, l));
                                batchReply.Output = returnVal;
                            }
                            else
                            {
                        
                                // One row per location, in the provider's order; three locations
                                // give three rows, each with the same Near fields and SearchID.
                                foreach (PriraVik.BusinessObjects.Locator.Location l in reply.Locations)
                                {
                                    returnVal.Add(FormatItem(ba, l));
                                }

                                batchReply.Output = returnVal;
                            }
                        }
            }
            else
            {
                batchReply.Error = true;
                batchReply.Message = information.ToMap.GetType().ToString() + " is not supported by the location finder provider";
                PriraVik.BusinessObjects.Locator.Location l = new PriraVik.BusinessObjects.Locator.Location();
                l.Name = "ERROR";
                l.Description = batchReply.Message;

               // Built with the three-argument constructor instead of FormatItem, because there is
               // no BatchLocatorRequest here to supply the SearchID and Near fields.
               LocationResultItem i = new LocationResultItem(null,l,0);
                returnVal.Add(i);
                batchReply.Output = returnVal;
            }
           


           return batchReply; 
        }

        /// <summary>
        /// Flattens one found Location and the request that found it into one row. Location fields
        /// come from l, while SearchID and the Near fields come from r, the batch request, not from
        /// the LocatorRequest sent to the provider.
        /// </summary>
        private LocationResultItem FormatItem(BatchLocatorRequest r, PriraVik.BusinessObjects.Locator.Location l)
        {
            LocationResultItem item = new LocationResultItem();
            item.SearchID = r.SearchID;
            item.Address1 = l.Address1;
            item.Address2 = l.Address2;
            item.AuthorizedShippingCenter = l.AuthorizedShippingCenter;
            item.City = l.City;
            item.Country = l.Country;
            item.DangerousGoods = l.DangerousGoods;
            item.Description = l.Description;
            item.Distance = l.Distance;
            item.Express = l.Express;
            item.ExpressLastDropOffTimeSaturdays = l.ExpressLastDropOffTimeSaturdays;
            item.GroundLastDropOffTimesSaturdays = l.GroundLastDropOffTimesSaturdays;
            item.GroundLastDropOffTimesWeekdays = l.GroundLastDropOffTimesWeekdays;
            item.ExpressLastDropOffTimeWeekdays = l.ExpressLastDropOffTimeWeekdays;
            item.Ground = l.Ground;
            item.GroundHoldAtLocation = l.GroundHoldAtLocation;
            item.HoldAtLocation = l.HoldAtLocation;
            item.Name = l.Name;
            // The Near fields record the search address, so each row shows which address it was
            // found near even when rows from many requests are mixed together.
            item.NearAddress1 = r.Address1;
            item.NearCity = r.City;
            item.NearCountry = r.CountryCode;
            item.NearState = r.State;
            item.NearZip = r.Zip;
            item.PackingServices = l.PackingServices;
            item.PackingSupplies = l.PackingSupplies;
            item.ReturnsSystem = l.ReturnsSystem;
            item.SaturdayHours = l.SaturdayHours;
            item.SaturdayService = l.SaturdayService;
            item.SelfService = l.SelfService;
            item.Staffed = l.Staffed;
            item.State = l.State;
            item.WeekdayHours = l.WeekdayHours;
            item.Zip = l.Zip;
            return item;
        }

    }


  
}
