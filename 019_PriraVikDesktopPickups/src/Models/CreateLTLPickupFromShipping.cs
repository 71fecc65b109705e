/*
 * Listens for a create-LTL-pickup event and turns its payload into a freight pickup request. The
 * request is built from the sender's contact and address, the pickup date with its ready and close
 * times, the LTL special services and the first line item. It is sent on a BackgroundWorker
 * through the IPickup provider taken from the transaction store. When the worker finishes, a
 * successful reply is also stored as a Pickup record with the current sender's account and meter,
 * and a failed reply has its notification messages gathered. In every outcome that reaches the end
 * of the completed handler, a reply event is published.
 */
using PriraVik.Desktop.Pickups.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using PriraVik.BusinessObjects.Shipping.Events;
using Microsoft.Practices.Prism.Events;
using Unity;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.BusinessObjects.Pickup;
using System.ComponentModel;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.BusinessObjects.Pickup.DataProviders;
using PriraVik.Client.Infrastructure.Transaction;
using PriraVik.Client.Infrastructure.Authentication;

namespace PriraVik.Desktop.Pickups.Models
{
    class CreateLTLPickupFromShipping : ICreateLTLPickupFromShipping
    {
        /// <summary>
        /// Dependencies set once in the constructor and shared by the event handler and both worker
        /// callbacks.
        /// </summary>
        IEventAggregator _EventAggregator;
        IUnityContainer _Container;
        ILogger _Logger;
        IUserSecurityPermissions _SecurityRegistry;

        public CreateLTLPickupFromShipping(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
            // Subscribing here means an instance handles events only once it has been constructed.
            // Prism's default Subscribe keeps only a weak reference to the handler, so something
            // else must keep this instance alive.
            _EventAggregator.GetEvent<CreateLTLPickupEvent>().Subscribe(CreatePickup);
        }

        /// <summary>
        /// Runs on the publisher's thread. The whole request is built synchronously here and only
        /// the service call is moved to the worker, so a faulty payload throws to the publisher
        /// before any worker starts.
        /// </summary>
        private void CreatePickup(CreateLTLPickupEventPayload payload)
        {
            CreatePickupRequest request = new CreatePickupRequest();
            request.OriginDetail = new PickupOriginDetail();
            request.OriginDetail.PickupLocation = new ContactAndAddress();
            request.OriginDetail.PickupLocation.Contact = new Contact();
            request.OriginDetail.PickupLocation.Contact.PersonName = payload.ContactName;
            request.OriginDetail.PickupLocation.Contact.CompanyName = payload.Shipment.Sender.CompanyName;
            // Only the Number part of the payload's phone number is sent.
            request.OriginDetail.PickupLocation.Contact.PhoneNumber = payload.PhoneNumber.Number;
            request.OriginDetail.PickupLocation.Address = new Address();
            request.OriginDetail.PickupLocation.Address.StreetLines = new string[2];
            request.OriginDetail.PickupLocation.Address.StreetLines[0] = payload.Shipment.Sender.Address1;
            request.OriginDetail.PickupLocation.Address.StreetLines[1] = payload.Shipment.Sender.Address2;
            request.OriginDetail.PickupLocation.Address.City = payload.Shipment.Sender.City;
            request.OriginDetail.PickupLocation.Address.StateOrProvinceCode = payload.Shipment.Sender.State;
            request.OriginDetail.PickupLocation.Address.PostalCode = payload.Shipment.Sender.Zip;
            request.OriginDetail.PickupLocation.Address.CountryCode = payload.Shipment.Sender.Country;
            DateTime date = payload.PickupDate;
            // Combines the pickup date's day with the 12-hour ready time, with seconds set to
            // zero. For example, a ready time of 9:30 PM on that date gives 21:30:00.
            request.OriginDetail.ReadyTimestamp = new DateTime(date.Year, date.Month, date.Day, Get24HourTime(Convert.ToInt32(payload.ReadyTime.Hour), payload.ReadyTime.AmPm.ToString()), Convert.ToInt32(payload.ReadyTime.Minute), 0);
            // Under the XmlSerializer convention, a value-type field is sent only when its
            // matching Specified flag is true, so each such flag here is set alongside its value.
            request.OriginDetail.ReadyTimestampSpecified = true;
            // The close time is built on the same calendar day as the ready time, from its own
            // hour, minute and AM/PM.
            request.OriginDetail.CompanyCloseTime = new DateTime(date.Year, date.Month, date.Day, Get24HourTime(Convert.ToInt32(payload.CloseTime.Hour), payload.CloseTime.AmPm.ToString()), Convert.ToInt32(payload.CloseTime.Minute), 0);
            request.OriginDetail.CompanyCloseTimeSpecified = true;
            // Every request built here uses this one carrier code, whatever the shipment's
            // carrier.
            request.CarrierCode = CarrierCodeType.FXFR;
            request.Remarks = payload.Remarks;

            FreightPickupDetail fd = new FreightPickupDetail();
            // Payment is always by the sender, and the role is always the shipper.
            fd.Payment = PaymentType.SENDER;
            fd.PaymentSpecified = true;
            fd.Role = FreightShipmentRoleType.SHIPPER;
            fd.RoleSpecified = true;
            // Alternate billing is copied only when both the account number and the first address
            // line are non-empty strings.
            if (payload.Shipment.LTL.AlternateBillingAddress.AccountNumber != "" && payload.Shipment.LTL.AlternateBillingAddress.Address1 != "")
            {

                fd.AlternateBilling.AccountNumber = payload.Shipment.LTL.AlternateBillingAddress.AccountNumber;
                fd.AlternateBilling.Address.StreetLines[0] = payload.Shipment.LTL.AlternateBillingAddress.Address1;
                fd.AlternateBilling.Address.StreetLines[1] = payload.Shipment.LTL.AlternateBillingAddress.Address2;
                fd.AlternateBilling.Address.City = payload.Shipment.LTL.AlternateBillingAddress.City;
                fd.AlternateBilling.Address.StateOrProvinceCode = payload.Shipment.LTL.AlternateBillingAddress.State;
                fd.AlternateBilling.Address.CountryCode = payload.Shipment.LTL.AlternateBillingAddress.Country;
                fd.AlternateBilling.Address.PostalCode = payload.Shipment.LTL.AlternateBillingAddress.Zip;
                fd.AlternateBilling.Contact.CompanyName = payload.Shipment.LTL.AlternateBillingAddress.CompanyName;
            }


            FreightPickupLineItem li = new FreightPickupLineItem();
            // Each special-service flag that is set adds one service type, in this fixed order.
            var specialservices = new List<ShipmentSpecialServiceType>();
            if (payload.Shipment.LTL.SpecialServices.Food)
            {
                specialservices.Add(ShipmentSpecialServiceType.FOOD);
            }
            if (payload.Shipment.LTL.SpecialServices.FreezableProtection)
            {
                specialservices.Add(ShipmentSpecialServiceType.PROTECTION_FROM_FREEZING);
            }
            if (payload.Shipment.LTL.SpecialServices.DoNotStackPallets)
            {
                specialservices.Add(ShipmentSpecialServiceType.DO_NOT_STACK_PALLETS);
            }
            if (payload.Shipment.LTL.SpecialServices.LiftgateAtPickup)
            {
                specialservices.Add(ShipmentSpecialServiceType.LIFTGATE_PICKUP);
            }
            if (payload.Shipment.LTL.SpecialServices.OversizeExtremeLength)
            {
                specialservices.Add(ShipmentSpecialServiceType.EXTREME_LENGTH);
            }
            if (payload.Shipment.LTL.SpecialServices.Poison)
            {
                specialservices.Add(ShipmentSpecialServiceType.POISON);
            }
            // With no flags set, SpecialServicesRequested is left unassigned rather than being
            // given an empty array.
            if (specialservices.Count > 0)
            {
                li.SpecialServicesRequested = new ShipmentSpecialServicesRequested();
                li.SpecialServicesRequested.SpecialServiceTypes = specialservices.ToArray();
            }
            li.Destination = new Address();
            li.Destination.CountryCode = payload.Shipment.Recipient.Country;
            // The recipient's country value is used for both the country code and the country
            // name.
            li.Destination.CountryName = payload.Shipment.Recipient.Country;
            li.Destination.PostalCode = payload.Shipment.Recipient.Zip;
            li.TotalHandlingUnits = payload.Shipment.LTL.TotalHandlingUnits;
            li.TotalHandlingUnitsSpecified = true;
            // Only the two freight services map to a pickup service. Any other service leaves
            // ServiceSpecified false, so no service is sent.
            switch (payload.Shipment.Service)
            {
                case PriraVik.BusinessObjects.Shipping.ServiceType.PriraVikFreightEconomy:
                    li.Service = PickupServiceType.PRIRAVIK_FREIGHT_ECONOMY;
                    li.ServiceSpecified = true;
                    break;
                case PriraVik.BusinessObjects.Shipping.ServiceType.PriraVikFreightPriority:
                    li.Service = PickupServiceType.PRIRAVIK_FREIGHT_PRIORITY;
                    li.ServiceSpecified = true;
                    break;
                default:
                    li.ServiceSpecified = false;
                    break;
            }
            li.Weight = new Weight();
            // Weight and piece count come only from the first LTL line item, and any further items
            // are ignored. An empty LineItems list throws here.
            li.Weight.Value = Convert.ToDecimal(payload.Shipment.LTL.LineItems[0].Weight);
            // LB stays LB, and every other weight type is sent as KG.
            li.Weight.Units = (payload.Shipment.LTL.LineItems[0].WeightType == PriraVik.BusinessObjects.Shipping.WeightType.LB ? WeightUnits.LB : WeightUnits.KG);
            // Packaging is always reported as skid.
            li.Packaging = PhysicalPackagingType.SKID;
            li.PackagingSpecified = true;
            li.Pieces = payload.Shipment.LTL.LineItems[0].NumberOfPackages;
            li.PiecesSpecified = true;

            fd.LineItems = new FreightPickupLineItem[1];
            fd.LineItems[0] = li;
            request.FreightPickupDetail = fd;
            // DoWork runs on a thread-pool thread. RunWorkerCompleted runs on the synchronization
            // context captured by RunWorkerAsync, which is the UI thread when the event is
            // published from there.
            BackgroundWorker createpickupworker = new BackgroundWorker();
            createpickupworker.WorkerReportsProgress = true;
            createpickupworker.WorkerSupportsCancellation = true;
            createpickupworker.DoWork += (s, args) =>
            {
                // Resolving inside DoWork means a missing store or provider throws on the worker.
                // That exception reaches the completed handler as args.Error, where it becomes a
                // failed reply payload.
                IPickup provider = ResolvePickupProvider();
                CreatePickupReply reply = provider.CreatePickup(request, _Container, _Logger, _EventAggregator, WebServiceSettings.GetSettings(_Container), "");
                args.Result = reply;
            };
            createpickupworker.RunWorkerCompleted += (s, args) =>
            {
                // In the error-reply branch, Status is set to false only when some notification
                // has ERROR or FAILURE severity. Otherwise it keeps the value a new payload starts
                // with.
                CreateLTLPickupReplyPayload replypayload = new CreateLTLPickupReplyPayload();
                // An exception thrown in DoWork arrives here as args.Error; reading args.Result
                // would rethrow that error, so Result is read only when there is no error.
                if (args.Error != null)
                {
                    replypayload.Message = args.Error.Message;
                    replypayload.Status = false;
                }
                else
                {
                    CreatePickupReply reply = (CreatePickupReply)args.Result;
                    if (reply.Error == false)
                    {
                        replypayload.Status = true;
                        // The success message ends with a newline.
                        replypayload.Message = reply.Message + System.Environment.NewLine;
                        // Both test values stay null, so Insert receives nulls for the account and
                        // branch.
                        int? testAccountNumber = null;
                        int? testBranch = null;
                        IUser user = _Container.Resolve<IUser>();
                        // This is the pickup data provider from the container, which stores the
                        // record. It is separate from the IPickup transaction provider that made
                        // the service call.
                        IPickupProvider provider = _Container.Resolve<IPickupProvider>();
                        // The stored record is copied from the request that was sent, not from the
                        // event payload.
                        PriraVik.BusinessObjects.Pickup.Models.Pickup pu = new PriraVik.BusinessObjects.Pickup.Models.Pickup();
                        pu.ContactName = request.OriginDetail.PickupLocation.Contact.PersonName;
                        pu.CompanyName = request.OriginDetail.PickupLocation.Contact.CompanyName;
                        pu.PhoneNumber = request.OriginDetail.PickupLocation.Contact.PhoneNumber;
                        pu.Street1 = request.OriginDetail.PickupLocation.Address.StreetLines[0];
                        // The request built above always has two street lines, so this check
                        // always passes for it.
                        if (request.OriginDetail.PickupLocation.Address.StreetLines.Length > 1)
                        {
                            pu.Street2 = request.OriginDetail.PickupLocation.Address.StreetLines[1];
                        }
                        pu.City = request.OriginDetail.PickupLocation.Address.City;
                        pu.State = request.OriginDetail.PickupLocation.Address.StateOrProvinceCode;
                        pu.PostalCode = request.OriginDetail.PickupLocation.Address.PostalCode;
                        pu.CountryCode = request.OriginDetail.PickupLocation.Address.CountryCode;

                        pu.PackageLocation = request.OriginDetail.PackageLocation;
                        pu.BuildingPart = request.OriginDetail.BuildingPart;
                        pu.BuildingPartDescription = request.OriginDetail.BuildingPartDescription;
                        pu.ReadyTimestamp = request.OriginDetail.ReadyTimestamp;
                        pu.CompanyCloseTime = request.OriginDetail.CompanyCloseTime;
                        pu.PackageCount = request.PackageCount;
                        Weight w = new Weight();
                        // Pickup weight units other than KG are stored as LB.
                        // The request built above carries its weight on its one line item, not in TotalWeight.
                        Weight total = request.TotalWeight ?? request.FreightPickupDetail.LineItems[0].Weight;
                        w.Units = (total.Units == PriraVik.BusinessObjects.Pickup.WeightUnits.KG ? PriraVik.BusinessObjects.Pickup.WeightUnits.KG : PriraVik.BusinessObjects.Pickup.WeightUnits.LB);
                        w.Value = total.Value;
                        // For requests built above there is always exactly one line item, so the
                        // destination is always copied.
                        if (request.FreightPickupDetail != null)
                        {
                            if (request.FreightPickupDetail.LineItems != null)
                            {
                                if (request.FreightPickupDetail.LineItems.Length > 0)
                                {
                                    pu.DestinationCountryCode = request.FreightPickupDetail.LineItems[0].Destination.CountryCode;
                                    pu.DestinationPostalCode = request.FreightPickupDetail.LineItems[0].Destination.PostalCode;
                                }
                            }
                        }
                        pu.TotalWeight = w;
                        // Converts the request's carrier code by its enum name. A name that
                        // Enum.Parse cannot match would throw here.
                        pu.CarrierCode = (CarrierCodeType)Enum.Parse(typeof(CarrierCodeType), request.CarrierCode.ToString());
                        pu.Remarks = request.Remarks;
                        pu.User = user.UserName;
                        ICurrentSender currentsender = _Container.Resolve<ICurrentSender>();
                        // The meter and account number come from the web-services account that
                        // matches the current sender's account number.
                        WebServicesAccount acct = WebServices.GetAccount(_Container, currentsender.CurrentSender.AccountNumber);
                        pu.MeterNumber = acct.Meter;
                        pu.AccountNumber = acct.AccountNumber;
                        // The confirmation number and location come from the service reply and
                        // exist only on success.
                        pu.SetConfirmationCode(reply.PickupConfirmationNumber);
                        pu.SetLocation(reply.Location);

                        // This runs in the completed handler with no catch. If Insert or any
                        // lookup above throws, the reply event below is not published.
                        provider.Insert(pu, testAccountNumber, testBranch);
                    }
                    else
                    {
                        // Every notification message is appended on its own line, whatever its
                        // severity.
                        foreach (Notification n in reply.Notifications)
                        {
                            replypayload.Message = replypayload.Message + n.Message + System.Environment.NewLine;
                            if (n.Severity == NotificationSeverityType.ERROR || n.Severity == NotificationSeverityType.FAILURE)
                            {
                                replypayload.Status = false;
                            }
                        }
                    }
                }
                // Published after either branch, so listeners get exactly one reply for each
                // request that completes this handler.
                _EventAggregator.GetEvent<CreateLTLPickupReplyEvent>().Publish(replypayload);
            };
            // Starts the worker and returns at once, so CreatePickup does not wait for the reply.
            createpickupworker.RunWorkerAsync();
        }

        /// <summary>
        /// Called on the worker thread. It throws when either the transaction store or its IPickup
        /// provider is null, and the worker reports that exception as args.Error.
        /// </summary>
        private IPickup ResolvePickupProvider()
        {
            var collection = _Container.Resolve<ITransactionStore>();

            if (collection == null)
            {
                throw new Exception("The Transaction Store is missing, please verify the module is in the framework.");
            }

            var provider = (IPickup)collection.ResolveTransacationProvider(typeof(IPickup));

            if (provider == null)
            {
                throw new Exception("The pickup  service is missing, please verify the module is in the framework.");
            }

            return provider;
        }

        /// <summary>
        /// Converts a 12-hour clock hour to 0 to 23. For example, 12 AM gives 0, 12 PM gives 12, 5
        /// PM gives 17 and 9 AM gives 9. Any AmPm text other than PM, in any letter case, is
        /// treated as AM.
        /// </summary>
        private int Get24HourTime(int hour, string AmPm)
        {
            if (AmPm.ToUpper() == "PM") hour = (hour % 12) + 12;
            else hour = hour % 12;
            return hour;
        }
    }
}
