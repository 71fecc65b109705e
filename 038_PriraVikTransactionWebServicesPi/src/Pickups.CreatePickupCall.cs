/*
 * Converts a business-object pickup request into the web-service CreatePickupRequest, sends it
 * through a PickupPortTypeClient and returns the service's CreatePickupReply. createPickup first
 * rejects ready or close times older than one day. It then copies each optional branch (associated
 * account, carrier, express freight, freight line items with their special services, origin, total
 * weight) field by field, converting enums by member name and carrying each xxxSpecified flag
 * beside its value. Credentials and client identity come from the WebServicesAccount. Around the
 * call it logs request and reply and publishes a timing payload; a null reply, a timeout or
 * another exception inside the try becomes a FAILURE reply with one notification.
 */
using System;
using System.Linq;
using PriraVik.Client.Infrastructure.Transaction;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Client.Infrastructure.Events;
using Unity;
using Microsoft.Practices.Prism.Events;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using System.ServiceModel.Channels;
using System.ServiceModel;
using System.ServiceModel.Security;
using PriraVik.Transaction.WebServices.Pickups.WebServicePickups;
using System.ServiceModel.Description;
using System.ServiceModel.Configuration;

namespace PriraVik.Transaction.WebServices.Pickups
{
    public partial class Pickups : PriraVik.BusinessObjects.Pickup.IPickup
    {
        #region Methods
        /// <summary>
        /// Builds and sends one create-pickup call. udt is only read; the request sent is a freshly
        /// built proxy object graph, and strings assigned directly are shared with udt rather than
        /// cloned. Everything before the try block can throw straight to the caller: the date
        /// checks, Enum.Parse on a member name the proxy enum lacks, and NullReferenceException on
        /// any nested object or array that is read without a guard. Only failures from logging, the
        /// service call and reply handling are turned into FAILURE replies. account supplies
        /// credentials and identity, and wsSettings is only passed on to PortTypeClient.
        /// </summary>
        private CreatePickupReply createPickup(PriraVik.BusinessObjects.Pickup.CreatePickupRequest udt,
                                                     WebServicesAccount account,
                                                     WSSettings wsSettings)
        {

            // Validate ready date/time.
            if (udt.OriginDetail.ReadyTimestampSpecified && udt.OriginDetail.ReadyTimestamp< DateTime.Now.AddDays(-1))
            {
                // The ready time is rejected only when it lies more than one day behind the local
                // clock, not when it is merely in the past. Example: with DateTime.Now at 10:00, a
                // ready time of 09:59 on the previous day throws, while 10:01 on the previous day
                // or any earlier hour of today passes. This check and the next one dereference
                // udt.OriginDetail, so callers must pass a non-null udt with a non-null
                // OriginDetail. The plain Exception thrown here is outside the try block and
                // reaches the caller unchanged.
                throw new Exception("Invalid ready date/time.  Select a date and time in the future.");
            }
            // Validate close date/time.
            if (udt.OriginDetail.CompanyCloseTimeSpecified && udt.OriginDetail.CompanyCloseTime < DateTime.Now.AddDays(-1))
            {
                // Same one-day threshold for CompanyCloseTime, tested only when
                // CompanyCloseTimeSpecified is set. The comparison uses the full DateTime, so the
                // date part counts as well as the clock time: a close time dated more than a day
                // back throws even if its hour is later than the current hour. When the flag is
                // false the value is not checked here, yet it is still formatted into the origin
                // detail further down.
                throw new Exception("Invalid close date/time.  Select a date and time in the future.");
            }

            // Holds the service reply. It starts as an empty CreatePickupReply rather than null,
            // so if the call times out before the assignment inside the try, the timeout handler
            // passes this empty object to LogReply instead of null.
            CreatePickupReply _reply = new CreatePickupReply();
            // Root of the proxy object graph. Every nested proxy object is created with new before
            // its fields are set; a branch whose business source is null is simply not created,
            // which leaves that proxy property at its default (null for objects, false for flags).
            CreatePickupRequest _request = new CreatePickupRequest();

            // If we have Freight information we cannot provide 
            // the Associated Account Number.
            if (udt.FreightPickupDetail == null)
            {
                // In the non-freight case the AssociatedAccount object is created even when udt
                // carries no associated account, so the request then holds an empty
                // AssociatedAccount whose TypeSpecified keeps its default of false. In the freight
                // case the property is never assigned and stays null.
                _request.AssociatedAccountNumber = new AssociatedAccount();
                if (udt.AssociatedAccountNumber != null)
                {
                    // The account number is a plain copy; a null number stays null inside the
                    // otherwise populated AssociatedAccount.
                    _request.AssociatedAccountNumber.AccountNumber = udt.AssociatedAccountNumber.AccountNumber;
                    // TypeSpecified mirrors the business AccountTypeSpecified flag. The same value
                    // is assigned again after the parse below, so the flag ends up equal to the
                    // source flag on both paths.
                    _request.AssociatedAccountNumber.TypeSpecified = udt.AssociatedAccountNumber.AccountTypeSpecified;
                    if (udt.AssociatedAccountNumber.AccountTypeSpecified)
                    {
                        // The account type crosses from the business enum to
                        // AssociatedAccountNumberType by member name, not by numeric value: a
                        // business member named X becomes the proxy member named X even if their
                        // underlying integers differ. A name the proxy enum lacks makes Enum.Parse
                        // throw ArgumentException before any call is made. The parse runs only
                        // when the type is flagged, so an unset type never needs a proxy
                        // counterpart.
                        _request.AssociatedAccountNumber.Type = (AssociatedAccountNumberType)Enum.Parse(typeof(AssociatedAccountNumberType), udt.AssociatedAccountNumber.Type.ToString());
                    }
                    _request.AssociatedAccountNumber.TypeSpecified = udt.AssociatedAccountNumber.AccountTypeSpecified;
                }
            }

            // Carrier code has three outcomes: flag unset, or value NONE, both leave
            // CarrierCodeSpecified false so no carrier is sent; any other value is translated and
            // flagged. NONE therefore acts as a business-side marker for absence and is never
            // parsed into the proxy enum.
            if (udt.CarrierCodeSpecified)
            {
                if (udt.CarrierCode == PriraVik.BusinessObjects.Pickup.CarrierCodeType.NONE)
                {
                    // Setting the flag false is what keeps the proxy's default carrier value out
                    // of consideration; CarrierCode itself is left untouched.
                    _request.CarrierCodeSpecified = false;
                }
                else
                {
                    // MapToCarrierCodeWeb, another member of this partial class, turns the
                    // business code into a nullable proxy CarrierCodeType. Its result is then
                    // turned into text and parsed again below, so a null result makes Enum.Parse
                    // throw rather than silently sending a default carrier.
                    CarrierCodeType? code = MapToCarrierCodeWeb(udt.CarrierCode);
                    // The parse round-trips the mapped value through its own name into the same
                    // proxy enum, so for a defined member the stored value equals the mapped one.
                    // The full type name is spelled out because a business CarrierCodeType with
                    // the same short name also exists.
                    _request.CarrierCode = (PriraVik.Transaction.WebServices.Pickups.WebServicePickups.CarrierCodeType)(Enum.Parse(typeof(PriraVik.Transaction.WebServices.Pickups.WebServicePickups.CarrierCodeType), code.ToString()));
                    // The flag is raised only after the assignment succeeds, so a failed parse
                    // never leaves a flagged but unset carrier.
                    _request.CarrierCodeSpecified = true;
                }
            }
            else
            {
                // Unset business flag: the carrier is omitted regardless of what CarrierCode holds
                // on the business object.
                _request.CarrierCodeSpecified = false;
            }

            // CommodityDescription is copied as is, including null; strings carry no Specified
            // flag, so null simply means absent.
            _request.CommodityDescription = udt.CommodityDescription;
            if (udt.CountryRelationshipSpecified)
            {
                // CountryRelationship is translated by name only when flagged. The flag itself is
                // copied unconditionally on the next statement, so value and flag stay paired;
                // when unflagged the proxy value keeps its enum default and is marked absent.
                _request.CountryRelationship = (CountryRelationshipType)(Enum.Parse(typeof(CountryRelationshipType), udt.CountryRelationship.ToString()));
            }
            _request.CountryRelationshipSpecified = udt.CountryRelationshipSpecified;

            if (udt.ExpressFreightDetail != null)
            {
                // Express freight detail is rebuilt only when the business object supplies one.
                // Its Dimensions member must be non-null here, because Height, Length, Width and
                // Units are read without a guard; a null Dimensions throws NullReferenceException
                // outside the try block.
                _request.ExpressFreightDetail = new ExpressFreightPickupDetail();
                // BookingNumber is copied as is, null included.
                _request.ExpressFreightDetail.BookingNumber = udt.ExpressFreightDetail.BookingNumber;
                _request.ExpressFreightDetail.Dimensions = new Dimensions();
                // The proxy holds dimensions as strings, so each number is formatted with its
                // default ToString; a height of 12 is sent as "12". If the values carry fractions,
                // default numeric formatting follows the current culture, so the decimal separator
                // depends on the machine running this.
                _request.ExpressFreightDetail.Dimensions.Height = udt.ExpressFreightDetail.Dimensions.Height.ToString();
                _request.ExpressFreightDetail.Dimensions.Length = udt.ExpressFreightDetail.Dimensions.Length.ToString();
                _request.ExpressFreightDetail.Dimensions.Width = udt.ExpressFreightDetail.Dimensions.Width.ToString();
                // Units are parsed unconditionally and UnitsSpecified is forced true, unlike most
                // enums in this method, so the business unit must have a proxy member of the same
                // name even when the caller never chose one explicitly.
                _request.ExpressFreightDetail.Dimensions.Units = (LinearUnits)(Enum.Parse(typeof(LinearUnits), udt.ExpressFreightDetail.Dimensions.Units.ToString()));
                // Forcing the flag means dimension units are sent whenever an express freight
                // detail exists.
                _request.ExpressFreightDetail.Dimensions.UnitsSpecified = true;
                if (udt.ExpressFreightDetail.ServiceSpecified)
                {
                    // Service is translated by name when flagged. ServiceSpecified is then set
                    // inside the branch and again after it from the source flag, so both paths
                    // finish with the flag equal to the business ServiceSpecified.
                    _request.ExpressFreightDetail.Service = (PriraVik.Transaction.WebServices.Pickups.WebServicePickups.ServiceType)(Enum.Parse(typeof(PriraVik.Transaction.WebServices.Pickups.WebServicePickups.ServiceType),
                                                                                        udt.ExpressFreightDetail.Service.ToString()));
                    _request.ExpressFreightDetail.ServiceSpecified = true;
                }
                _request.ExpressFreightDetail.ServiceSpecified = udt.ExpressFreightDetail.ServiceSpecified;

                // TrailerSize uses NONE as its absence marker instead of a flag: any other value
                // is parsed by name and flagged, while NONE leaves TrailerSizeSpecified at its
                // default of false so the field is omitted.
                if (udt.ExpressFreightDetail.TrailerSize != PriraVik.BusinessObjects.Pickup.TrailerSizeType.NONE)
                {
                    _request.ExpressFreightDetail.TrailerSize = (TrailerSizeType)(Enum.Parse(typeof(TrailerSizeType),
                                                                                      udt.ExpressFreightDetail.TrailerSize.ToString()));
                    _request.ExpressFreightDetail.TrailerSizeSpecified = true;
                }
                // TruckType follows the same NONE-as-absent rule as TrailerSize; the fully
                // qualified proxy name avoids the business TruckType of the same short name.
                if (udt.ExpressFreightDetail.TruckType != PriraVik.BusinessObjects.Pickup.TruckType.NONE)
                {
                    _request.ExpressFreightDetail.TruckType = (PriraVik.Transaction.WebServices.Pickups.WebServicePickups.TruckType)(Enum.Parse(typeof(PriraVik.Transaction.WebServices.Pickups.WebServicePickups.TruckType), udt.ExpressFreightDetail.TruckType.ToString()));
                    _request.ExpressFreightDetail.TruckTypeSpecified = true;
                }
            }

            if (udt.FreightPickupDetail != null)
            {
                // Freight detail is rebuilt in full. LineItems must be non-null because its Length
                // is read without a guard below, though an empty array is accepted and yields an
                // empty proxy array.
                _request.FreightPickupDetail = new FreightPickupDetail();
                // Alternate billing party is optional, but when present its Address and
                // Address.StreetLines are read without null checks, so a non-null AlternateBilling
                // must carry an Address with a StreetLines array, possibly empty. Its Contact, by
                // contrast, is checked and may be null.
                if (udt.FreightPickupDetail.AlternateBilling != null)
                {
                    _request.FreightPickupDetail.AlternateBilling = new Party();
                    _request.FreightPickupDetail.AlternateBilling.AccountNumber = udt.FreightPickupDetail.AlternateBilling.AccountNumber;
                    _request.FreightPickupDetail.AlternateBilling.Address = new Address();
                    _request.FreightPickupDetail.AlternateBilling.Address.City = udt.FreightPickupDetail.AlternateBilling.Address.City;
                    _request.FreightPickupDetail.AlternateBilling.Address.CountryCode = udt.FreightPickupDetail.AlternateBilling.Address.CountryCode;
                    _request.FreightPickupDetail.AlternateBilling.Address.CountryName = udt.FreightPickupDetail.AlternateBilling.Address.CountryName;
                    _request.FreightPickupDetail.AlternateBilling.Address.PostalCode = udt.FreightPickupDetail.AlternateBilling.Address.PostalCode;
                    if (udt.FreightPickupDetail.AlternateBilling.Address.ResidentialSpecified)
                    {
                        _request.FreightPickupDetail.AlternateBilling.Address.Residential = udt.FreightPickupDetail.AlternateBilling.Address.Residential;
                    }
                    _request.FreightPickupDetail.AlternateBilling.Address.ResidentialSpecified = udt.FreightPickupDetail.AlternateBilling.Address.ResidentialSpecified;
                    _request.FreightPickupDetail.AlternateBilling.Address.StateOrProvinceCode = udt.FreightPickupDetail.AlternateBilling.Address.StateOrProvinceCode;
                    // Street lines are copied element by element into a new array of the same
                    // length: three source lines give a three-element proxy array with the same
                    // strings in the same order.
                    _request.FreightPickupDetail.AlternateBilling.Address.StreetLines = new string[udt.FreightPickupDetail.AlternateBilling.Address.StreetLines.Length];
                    for (int ctr = 0; ctr < udt.FreightPickupDetail.AlternateBilling.Address.StreetLines.Length; ctr++)
                    {
                        _request.FreightPickupDetail.AlternateBilling.Address.StreetLines[ctr] = udt.FreightPickupDetail.AlternateBilling.Address.StreetLines[ctr];
                    }
                    // UrbanizationCode is a plain copy; like the other address strings it has no
                    // flag.
                    _request.FreightPickupDetail.AlternateBilling.Address.UrbanizationCode = udt.FreightPickupDetail.AlternateBilling.Address.UrbanizationCode;

                    // Contact fields are copied one for one; none of them has a Specified flag, so
                    // null strings pass through as null.
                    if (udt.FreightPickupDetail.AlternateBilling.Contact != null)
                    {
                        _request.FreightPickupDetail.AlternateBilling.Contact = new Contact();
                        _request.FreightPickupDetail.AlternateBilling.Contact.CompanyName = udt.FreightPickupDetail.AlternateBilling.Contact.CompanyName;
                        _request.FreightPickupDetail.AlternateBilling.Contact.ContactId = udt.FreightPickupDetail.AlternateBilling.Contact.ContactId;
                        _request.FreightPickupDetail.AlternateBilling.Contact.EMailAddress = udt.FreightPickupDetail.AlternateBilling.Contact.EMailAddress;
                        _request.FreightPickupDetail.AlternateBilling.Contact.FaxNumber = udt.FreightPickupDetail.AlternateBilling.Contact.FaxNumber;
                        _request.FreightPickupDetail.AlternateBilling.Contact.PagerNumber = udt.FreightPickupDetail.AlternateBilling.Contact.PagerNumber;
                        _request.FreightPickupDetail.AlternateBilling.Contact.PersonName = udt.FreightPickupDetail.AlternateBilling.Contact.PersonName;
                        _request.FreightPickupDetail.AlternateBilling.Contact.PhoneExtension = udt.FreightPickupDetail.AlternateBilling.Contact.PhoneExtension;
                        _request.FreightPickupDetail.AlternateBilling.Contact.PhoneNumber = udt.FreightPickupDetail.AlternateBilling.Contact.PhoneNumber;
                        _request.FreightPickupDetail.AlternateBilling.Contact.Title = udt.FreightPickupDetail.AlternateBilling.Contact.Title;
                        _request.FreightPickupDetail.AlternateBilling.Contact.TollFreePhoneNumber = udt.FreightPickupDetail.AlternateBilling.Contact.TollFreePhoneNumber;
                    }
                }

                // ApprovedBy is optional; when present each contact field is copied straight
                // across, with the same field set as the other Contact copies in this method.
                if (udt.FreightPickupDetail.ApprovedBy != null)
                {
                    _request.FreightPickupDetail.ApprovedBy = new Contact();
                    _request.FreightPickupDetail.ApprovedBy.CompanyName = udt.FreightPickupDetail.ApprovedBy.CompanyName;
                    _request.FreightPickupDetail.ApprovedBy.ContactId = udt.FreightPickupDetail.ApprovedBy.ContactId;
                    _request.FreightPickupDetail.ApprovedBy.EMailAddress = udt.FreightPickupDetail.ApprovedBy.EMailAddress;
                    _request.FreightPickupDetail.ApprovedBy.FaxNumber = udt.FreightPickupDetail.ApprovedBy.FaxNumber;
                    _request.FreightPickupDetail.ApprovedBy.PagerNumber = udt.FreightPickupDetail.ApprovedBy.PagerNumber;
                    _request.FreightPickupDetail.ApprovedBy.PersonName = udt.FreightPickupDetail.ApprovedBy.PersonName;
                    _request.FreightPickupDetail.ApprovedBy.PhoneExtension = udt.FreightPickupDetail.ApprovedBy.PhoneExtension;
                    _request.FreightPickupDetail.ApprovedBy.PhoneNumber = udt.FreightPickupDetail.ApprovedBy.PhoneNumber;
                    _request.FreightPickupDetail.ApprovedBy.Title = udt.FreightPickupDetail.ApprovedBy.Title;
                    _request.FreightPickupDetail.ApprovedBy.TollFreePhoneNumber = udt.FreightPickupDetail.ApprovedBy.TollFreePhoneNumber;
                }

                // The proxy array is sized from the source so that indices line up one to one.
                _request.FreightPickupDetail.LineItems = new FreightPickupLineItem[udt.FreightPickupDetail.LineItems.Length];
                // One proxy FreightPickupLineItem per source item at the same index, so order and
                // count are preserved: two source items become proxy items 0 and 1 in that order.
                // Any exception inside the loop abandons the whole request, not just the current
                // item.
                for (int ctr = 0; ctr < udt.FreightPickupDetail.LineItems.Length; ctr++)
                {
                    // Each slot must be allocated before its fields are set, since a new array of
                    // a reference type starts with every element null.
                    _request.FreightPickupDetail.LineItems[ctr] = new FreightPickupLineItem();
                    _request.FreightPickupDetail.LineItems[ctr].Description = udt.FreightPickupDetail.LineItems[ctr].Description;
                    // Destination is optional per item, and unlike most other addresses here its
                    // StreetLines is also null-checked, so a destination without street lines
                    // leaves the proxy StreetLines null rather than an empty array.
                    if (udt.FreightPickupDetail.LineItems[ctr].Destination != null)
                    {
                        _request.FreightPickupDetail.LineItems[ctr].Destination = new Address();
                        _request.FreightPickupDetail.LineItems[ctr].Destination.City = udt.FreightPickupDetail.LineItems[ctr].Destination.City;
                        _request.FreightPickupDetail.LineItems[ctr].Destination.CountryCode = udt.FreightPickupDetail.LineItems[ctr].Destination.CountryCode;
                        _request.FreightPickupDetail.LineItems[ctr].Destination.CountryName = udt.FreightPickupDetail.LineItems[ctr].Destination.CountryName;
                        _request.FreightPickupDetail.LineItems[ctr].Destination.PostalCode = udt.FreightPickupDetail.LineItems[ctr].Destination.PostalCode;
                        if (udt.FreightPickupDetail.LineItems[ctr].Destination.ResidentialSpecified)
                        {
                            _request.FreightPickupDetail.LineItems[ctr].Destination.Residential = udt.FreightPickupDetail.LineItems[ctr].Destination.Residential;
                        }
                        _request.FreightPickupDetail.LineItems[ctr].Destination.ResidentialSpecified = udt.FreightPickupDetail.LineItems[ctr].Destination.ResidentialSpecified;
                        _request.FreightPickupDetail.LineItems[ctr].Destination.StateOrProvinceCode = udt.FreightPickupDetail.LineItems[ctr].Destination.StateOrProvinceCode;
                        if (udt.FreightPickupDetail.LineItems[ctr].Destination.StreetLines != null)
                        {
                            _request.FreightPickupDetail.LineItems[ctr].Destination.StreetLines = new string[udt.FreightPickupDetail.LineItems[ctr].Destination.StreetLines.Length];
                            for (int sl = 0; sl < udt.FreightPickupDetail.LineItems[ctr].Destination.StreetLines.Length; sl++)
                            {
                                _request.FreightPickupDetail.LineItems[ctr].Destination.StreetLines[sl] = udt.FreightPickupDetail.LineItems[ctr].Destination.StreetLines[sl];
                            }
                        }
                        _request.FreightPickupDetail.LineItems[ctr].Destination.UrbanizationCode = udt.FreightPickupDetail.LineItems[ctr].Destination.UrbanizationCode;
                    }
                    // JustOneMore and its flag are copied together without a conditional, so the
                    // value travels even when the flag is false; the flag alone decides whether it
                    // counts.
                    _request.FreightPickupDetail.LineItems[ctr].JustOneMore = udt.FreightPickupDetail.LineItems[ctr].JustOneMore;
                    _request.FreightPickupDetail.LineItems[ctr].JustOneMoreSpecified = udt.FreightPickupDetail.LineItems[ctr].JustOneMoreSpecified;
                    // Packaging is translated by name only when flagged, and the flag is copied
                    // afterward, leaving the proxy default in place for an unflagged value.
                    if (udt.FreightPickupDetail.LineItems[ctr].PackagingSpecified)
                    {
                        _request.FreightPickupDetail.LineItems[ctr].Packaging = (PhysicalPackagingType)(Enum.Parse(typeof(PhysicalPackagingType), udt.FreightPickupDetail.LineItems[ctr].Packaging.ToString()));
                    }
                    _request.FreightPickupDetail.LineItems[ctr].PackagingSpecified = udt.FreightPickupDetail.LineItems[ctr].PackagingSpecified;
                    // Pieces follows the same rule: the count is copied only when flagged, then
                    // the flag is copied.
                    if (udt.FreightPickupDetail.LineItems[ctr].PiecesSpecified) { _request.FreightPickupDetail.LineItems[ctr].Pieces = udt.FreightPickupDetail.LineItems[ctr].Pieces; }
                    _request.FreightPickupDetail.LineItems[ctr].PiecesSpecified = udt.FreightPickupDetail.LineItems[ctr].PiecesSpecified;
                    // PurchaseOrderNumber and SequenceNumber are copied unconditionally, null
                    // included.
                    _request.FreightPickupDetail.LineItems[ctr].PurchaseOrderNumber = udt.FreightPickupDetail.LineItems[ctr].PurchaseOrderNumber;
                    _request.FreightPickupDetail.LineItems[ctr].SequenceNumber = udt.FreightPickupDetail.LineItems[ctr].SequenceNumber;
                    // Line-item Service uses the proxy ServiceType, the same enum as the express
                    // freight service, parsed by name when flagged.
                    if (udt.FreightPickupDetail.LineItems[ctr].ServiceSpecified)
                    {
                        _request.FreightPickupDetail.LineItems[ctr].Service = (PriraVik.Transaction.WebServices.Pickups.WebServicePickups.ServiceType)
                            (Enum.Parse(typeof(PriraVik.Transaction.WebServices.Pickups.WebServicePickups.ServiceType),
                            udt.FreightPickupDetail.LineItems[ctr].Service.ToString()));
                    }
                    _request.FreightPickupDetail.LineItems[ctr].ServiceSpecified = udt.FreightPickupDetail.LineItems[ctr].ServiceSpecified;

                    // Special services are optional per line item. When present,
                    // SpecialServiceTypes, FlatbedTrailerDetail and SpecialEquipmentDetail are
                    // arrays read without null checks, so each must be non-null (empty is
                    // allowed); the remaining sub-details are each individually optional.
                    if (udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested != null)
                    {
                        _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested = new ShipmentSpecialServicesRequested();
                        _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.SpecialServiceTypes = new ShipmentSpecialServiceType[udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.SpecialServiceTypes.Length];
                        for (int ss = 0; ss < udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.SpecialServiceTypes.Length; ss++)
                        {
                            // Each requested special-service type is converted by name into
                            // ShipmentSpecialServiceType, keeping array order; a name the proxy
                            // enum lacks throws ArgumentException and abandons the whole request
                            // build.
                            _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.SpecialServiceTypes[ss] = (ShipmentSpecialServiceType)
                                (Enum.Parse(typeof(ShipmentSpecialServiceType), udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.SpecialServiceTypes[ss].ToString()));
                        }

                        // COD detail: transportation charges, collection amount, recipient and
                        // return tracking id are each optional, but
                        // FinancialInstitutionContactAndAddress is dereferenced directly further
                        // down, so it must be non-null whenever CodDetail is.
                        if (udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CodDetail != null)
                        {
                            _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CodDetail = new CodDetail();
                            if (udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CodDetail.AddTransportationChargesDetail != null)
                            {
                                _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CodDetail.AddTransportationChargesDetail = new CodAddTransportationChargesDetail();
                                // The four charge-basis enums follow one pattern: parse by name
                                // when flagged, then copy the flag, so an unflagged basis keeps
                                // the proxy default and is marked absent.
                                if (udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CodDetail.AddTransportationChargesDetail.ChargeBasisSpecified)
                                {
                                    _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CodDetail.AddTransportationChargesDetail.ChargeBasis = (CodAddTransportationChargeBasisType)
                                        (Enum.Parse(typeof(CodAddTransportationChargeBasisType), udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CodDetail.AddTransportationChargesDetail.ChargeBasis.ToString()));
                                }
                                _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CodDetail.AddTransportationChargesDetail.ChargeBasisSpecified =
                                    udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CodDetail.AddTransportationChargesDetail.ChargeBasisSpecified;
                                // ChargeBasisLevel follows the same parse-when-flagged,
                                // copy-flag-after pattern.
                                if (udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CodDetail.AddTransportationChargesDetail.ChargeBasisLevelSpecified)
                                {
                                    _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CodDetail.AddTransportationChargesDetail.ChargeBasisLevel = (ChargeBasisLevelType)
                                        (Enum.Parse(typeof(ChargeBasisLevelType), udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CodDetail.AddTransportationChargesDetail.ChargeBasisLevel.ToString()));
                                }
                                _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CodDetail.AddTransportationChargesDetail.ChargeBasisLevelSpecified =
                                    udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CodDetail.AddTransportationChargesDetail.ChargeBasisLevelSpecified;
                                // RateLevelBasis, parsed by name into RateLevelBasisType when
                                // flagged.
                                if (udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CodDetail.AddTransportationChargesDetail.RateLevelBasisSpecified)
                                {
                                    _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CodDetail.AddTransportationChargesDetail.RateLevelBasis = (RateLevelBasisType)
                                        (Enum.Parse(typeof(RateLevelBasisType), udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CodDetail.AddTransportationChargesDetail.RateLevelBasis.ToString()));
                                }
                                _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CodDetail.AddTransportationChargesDetail.RateLevelBasisSpecified =
                                    udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CodDetail.AddTransportationChargesDetail.RateLevelBasisSpecified;
                                // RateTypeBasis, parsed by name into RateTypeBasisType when
                                // flagged.
                                if (udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CodDetail.AddTransportationChargesDetail.RateTypeBasisSpecified)
                                {
                                    _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CodDetail.AddTransportationChargesDetail.RateTypeBasis = (RateTypeBasisType)
                                        (Enum.Parse(typeof(RateTypeBasisType), udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CodDetail.AddTransportationChargesDetail.RateTypeBasis.ToString()));
                                }
                                _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CodDetail.AddTransportationChargesDetail.RateTypeBasisSpecified =
                                    udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CodDetail.AddTransportationChargesDetail.RateTypeBasisSpecified;
                            }
                            if (udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CodDetail.CodCollectionAmount != null)
                            {
                                // Collection amount is optional; when present a fresh Money is
                                // built.
                                _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CodDetail.CodCollectionAmount = new Money();
                                // Amount is copied directly.
                                _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CodDetail.CodCollectionAmount.Amount = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CodDetail.CodCollectionAmount.Amount;
                                // Currency is turned into text with ToString, so whatever the
                                // business currency value prints becomes the proxy's currency
                                // string; a null Currency throws here.
                                _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CodDetail.CodCollectionAmount.Currency = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CodDetail.CodCollectionAmount.Currency.ToString();
                            }
                            // COD recipient party: Address and Contact are optional, but Tins is
                            // read without a guard and must be non-null, and a present Address
                            // must carry StreetLines.
                            if (udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CodDetail.CodRecipient != null)
                            {
                                _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CodDetail.CodRecipient = new Party();
                                _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CodDetail.CodRecipient.AccountNumber = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CodDetail.CodRecipient.AccountNumber;
                                if (udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CodDetail.CodRecipient.Address != null)
                                {
                                    _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CodDetail.CodRecipient.Address = new Address();
                                    _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CodDetail.CodRecipient.Address.City = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CodDetail.CodRecipient.Address.City;
                                    _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CodDetail.CodRecipient.Address.CountryCode = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CodDetail.CodRecipient.Address.CountryCode;
                                    _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CodDetail.CodRecipient.Address.CountryName = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CodDetail.CodRecipient.Address.CountryName;
                                    _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CodDetail.CodRecipient.Address.PostalCode = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CodDetail.CodRecipient.Address.PostalCode;
                                    if (udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CodDetail.CodRecipient.Address.ResidentialSpecified)
                                    {
                                        _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CodDetail.CodRecipient.Address.Residential = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CodDetail.CodRecipient.Address.Residential;
                                    }
                                    _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CodDetail.CodRecipient.Address.ResidentialSpecified = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CodDetail.CodRecipient.Address.ResidentialSpecified;
                                    _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CodDetail.CodRecipient.Address.StateOrProvinceCode = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CodDetail.CodRecipient.Address.StateOrProvinceCode;
                                    // Street lines of the recipient address are copied one to one,
                                    // as for every other address.
                                    _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CodDetail.CodRecipient.Address.StreetLines = new string[udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CodDetail.CodRecipient.Address.StreetLines.Length];
                                    for (int sl = 0; sl < udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CodDetail.CodRecipient.Address.StreetLines.Length; sl++)
                                    {
                                        _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CodDetail.CodRecipient.Address.StreetLines[sl] = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CodDetail.CodRecipient.Address.StreetLines[sl];
                                    }
                                    _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CodDetail.CodRecipient.Address.UrbanizationCode = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CodDetail.CodRecipient.Address.UrbanizationCode;
                                }
                                if (udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CodDetail.CodRecipient.Contact != null)
                                {
                                    _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CodDetail.CodRecipient.Contact = new Contact();
                                    _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CodDetail.CodRecipient.Contact.CompanyName = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CodDetail.CodRecipient.Contact.CompanyName;
                                    _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CodDetail.CodRecipient.Contact.ContactId = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CodDetail.CodRecipient.Contact.ContactId;
                                    _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CodDetail.CodRecipient.Contact.EMailAddress = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CodDetail.CodRecipient.Contact.EMailAddress;
                                    _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CodDetail.CodRecipient.Contact.FaxNumber = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CodDetail.CodRecipient.Contact.FaxNumber;
                                    _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CodDetail.CodRecipient.Contact.PagerNumber = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CodDetail.CodRecipient.Contact.PagerNumber;
                                    _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CodDetail.CodRecipient.Contact.PersonName = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CodDetail.CodRecipient.Contact.PersonName;
                                    _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CodDetail.CodRecipient.Contact.PhoneExtension = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CodDetail.CodRecipient.Contact.PhoneExtension;
                                    _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CodDetail.CodRecipient.Contact.PhoneNumber = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CodDetail.CodRecipient.Contact.PhoneNumber;
                                    _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CodDetail.CodRecipient.Contact.Title = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CodDetail.CodRecipient.Contact.Title;
                                    _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CodDetail.CodRecipient.Contact.TollFreePhoneNumber = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CodDetail.CodRecipient.Contact.TollFreePhoneNumber;
                                }
                                // Taxpayer identifications are rebuilt one to one. An empty Tins
                                // array gives an empty proxy array.
                                _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CodDetail.CodRecipient.Tins = new TaxpayerIdentification[udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CodDetail.CodRecipient.Tins.Length];
                                for (int tin = 0; tin < udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CodDetail.CodRecipient.Tins.Length; tin++)
                                {
                                    _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CodDetail.CodRecipient.Tins[tin] = new TaxpayerIdentification();
                                    // Each date is copied only when its flag is set and the flag
                                    // is copied after, so an unset effective date leaves the
                                    // proxy's default DateTime in place with its flag false.
                                    if (udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CodDetail.CodRecipient.Tins[tin].EffectiveDateSpecified)
                                    {
                                        _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CodDetail.CodRecipient.Tins[tin].EffectiveDate = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CodDetail.CodRecipient.Tins[tin].EffectiveDate;
                                    }
                                    _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CodDetail.CodRecipient.Tins[tin].EffectiveDateSpecified = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CodDetail.CodRecipient.Tins[tin].EffectiveDateSpecified;
                                    // Expiration date follows the same flag rule as the effective
                                    // date.
                                    if (udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CodDetail.CodRecipient.Tins[tin].ExpirationDateSpecified)
                                    {
                                        _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CodDetail.CodRecipient.Tins[tin].ExpirationDate = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CodDetail.CodRecipient.Tins[tin].ExpirationDate;
                                    }
                                    _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CodDetail.CodRecipient.Tins[tin].ExpirationDateSpecified = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CodDetail.CodRecipient.Tins[tin].ExpirationDateSpecified;
                                    // Number is copied unconditionally.
                                    _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CodDetail.CodRecipient.Tins[tin].Number = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CodDetail.CodRecipient.Tins[tin].Number;
                                    // TinType is parsed by name into the proxy TinType only when
                                    // flagged.
                                    if (udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CodDetail.CodRecipient.Tins[tin].TinTypeSpecified)
                                    {
                                        _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CodDetail.CodRecipient.Tins[tin].TinType = (TinType)
                                        (Enum.Parse(typeof(TinType), udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CodDetail.CodRecipient.Tins[tin].TinType.ToString()));
                                    }
                                    _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CodDetail.CodRecipient.Tins[tin].TinTypeSpecified = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CodDetail.CodRecipient.Tins[tin].TinTypeSpecified;
                                    // Usage is a plain copy.
                                    _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CodDetail.CodRecipient.Tins[tin].Usage = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CodDetail.CodRecipient.Tins[tin].Usage;
                                }
                            }
                            // CollectionType is parsed by name when flagged, then the flag is
                            // copied.
                            if (udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CodDetail.CollectionTypeSpecified)
                            {
                                _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CodDetail.CollectionType = (CodCollectionType)(Enum.Parse(typeof(CodCollectionType), udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CodDetail.CollectionType.ToString()));
                            }
                            _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CodDetail.CollectionTypeSpecified = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CodDetail.CollectionTypeSpecified;
                            // The financial institution block is created only if at least one of
                            // Contact or Address exists; with both null the proxy property stays
                            // unset. Each part is then filled independently, so a contact-only
                            // source yields a ContactAndAddress whose Address is null.
                            if (udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CodDetail.FinancialInstitutionContactAndAddress.Contact != null
                                || udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CodDetail.FinancialInstitutionContactAndAddress.Address != null)
                            {
                                _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CodDetail.FinancialInstitutionContactAndAddress = new ContactAndAddress();
                                // A present Address must carry StreetLines, which is read
                                // unguarded.
                                if (udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CodDetail.FinancialInstitutionContactAndAddress.Address != null)
                                {
                                    _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CodDetail.FinancialInstitutionContactAndAddress.Address = new Address();
                                    _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CodDetail.FinancialInstitutionContactAndAddress.Address.City = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CodDetail.FinancialInstitutionContactAndAddress.Address.City;
                                    _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CodDetail.FinancialInstitutionContactAndAddress.Address.CountryCode = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CodDetail.FinancialInstitutionContactAndAddress.Address.CountryCode;
                                    _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CodDetail.FinancialInstitutionContactAndAddress.Address.CountryName = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CodDetail.FinancialInstitutionContactAndAddress.Address.CountryName;
                                    _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CodDetail.FinancialInstitutionContactAndAddress.Address.PostalCode = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CodDetail.FinancialInstitutionContactAndAddress.Address.PostalCode;
                                    if (udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CodDetail.FinancialInstitutionContactAndAddress.Address.ResidentialSpecified)
                                    {
                                        _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CodDetail.FinancialInstitutionContactAndAddress.Address.Residential = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CodDetail.FinancialInstitutionContactAndAddress.Address.Residential;
                                    }
                                    _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CodDetail.FinancialInstitutionContactAndAddress.Address.ResidentialSpecified = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CodDetail.FinancialInstitutionContactAndAddress.Address.ResidentialSpecified;
                                    _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CodDetail.FinancialInstitutionContactAndAddress.Address.StateOrProvinceCode = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CodDetail.FinancialInstitutionContactAndAddress.Address.StateOrProvinceCode;
                                    _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CodDetail.FinancialInstitutionContactAndAddress.Address.StreetLines = new string[udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CodDetail.FinancialInstitutionContactAndAddress.Address.StreetLines.Length];
                                    for (int sl = 0; sl < udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CodDetail.FinancialInstitutionContactAndAddress.Address.StreetLines.Length; sl++)
                                    {
                                        _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CodDetail.FinancialInstitutionContactAndAddress.Address.StreetLines[sl] = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CodDetail.FinancialInstitutionContactAndAddress.Address.StreetLines[sl];
                                    }
                                    _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CodDetail.FinancialInstitutionContactAndAddress.Address.UrbanizationCode = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CodDetail.FinancialInstitutionContactAndAddress.Address.UrbanizationCode;
                                }
                                // The Contact part is copied field by field when present.
                                if (udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CodDetail.FinancialInstitutionContactAndAddress.Contact != null)
                                {
                                    _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CodDetail.FinancialInstitutionContactAndAddress.Contact = new Contact();
                                    _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CodDetail.FinancialInstitutionContactAndAddress.Contact.CompanyName = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CodDetail.FinancialInstitutionContactAndAddress.Contact.CompanyName;
                                    _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CodDetail.FinancialInstitutionContactAndAddress.Contact.ContactId = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CodDetail.FinancialInstitutionContactAndAddress.Contact.ContactId;
                                    _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CodDetail.FinancialInstitutionContactAndAddress.Contact.EMailAddress = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CodDetail.FinancialInstitutionContactAndAddress.Contact.EMailAddress;
                                    _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CodDetail.FinancialInstitutionContactAndAddress.Contact.FaxNumber = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CodDetail.FinancialInstitutionContactAndAddress.Contact.FaxNumber;
                                    _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CodDetail.FinancialInstitutionContactAndAddress.Contact.PagerNumber = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CodDetail.FinancialInstitutionContactAndAddress.Contact.PagerNumber;
                                    _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CodDetail.FinancialInstitutionContactAndAddress.Contact.PersonName = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CodDetail.FinancialInstitutionContactAndAddress.Contact.PersonName;
                                    _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CodDetail.FinancialInstitutionContactAndAddress.Contact.PhoneExtension = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CodDetail.FinancialInstitutionContactAndAddress.Contact.PhoneExtension;
                                    _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CodDetail.FinancialInstitutionContactAndAddress.Contact.PhoneNumber = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CodDetail.FinancialInstitutionContactAndAddress.Contact.PhoneNumber;
                                    _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CodDetail.FinancialInstitutionContactAndAddress.Contact.Title = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CodDetail.FinancialInstitutionContactAndAddress.Contact.Title;
                                    _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CodDetail.FinancialInstitutionContactAndAddress.Contact.TollFreePhoneNumber = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CodDetail.FinancialInstitutionContactAndAddress.Contact.TollFreePhoneNumber;
                                }
                            }
                            // ReferenceIndicator is parsed into CodReturnReferenceIndicatorType
                            // only when flagged.
                            if (udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CodDetail.ReferenceIndicatorSpecified)
                            {
                                _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CodDetail.ReferenceIndicator = (CodReturnReferenceIndicatorType)(Enum.Parse(typeof(CodReturnReferenceIndicatorType), udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CodDetail.ReferenceIndicator.ToString()));
                            }
                            _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CodDetail.ReferenceIndicatorSpecified = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CodDetail.ReferenceIndicatorSpecified;
                            // RemitToName is copied as is.
                            _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CodDetail.RemitToName = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CodDetail.RemitToName;
                            // Return tracking id is optional. FormId, TrackingNumber and
                            // UspsApplicationId are plain copies, while TrackingIdType is parsed
                            // by name only when flagged.
                            if (udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CodDetail.ReturnTrackingId != null)
                            {
                                _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CodDetail.ReturnTrackingId = new TrackingId();
                                _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CodDetail.ReturnTrackingId.FormId = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CodDetail.ReturnTrackingId.FormId;
                                if (udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CodDetail.ReturnTrackingId.TrackingIdTypeSpecified)
                                {
                                    _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CodDetail.ReturnTrackingId.TrackingIdType = (TrackingIdType)
                                        (Enum.Parse(typeof(TrackingIdType), udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CodDetail.ReturnTrackingId.TrackingIdType.ToString()));
                                }
                                _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CodDetail.ReturnTrackingId.TrackingIdTypeSpecified = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CodDetail.ReturnTrackingId.TrackingIdTypeSpecified;
                                _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CodDetail.ReturnTrackingId.TrackingNumber = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CodDetail.ReturnTrackingId.TrackingNumber;
                                _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CodDetail.ReturnTrackingId.UspsApplicationId = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CodDetail.ReturnTrackingId.UspsApplicationId;
                            }
                            // Custom delivery window: RequestDate is copied unconditionally,
                            // RequestRange is optional, and its Begins and Ends each follow the
                            // copy-when-flagged rule.
                            if (udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CustomDeliveryWindowDetail != null)
                            {
                                _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CustomDeliveryWindowDetail = new CustomDeliveryWindowDetail();
                                _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CustomDeliveryWindowDetail.RequestDate = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CustomDeliveryWindowDetail.RequestDate;
                                // The range object exists on the proxy side only when the source
                                // has one.
                                if (udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CustomDeliveryWindowDetail.RequestRange != null)
                                {
                                    _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CustomDeliveryWindowDetail.RequestRange = new DateRange();
                                    // Begins is copied only when flagged; Ends below uses its own
                                    // flag, so a range open at one end is expressed by leaving
                                    // that flag false.
                                    if (udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CustomDeliveryWindowDetail.RequestRange.BeginsSpecified)
                                    {
                                        _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CustomDeliveryWindowDetail.RequestRange.Begins = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CustomDeliveryWindowDetail.RequestRange.Begins;
                                    }
                                    _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CustomDeliveryWindowDetail.RequestRange.BeginsSpecified = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CustomDeliveryWindowDetail.RequestRange.BeginsSpecified;
                                    if (udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CustomDeliveryWindowDetail.RequestRange.EndsSpecified)
                                    {
                                        _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CustomDeliveryWindowDetail.RequestRange.Ends = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CustomDeliveryWindowDetail.RequestRange.Ends;
                                    }
                                    _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CustomDeliveryWindowDetail.RequestRange.EndsSpecified = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CustomDeliveryWindowDetail.RequestRange.EndsSpecified;
                                }
                                _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CustomDeliveryWindowDetail.RequestTime = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CustomDeliveryWindowDetail.RequestDate;
                                // Window Type is parsed into CustomDeliveryWindowType only when
                                // flagged.
                                if (udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CustomDeliveryWindowDetail.TypeSpecified)
                                {
                                    _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CustomDeliveryWindowDetail.Type = (CustomDeliveryWindowType)
                                        (Enum.Parse(typeof(CustomDeliveryWindowType), udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CustomDeliveryWindowDetail.Type.ToString()));
                                }
                                _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CustomDeliveryWindowDetail.TypeSpecified = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.CustomDeliveryWindowDetail.TypeSpecified;
                            }
                            // Delivery-on-invoice-acceptance detail mirrors the COD recipient
                            // handling: Recipient is optional, but a present Recipient must carry
                            // a non-null Tins array, and a present Address must have StreetLines.
                            if (udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.DeliveryOnInvoiceAcceptanceDetail != null)
                            {
                                _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.DeliveryOnInvoiceAcceptanceDetail = new DeliveryOnInvoiceAcceptanceDetail();
                                // The Recipient party is copied with the same field set as the COD
                                // recipient.
                                if (udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.DeliveryOnInvoiceAcceptanceDetail.Recipient != null)
                                {
                                    _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.DeliveryOnInvoiceAcceptanceDetail.Recipient = new Party();
                                    _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.DeliveryOnInvoiceAcceptanceDetail.Recipient.AccountNumber = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.DeliveryOnInvoiceAcceptanceDetail.Recipient.AccountNumber;
                                    if (udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.DeliveryOnInvoiceAcceptanceDetail.Recipient.Address != null)
                                    {
                                        _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.DeliveryOnInvoiceAcceptanceDetail.Recipient.Address = new Address();
                                        _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.DeliveryOnInvoiceAcceptanceDetail.Recipient.Address.City = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.DeliveryOnInvoiceAcceptanceDetail.Recipient.Address.City;
                                        _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.DeliveryOnInvoiceAcceptanceDetail.Recipient.Address.CountryCode = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.DeliveryOnInvoiceAcceptanceDetail.Recipient.Address.CountryCode;
                                        _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.DeliveryOnInvoiceAcceptanceDetail.Recipient.Address.CountryName = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.DeliveryOnInvoiceAcceptanceDetail.Recipient.Address.CountryName;
                                        _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.DeliveryOnInvoiceAcceptanceDetail.Recipient.Address.PostalCode = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.DeliveryOnInvoiceAcceptanceDetail.Recipient.Address.PostalCode;
                                        if (udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.DeliveryOnInvoiceAcceptanceDetail.Recipient.Address.ResidentialSpecified)
                                        {
                                            _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.DeliveryOnInvoiceAcceptanceDetail.Recipient.Address.Residential = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.DeliveryOnInvoiceAcceptanceDetail.Recipient.Address.Residential;
                                        }
                                        _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.DeliveryOnInvoiceAcceptanceDetail.Recipient.Address.ResidentialSpecified = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.DeliveryOnInvoiceAcceptanceDetail.Recipient.Address.ResidentialSpecified;
                                        _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.DeliveryOnInvoiceAcceptanceDetail.Recipient.Address.StateOrProvinceCode = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.DeliveryOnInvoiceAcceptanceDetail.Recipient.Address.StateOrProvinceCode;
                                        _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.DeliveryOnInvoiceAcceptanceDetail.Recipient.Address.StreetLines = new string[udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.DeliveryOnInvoiceAcceptanceDetail.Recipient.Address.StreetLines.Length];
                                        for (int sl = 0; sl < udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.DeliveryOnInvoiceAcceptanceDetail.Recipient.Address.StreetLines.Length; sl++)
                                        {
                                            _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.DeliveryOnInvoiceAcceptanceDetail.Recipient.Address.StreetLines[sl] = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.DeliveryOnInvoiceAcceptanceDetail.Recipient.Address.StreetLines[sl];
                                        }
                                        _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.DeliveryOnInvoiceAcceptanceDetail.Recipient.Address.UrbanizationCode = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.DeliveryOnInvoiceAcceptanceDetail.Recipient.Address.UrbanizationCode;
                                    }
                                    if (udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.DeliveryOnInvoiceAcceptanceDetail.Recipient.Contact != null)
                                    {
                                        _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.DeliveryOnInvoiceAcceptanceDetail.Recipient.Contact = new Contact();
                                        _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.DeliveryOnInvoiceAcceptanceDetail.Recipient.Contact.CompanyName = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.DeliveryOnInvoiceAcceptanceDetail.Recipient.Contact.CompanyName;
                                        _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.DeliveryOnInvoiceAcceptanceDetail.Recipient.Contact.ContactId = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.DeliveryOnInvoiceAcceptanceDetail.Recipient.Contact.ContactId;
                                        _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.DeliveryOnInvoiceAcceptanceDetail.Recipient.Contact.EMailAddress = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.DeliveryOnInvoiceAcceptanceDetail.Recipient.Contact.EMailAddress;
                                        _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.DeliveryOnInvoiceAcceptanceDetail.Recipient.Contact.FaxNumber = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.DeliveryOnInvoiceAcceptanceDetail.Recipient.Contact.FaxNumber;
                                        _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.DeliveryOnInvoiceAcceptanceDetail.Recipient.Contact.PagerNumber = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.DeliveryOnInvoiceAcceptanceDetail.Recipient.Contact.PagerNumber;
                                        _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.DeliveryOnInvoiceAcceptanceDetail.Recipient.Contact.PersonName = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.DeliveryOnInvoiceAcceptanceDetail.Recipient.Contact.PersonName;
                                        _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.DeliveryOnInvoiceAcceptanceDetail.Recipient.Contact.PhoneExtension = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.DeliveryOnInvoiceAcceptanceDetail.Recipient.Contact.PhoneExtension;
                                        _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.DeliveryOnInvoiceAcceptanceDetail.Recipient.Contact.PhoneNumber = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.DeliveryOnInvoiceAcceptanceDetail.Recipient.Contact.PhoneNumber;
                                        _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.DeliveryOnInvoiceAcceptanceDetail.Recipient.Contact.Title = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.DeliveryOnInvoiceAcceptanceDetail.Recipient.Contact.Title;
                                        _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.DeliveryOnInvoiceAcceptanceDetail.Recipient.Contact.TollFreePhoneNumber = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.DeliveryOnInvoiceAcceptanceDetail.Recipient.Contact.TollFreePhoneNumber;
                                    }
                                    // Tins are rebuilt one to one with the same per-field flag
                                    // handling as the COD recipient's.
                                    _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.DeliveryOnInvoiceAcceptanceDetail.Recipient.Tins = new TaxpayerIdentification[udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.DeliveryOnInvoiceAcceptanceDetail.Recipient.Tins.Length];
                                    for (int tin = 0; tin < udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.DeliveryOnInvoiceAcceptanceDetail.Recipient.Tins.Length; tin++)
                                    {
                                        _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.DeliveryOnInvoiceAcceptanceDetail.Recipient.Tins[tin] = new TaxpayerIdentification();
                                        if (udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.DeliveryOnInvoiceAcceptanceDetail.Recipient.Tins[tin].EffectiveDateSpecified)
                                        {
                                            _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.DeliveryOnInvoiceAcceptanceDetail.Recipient.Tins[tin].EffectiveDate = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.DeliveryOnInvoiceAcceptanceDetail.Recipient.Tins[tin].EffectiveDate;
                                        }
                                        _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.DeliveryOnInvoiceAcceptanceDetail.Recipient.Tins[tin].EffectiveDateSpecified = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.DeliveryOnInvoiceAcceptanceDetail.Recipient.Tins[tin].EffectiveDateSpecified;
                                        if (udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.DeliveryOnInvoiceAcceptanceDetail.Recipient.Tins[tin].ExpirationDateSpecified)
                                        {
                                            _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.DeliveryOnInvoiceAcceptanceDetail.Recipient.Tins[tin].ExpirationDate = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.DeliveryOnInvoiceAcceptanceDetail.Recipient.Tins[tin].ExpirationDate;
                                        }
                                        _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.DeliveryOnInvoiceAcceptanceDetail.Recipient.Tins[tin].ExpirationDateSpecified = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.DeliveryOnInvoiceAcceptanceDetail.Recipient.Tins[tin].ExpirationDateSpecified;
                                        _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.DeliveryOnInvoiceAcceptanceDetail.Recipient.Tins[tin].Number = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.DeliveryOnInvoiceAcceptanceDetail.Recipient.Tins[tin].Number;
                                        if (udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.DeliveryOnInvoiceAcceptanceDetail.Recipient.Tins[tin].TinTypeSpecified)
                                        {
                                            _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.DeliveryOnInvoiceAcceptanceDetail.Recipient.Tins[tin].TinType = (TinType)
                                                (Enum.Parse(typeof(TinType), udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.DeliveryOnInvoiceAcceptanceDetail.Recipient.Tins[tin].TinType.ToString()));
                                        }
                                        _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.DeliveryOnInvoiceAcceptanceDetail.Recipient.Tins[tin].TinTypeSpecified = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.DeliveryOnInvoiceAcceptanceDetail.Recipient.Tins[tin].TinTypeSpecified;
                                        _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.DeliveryOnInvoiceAcceptanceDetail.Recipient.Tins[tin].Usage = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.DeliveryOnInvoiceAcceptanceDetail.Recipient.Tins[tin].Usage;
                                    }
                                }
                                // The tracking id is handled the same way as the COD return
                                // tracking id.
                                if (udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.DeliveryOnInvoiceAcceptanceDetail.TrackingId != null)
                                {
                                    _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.DeliveryOnInvoiceAcceptanceDetail.TrackingId = new TrackingId();
                                    _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.DeliveryOnInvoiceAcceptanceDetail.TrackingId.FormId = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.DeliveryOnInvoiceAcceptanceDetail.TrackingId.FormId;
                                    if (udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.DeliveryOnInvoiceAcceptanceDetail.TrackingId.TrackingIdTypeSpecified)
                                    {
                                        _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.DeliveryOnInvoiceAcceptanceDetail.TrackingId.TrackingIdType = (TrackingIdType)
                                            (Enum.Parse(typeof(TrackingIdType), udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.DeliveryOnInvoiceAcceptanceDetail.TrackingId.TrackingIdType.ToString()));
                                    }
                                    _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.DeliveryOnInvoiceAcceptanceDetail.TrackingId.TrackingIdTypeSpecified = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.DeliveryOnInvoiceAcceptanceDetail.TrackingId.TrackingIdTypeSpecified;
                                    _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.DeliveryOnInvoiceAcceptanceDetail.TrackingId.TrackingNumber = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.DeliveryOnInvoiceAcceptanceDetail.TrackingId.TrackingNumber;
                                    _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.DeliveryOnInvoiceAcceptanceDetail.TrackingId.UspsApplicationId = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.DeliveryOnInvoiceAcceptanceDetail.TrackingId.UspsApplicationId;
                                }
                            }
                            // Detention carries a single Duration, copied as is when the detail
                            // object exists.
                            if (udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.DetentionDetail != null)
                            {
                                _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.DetentionDetail = new DetentionDetail();
                                _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.DetentionDetail.Duration = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.DetentionDetail.Duration;
                            }
                            // Electronic trade documents detail: DocumentReferences, Documents and
                            // RequestedDocumentCopies are all read without guards, so each must be
                            // non-null when EtdDetail is present; Confirmation follows the flag
                            // pattern.
                            if (udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.EtdDetail != null)
                            {
                                _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.EtdDetail = new EtdDetail();
                                if (udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.EtdDetail.ConfirmationSpecified)
                                {
                                    _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.EtdDetail.Confirmation = (EtdConfirmationType)
                                        (Enum.Parse(typeof(EtdConfirmationType), udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.EtdDetail.Confirmation.ToString()));
                                }
                                _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.EtdDetail.ConfirmationSpecified = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.EtdDetail.ConfirmationSpecified;
                                // Document references are rebuilt one to one; the three enum
                                // fields each go through parse-when-flagged, while ids,
                                // descriptions, customer reference and LineNumber are copied
                                // directly.
                                _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.EtdDetail.DocumentReferences = new PriraVik.Transaction.WebServices.Pickups.WebServicePickups.UploadDocumentReferenceDetail[udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.EtdDetail.DocumentReferences.Length];
                                for (int k = 0; k < udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.EtdDetail.DocumentReferences.Length; k++)
                                {
                                    _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.EtdDetail.DocumentReferences[k] = new PriraVik.Transaction.WebServices.Pickups.WebServicePickups.UploadDocumentReferenceDetail();
                                    _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.EtdDetail.DocumentReferences[k].CustomerReference = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.EtdDetail.DocumentReferences[k].CustomerReference;
                                    _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.EtdDetail.DocumentReferences[k].Description = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.EtdDetail.DocumentReferences[k].Description;
                                    _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.EtdDetail.DocumentReferences[k].DocumentId = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.EtdDetail.DocumentReferences[k].DocumentId;
                                    if (udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.EtdDetail.DocumentReferences[k].DocumentIdProducerSpecified)
                                    {
                                        _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.EtdDetail.DocumentReferences[k].DocumentIdProducer = (UploadDocumentIdProducer)
                                            (Enum.Parse(typeof(UploadDocumentIdProducer), udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.EtdDetail.DocumentReferences[k].DocumentIdProducer.ToString()));
                                    }
                                    _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.EtdDetail.DocumentReferences[k].DocumentIdProducerSpecified = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.EtdDetail.DocumentReferences[k].DocumentIdProducerSpecified;
                                    if (udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.EtdDetail.DocumentReferences[k].DocumentProducerSpecified)
                                    {
                                        _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.EtdDetail.DocumentReferences[k].DocumentProducer = (UploadDocumentProducerType)
                                            (Enum.Parse(typeof(UploadDocumentProducerType), udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.EtdDetail.DocumentReferences[k].DocumentProducer.ToString()));
                                    }
                                    _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.EtdDetail.DocumentReferences[k].DocumentProducerSpecified = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.EtdDetail.DocumentReferences[k].DocumentProducerSpecified;
                                    if (udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.EtdDetail.DocumentReferences[k].DocumentTypeSpecified)
                                    {
                                        _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.EtdDetail.DocumentReferences[k].DocumentType = (UploadDocumentType)
                                            (Enum.Parse(typeof(UploadDocumentType), udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.EtdDetail.DocumentReferences[k].DocumentType.ToString()));
                                    }
                                    _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.EtdDetail.DocumentReferences[k].DocumentTypeSpecified = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.EtdDetail.DocumentReferences[k].DocumentTypeSpecified;
                                    _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.EtdDetail.DocumentReferences[k].LineNumber = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.EtdDetail.DocumentReferences[k].LineNumber;
                                }
                                // Uploaded documents are rebuilt one to one in the same way.
                                _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.EtdDetail.Documents = new PriraVik.Transaction.WebServices.Pickups.WebServicePickups.UploadDocumentDetail[udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.EtdDetail.Documents.Length];
                                for (int k = 0; k < udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.EtdDetail.Documents.Length; k++)
                                {
                                    _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.EtdDetail.Documents[k] = new PriraVik.Transaction.WebServices.Pickups.WebServicePickups.UploadDocumentDetail();
                                    _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.EtdDetail.Documents[k].CustomerReference = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.EtdDetail.Documents[k].CustomerReference;
                                    // DocumentContent is assigned directly, so the proxy document
                                    // holds the same reference as the business document rather
                                    // than a copy.
                                    _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.EtdDetail.Documents[k].DocumentContent = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.EtdDetail.Documents[k].DocumentContent;
                                    if (udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.EtdDetail.Documents[k].DocumentProducerSpecified)
                                    {
                                        _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.EtdDetail.Documents[k].DocumentProducer = (UploadDocumentProducerType)
                                            (Enum.Parse(typeof(UploadDocumentProducerType), udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.EtdDetail.Documents[k].DocumentProducer.ToString()));
                                    }
                                    _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.EtdDetail.Documents[k].DocumentProducerSpecified = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.EtdDetail.Documents[k].DocumentProducerSpecified;
                                    if (udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.EtdDetail.Documents[k].DocumentTypeSpecified)
                                    {
                                        _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.EtdDetail.Documents[k].DocumentType = (UploadDocumentType)
                                            (Enum.Parse(typeof(UploadDocumentType), udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.EtdDetail.Documents[k].DocumentType.ToString()));
                                    }
                                    _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.EtdDetail.Documents[k].DocumentTypeSpecified = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.EtdDetail.Documents[k].DocumentTypeSpecified;
                                }
                                // Requested document copies are converted member by member by
                                // name, preserving order.
                                _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.EtdDetail.RequestedDocumentCopies = new PriraVik.Transaction.WebServices.Pickups.WebServicePickups.RequestedShippingDocumentType[udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.EtdDetail.RequestedDocumentCopies.Length];
                                for (int k = 0; k < udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.EtdDetail.RequestedDocumentCopies.Length; k++)
                                {
                                    _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.EtdDetail.RequestedDocumentCopies[k] = (RequestedShippingDocumentType)
                                        (Enum.Parse(typeof(RequestedShippingDocumentType), udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.EtdDetail.RequestedDocumentCopies[k].ToString()));
                                }
                            }
                            // Event notifications: EventNotifications must be non-null, and so
                            // must each entry's Events array; NotificationDetail within each entry
                            // is optional, as are its email, fax, localization and SMS parts.
                            if (udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.EventNotificationDetail != null)
                            {
                                _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.EventNotificationDetail = new ShipmentEventNotificationDetail();
                                // AggregationType is parsed when flagged, then the flag is copied.
                                if (udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.EventNotificationDetail.AggregationTypeSpecified)
                                {
                                    _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.EventNotificationDetail.AggregationType = (ShipmentNotificationAggregationType)
                                        (Enum.Parse(typeof(ShipmentNotificationAggregationType), udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.EventNotificationDetail.AggregationType.ToString()));
                                }
                                _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.EventNotificationDetail.AggregationTypeSpecified = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.EventNotificationDetail.AggregationTypeSpecified;
                                _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.EventNotificationDetail.EventNotifications = new ShipmentEventNotificationSpecification[udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.EventNotificationDetail.EventNotifications.Length];
                                // One proxy specification per source specification, at the same
                                // index.
                                for (int evtNotifications = 0; evtNotifications < udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.EventNotificationDetail.EventNotifications.Length; evtNotifications++)
                                {
                                    _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.EventNotificationDetail.EventNotifications[evtNotifications] = new ShipmentEventNotificationSpecification();
                                    // Events of one notification are converted by name in order;
                                    // two events in the source give a two-element proxy array.
                                    _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.EventNotificationDetail.EventNotifications[evtNotifications].Events = new NotificationEventType[udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.EventNotificationDetail.EventNotifications[evtNotifications].Events.Length];
                                    for (int evt = 0; evt < udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.EventNotificationDetail.EventNotifications[evtNotifications].Events.Length; evt++)
                                    {
                                        _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.EventNotificationDetail.EventNotifications[evtNotifications].Events[evt] = (NotificationEventType)
                                            (Enum.Parse(typeof(NotificationEventType), udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.EventNotificationDetail.EventNotifications[evtNotifications].Events[evt].ToString()));
                                    }
                                    _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.EventNotificationDetail.EventNotifications[evtNotifications].FormatSpecification = (ShipmentNotificationFormatSpecification)(Enum.Parse(typeof(ShipmentNotificationFormatSpecification), _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.EventNotificationDetail.EventNotifications[evtNotifications].FormatSpecification.ToString()));
                                    // NotificationDetail is optional; each of its parts is created
                                    // only when the matching source part exists.
                                    if (udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.EventNotificationDetail.EventNotifications[evtNotifications].NotificationDetail != null)
                                    {
                                        _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.EventNotificationDetail.EventNotifications[evtNotifications].NotificationDetail = new NotificationDetail();
                                        // Email detail carries an address and a name, both copied
                                        // as is.
                                        if (udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.EventNotificationDetail.EventNotifications[evtNotifications].NotificationDetail.EmailDetail != null)
                                        {
                                            _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.EventNotificationDetail.EventNotifications[evtNotifications].NotificationDetail.EmailDetail = new EMailDetail();
                                            _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.EventNotificationDetail.EventNotifications[evtNotifications].NotificationDetail.EmailDetail.EmailAddress = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.EventNotificationDetail.EventNotifications[evtNotifications].NotificationDetail.EmailDetail.EmailAddress;
                                            _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.EventNotificationDetail.EventNotifications[evtNotifications].NotificationDetail.EmailDetail.Name = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.EventNotificationDetail.EventNotifications[evtNotifications].NotificationDetail.EmailDetail.Name;
                                        }
                                        // Fax detail carries only a phone number.
                                        if (udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.EventNotificationDetail.EventNotifications[evtNotifications].NotificationDetail.FaxDetail != null)
                                        {
                                            _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.EventNotificationDetail.EventNotifications[evtNotifications].NotificationDetail.FaxDetail = new FaxDetail();
                                            _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.EventNotificationDetail.EventNotifications[evtNotifications].NotificationDetail.FaxDetail.PhoneNumber = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.EventNotificationDetail.EventNotifications[evtNotifications].NotificationDetail.FaxDetail.PhoneNumber;
                                        }
                                        // Localization copies language and locale codes as text.
                                        if (udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.EventNotificationDetail.EventNotifications[evtNotifications].NotificationDetail.Localization != null)
                                        {
                                            _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.EventNotificationDetail.EventNotifications[evtNotifications].NotificationDetail.Localization = new Localization();
                                            _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.EventNotificationDetail.EventNotifications[evtNotifications].NotificationDetail.Localization.LanguageCode = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.EventNotificationDetail.EventNotifications[evtNotifications].NotificationDetail.Localization.LanguageCode;
                                            _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.EventNotificationDetail.EventNotifications[evtNotifications].NotificationDetail.Localization.LocaleCode = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.EventNotificationDetail.EventNotifications[evtNotifications].NotificationDetail.Localization.LocaleCode;
                                        }
                                        // NotificationType is parsed when flagged, then the flag
                                        // is copied.
                                        if (udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.EventNotificationDetail.EventNotifications[evtNotifications].NotificationDetail.NotificationTypeSpecified)
                                        {
                                            _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.EventNotificationDetail.EventNotifications[evtNotifications].NotificationDetail.NotificationType = (NotificationType)
                                                (Enum.Parse(typeof(NotificationType), udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.EventNotificationDetail.EventNotifications[evtNotifications].NotificationDetail.NotificationType.ToString()));
                                        }
                                        _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.EventNotificationDetail.EventNotifications[evtNotifications].NotificationDetail.NotificationTypeSpecified = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.EventNotificationDetail.EventNotifications[evtNotifications].NotificationDetail.NotificationTypeSpecified;
                                        // SMS detail copies the number and its country code.
                                        if (udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.EventNotificationDetail.EventNotifications[evtNotifications].NotificationDetail.SmsDetail != null)
                                        {
                                            _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.EventNotificationDetail.EventNotifications[evtNotifications].NotificationDetail.SmsDetail = new SmsDetail();
                                            _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.EventNotificationDetail.EventNotifications[evtNotifications].NotificationDetail.SmsDetail.PhoneNumber = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.EventNotificationDetail.EventNotifications[evtNotifications].NotificationDetail.SmsDetail.PhoneNumber;
                                            _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.EventNotificationDetail.EventNotifications[evtNotifications].NotificationDetail.SmsDetail.PhoneNumberCountryCode = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.EventNotificationDetail.EventNotifications[evtNotifications].NotificationDetail.SmsDetail.PhoneNumberCountryCode;
                                        }
                                    }
                                }
                                // PersonalMessage is copied once for the whole event notification
                                // detail, after the per-notification loop.
                                _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.EventNotificationDetail.PersonalMessage = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.EventNotificationDetail.PersonalMessage;
                            }
                            // Extra labor carries a single Duration, copied when the detail
                            // exists.
                            if (udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.ExtraLaborDetail != null)
                            {
                                _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.ExtraLaborDetail = new ExtraLaborDetail();
                                _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.ExtraLaborDetail.Duration = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.ExtraLaborDetail.Duration;
                            }
                            // Flatbed trailer options are converted by name; the array has no
                            // presence flag, so an empty source array yields an empty proxy array
                            // rather than an absent one.
                            _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.FlatbedTrailerDetail = new FlatbedTrailerOption[udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.FlatbedTrailerDetail.Length];
                            for (int ftd = 0; ftd < udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.FlatbedTrailerDetail.Length; ftd++)
                            {
                                _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.FlatbedTrailerDetail[ftd] = (FlatbedTrailerOption)(Enum.Parse(typeof(FlatbedTrailerOption), udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.FlatbedTrailerDetail[ftd].ToString()));
                            }
                            // Freight guarantee: Date, Time and Type each follow
                            // copy-or-parse-when-flagged, then copy flag.
                            if (udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.FreightGuaranteeDetail != null)
                            {
                                _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.FreightGuaranteeDetail = new FreightGuaranteeDetail();
                                if (udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.FreightGuaranteeDetail.DateSpecified)
                                {
                                    _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.FreightGuaranteeDetail.Date = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.FreightGuaranteeDetail.Date;
                                }
                                _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.FreightGuaranteeDetail.DateSpecified = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.FreightGuaranteeDetail.DateSpecified;
                                if (udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.FreightGuaranteeDetail.TimeSpecified)
                                {
                                    _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.FreightGuaranteeDetail.Time = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.FreightGuaranteeDetail.Time;
                                }
                                _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.FreightGuaranteeDetail.TimeSpecified = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.FreightGuaranteeDetail.TimeSpecified;
                                if (udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.FreightGuaranteeDetail.TypeSpecified)
                                {
                                    _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.FreightGuaranteeDetail.Type = (FreightGuaranteeType)
                                        (Enum.Parse(typeof(FreightGuaranteeType), udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.FreightGuaranteeDetail.Type.ToString()));
                                }
                                _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.FreightGuaranteeDetail.TypeSpecified = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.FreightGuaranteeDetail.TypeSpecified;
                            }
                            // Hold at location: LocationContactAndAddress is optional, and within
                            // it Address and Contact are optional; a present Address must have
                            // StreetLines.
                            if (udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.HoldAtLocationDetail != null)
                            {
                                _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.HoldAtLocationDetail = new HoldAtLocationDetail();
                                if (udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.HoldAtLocationDetail.LocationContactAndAddress != null)
                                {
                                    _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.HoldAtLocationDetail.LocationContactAndAddress = new ContactAndAddress();
                                    if (udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.HoldAtLocationDetail.LocationContactAndAddress.Address != null)
                                    {
                                        _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.HoldAtLocationDetail.LocationContactAndAddress.Address = new Address();
                                        _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.HoldAtLocationDetail.LocationContactAndAddress.Address.City = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.HoldAtLocationDetail.LocationContactAndAddress.Address.City;
                                        _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.HoldAtLocationDetail.LocationContactAndAddress.Address.City = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.HoldAtLocationDetail.LocationContactAndAddress.Address.City;
                                        _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.HoldAtLocationDetail.LocationContactAndAddress.Address.CountryCode = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.HoldAtLocationDetail.LocationContactAndAddress.Address.CountryCode;
                                        _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.HoldAtLocationDetail.LocationContactAndAddress.Address.CountryName = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.HoldAtLocationDetail.LocationContactAndAddress.Address.CountryName;
                                        _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.HoldAtLocationDetail.LocationContactAndAddress.Address.PostalCode = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.HoldAtLocationDetail.LocationContactAndAddress.Address.PostalCode;
                                        if (udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.HoldAtLocationDetail.LocationContactAndAddress.Address.ResidentialSpecified)
                                        {
                                            _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.HoldAtLocationDetail.LocationContactAndAddress.Address.Residential = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.HoldAtLocationDetail.LocationContactAndAddress.Address.Residential;
                                        }
                                        _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.HoldAtLocationDetail.LocationContactAndAddress.Address.ResidentialSpecified = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.HoldAtLocationDetail.LocationContactAndAddress.Address.ResidentialSpecified;
                                        _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.HoldAtLocationDetail.LocationContactAndAddress.Address.StateOrProvinceCode = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.HoldAtLocationDetail.LocationContactAndAddress.Address.StateOrProvinceCode;
                                        _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.HoldAtLocationDetail.LocationContactAndAddress.Address.UrbanizationCode = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.HoldAtLocationDetail.LocationContactAndAddress.Address.UrbanizationCode;
                                        // Street lines are copied one to one after the other
                                        // address fields.
                                        _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.HoldAtLocationDetail.LocationContactAndAddress.Address.StreetLines = new string[udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.HoldAtLocationDetail.LocationContactAndAddress.Address.StreetLines.Length];
                                        for (int sl = 0; sl < udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.HoldAtLocationDetail.LocationContactAndAddress.Address.StreetLines.Length; sl++)
                                        {
                                            _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.HoldAtLocationDetail.LocationContactAndAddress.Address.StreetLines[sl] = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.HoldAtLocationDetail.LocationContactAndAddress.Address.StreetLines[sl];
                                        }
                                    }
                                    // Contact part is copied field by field when present.
                                    if (udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.HoldAtLocationDetail.LocationContactAndAddress.Contact != null)
                                    {
                                        _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.HoldAtLocationDetail.LocationContactAndAddress.Contact = new Contact();
                                        _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.HoldAtLocationDetail.LocationContactAndAddress.Contact.CompanyName = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.HoldAtLocationDetail.LocationContactAndAddress.Contact.CompanyName;
                                        _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.HoldAtLocationDetail.LocationContactAndAddress.Contact.ContactId = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.HoldAtLocationDetail.LocationContactAndAddress.Contact.ContactId;
                                        _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.HoldAtLocationDetail.LocationContactAndAddress.Contact.EMailAddress = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.HoldAtLocationDetail.LocationContactAndAddress.Contact.EMailAddress;
                                        _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.HoldAtLocationDetail.LocationContactAndAddress.Contact.FaxNumber = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.HoldAtLocationDetail.LocationContactAndAddress.Contact.FaxNumber;
                                        _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.HoldAtLocationDetail.LocationContactAndAddress.Contact.PagerNumber = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.HoldAtLocationDetail.LocationContactAndAddress.Contact.PagerNumber;
                                        _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.HoldAtLocationDetail.LocationContactAndAddress.Contact.PersonName = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.HoldAtLocationDetail.LocationContactAndAddress.Contact.PersonName;
                                        _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.HoldAtLocationDetail.LocationContactAndAddress.Contact.PhoneExtension = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.HoldAtLocationDetail.LocationContactAndAddress.Contact.PhoneExtension;
                                        _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.HoldAtLocationDetail.LocationContactAndAddress.Contact.PhoneNumber = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.HoldAtLocationDetail.LocationContactAndAddress.Contact.PhoneNumber;
                                        _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.HoldAtLocationDetail.LocationContactAndAddress.Contact.Title = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.HoldAtLocationDetail.LocationContactAndAddress.Contact.Title;
                                        _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.HoldAtLocationDetail.LocationContactAndAddress.Contact.TollFreePhoneNumber = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.HoldAtLocationDetail.LocationContactAndAddress.Contact.TollFreePhoneNumber;
                                    }
                                }
                                // LocationId and PhoneNumber are copied directly; LocationNumber
                                // and LocationType only when flagged.
                                _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.HoldAtLocationDetail.LocationId = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.HoldAtLocationDetail.LocationId;
                                if (udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.HoldAtLocationDetail.LocationNumberSpecified)
                                {
                                    _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.HoldAtLocationDetail.LocationNumber = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.HoldAtLocationDetail.LocationNumber;
                                }
                                _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.HoldAtLocationDetail.LocationNumberSpecified = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.HoldAtLocationDetail.LocationNumberSpecified;
                                // LocationType is parsed by name into PriraVikLocationType.
                                if (udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.HoldAtLocationDetail.LocationTypeSpecified)
                                {
                                    _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.HoldAtLocationDetail.LocationType = (PriraVikLocationType)(Enum.Parse(typeof(PriraVikLocationType), udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.HoldAtLocationDetail.LocationType.ToString()));
                                }
                                _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.HoldAtLocationDetail.LocationTypeSpecified = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.HoldAtLocationDetail.LocationTypeSpecified;
                                _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.HoldAtLocationDetail.PhoneNumber = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.HoldAtLocationDetail.PhoneNumber;
                            }
                            // Home delivery premium: Date and premium type each follow the flag
                            // rule; PhoneNumber is copied as is.
                            if (udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.HomeDeliveryPremiumDetail != null)
                            {
                                _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.HomeDeliveryPremiumDetail = new HomeDeliveryPremiumDetail();
                                if (udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.HomeDeliveryPremiumDetail.DateSpecified)
                                {
                                    _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.HomeDeliveryPremiumDetail.Date = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.HomeDeliveryPremiumDetail.Date;
                                }
                                _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.HomeDeliveryPremiumDetail.DateSpecified = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.HomeDeliveryPremiumDetail.DateSpecified;
                                if (udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.HomeDeliveryPremiumDetail.HomeDeliveryPremiumTypeSpecified)
                                {
                                    _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.HomeDeliveryPremiumDetail.HomeDeliveryPremiumType = (HomeDeliveryPremiumType)
                                        (Enum.Parse(typeof(HomeDeliveryPremiumType), udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.HomeDeliveryPremiumDetail.HomeDeliveryPremiumType.ToString()));
                                }
                                _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.HomeDeliveryPremiumDetail.HomeDeliveryPremiumTypeSpecified = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.HomeDeliveryPremiumDetail.HomeDeliveryPremiumTypeSpecified;
                                _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.HomeDeliveryPremiumDetail.PhoneNumber = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.HomeDeliveryPremiumDetail.PhoneNumber;
                            }
                            // Controlled export: entry number, foreign trade zone code and licence
                            // number are copied directly, while the licence expiry date and the
                            // export type are taken only when flagged.
                            if (udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.InternationalControlledExportDetail != null)
                            {
                                _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.InternationalControlledExportDetail = new InternationalControlledExportDetail();
                                _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.InternationalControlledExportDetail.EntryNumber = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.InternationalControlledExportDetail.EntryNumber;
                                _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.InternationalControlledExportDetail.ForeignTradeZoneCode = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.InternationalControlledExportDetail.ForeignTradeZoneCode;
                                if (udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.InternationalControlledExportDetail.LicenseOrPermitExpirationDateSpecified)
                                {
                                    _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.InternationalControlledExportDetail.LicenseOrPermitExpirationDate = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.InternationalControlledExportDetail.LicenseOrPermitExpirationDate;
                                }
                                _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.InternationalControlledExportDetail.LicenseOrPermitExpirationDateSpecified = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.InternationalControlledExportDetail.LicenseOrPermitExpirationDateSpecified;
                                _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.InternationalControlledExportDetail.LicenseOrPermitNumber = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.InternationalControlledExportDetail.LicenseOrPermitNumber;
                                // Type is parsed into InternationalControlledExportType only when
                                // flagged.
                                if (udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.InternationalControlledExportDetail.TypeSpecified)
                                {
                                    _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.InternationalControlledExportDetail.Type = (InternationalControlledExportType)(Enum.Parse(typeof(InternationalControlledExportType), udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.InternationalControlledExportDetail.Type.ToString()));
                                }
                                _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.InternationalControlledExportDetail.TypeSpecified = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.InternationalControlledExportDetail.TypeSpecified;
                            }
                            // This detail carries only the licence or exemption number.
                            if (udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.InternationalTrafficInArmsRegulationsDetail != null)
                            {
                                _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.InternationalTrafficInArmsRegulationsDetail = new InternationalTrafficInArmsRegulationsDetail();
                                _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.InternationalTrafficInArmsRegulationsDetail.LicenseOrExemptionNumber = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.InternationalTrafficInArmsRegulationsDetail.LicenseOrExemptionNumber;
                            }
                            // MarkingOrTagging carries a Count, copied directly.
                            if (udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.MarkingOrTaggingDetail != null)
                            {
                                _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.MarkingOrTaggingDetail = new MarkingOrTaggingDetail();
                                _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.MarkingOrTaggingDetail.Count = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.MarkingOrTaggingDetail.Count;
                            }
                            // NonBusinessTime copies PersonDays and PersonHours directly.
                            if (udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.NonBusinessTimeDetail != null)
                            {
                                _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.NonBusinessTimeDetail = new NonBusinessTimeDetail();
                                _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.NonBusinessTimeDetail.PersonDays = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.NonBusinessTimeDetail.PersonDays;
                                _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.NonBusinessTimeDetail.PersonHours = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.NonBusinessTimeDetail.PersonHours;
                            }
                            // Pallet shrinkwrap carries a pallet count.
                            if (udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.PalletShrinkwrapDetail != null)
                            {
                                _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.PalletShrinkwrapDetail = new PalletShrinkwrapDetail();
                                _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.PalletShrinkwrapDetail.PalletCount = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.PalletShrinkwrapDetail.PalletCount;
                            }
                            // Pallets provided also carries just a pallet count.
                            if (udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.PalletsProvidedDetail != null)
                            {
                                _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.PalletsProvidedDetail = new PalletsProvidedDetail();
                                _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.PalletsProvidedDetail.PalletCount = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.PalletsProvidedDetail.PalletCount;
                            }
                            // Pending shipment: DocumentReferences, ProcessingOptions and
                            // RecommendedDocumentSpecification are arrays read without guards and
                            // must be non-null when this detail is present; the email label is
                            // optional.
                            if (udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.PendingShipmentDetail != null)
                            {
                                _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.PendingShipmentDetail = new PendingShipmentDetail();
                                // Document references are rebuilt exactly as in the trade
                                // documents detail.
                                _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.PendingShipmentDetail.DocumentReferences = new PriraVik.Transaction.WebServices.Pickups.WebServicePickups.UploadDocumentReferenceDetail[udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.PendingShipmentDetail.DocumentReferences.Length];
                                for (int k = 0; k < udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.PendingShipmentDetail.DocumentReferences.Length; k++)
                                {
                                    _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.PendingShipmentDetail.DocumentReferences[k] = new PriraVik.Transaction.WebServices.Pickups.WebServicePickups.UploadDocumentReferenceDetail();
                                    _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.PendingShipmentDetail.DocumentReferences[k].CustomerReference = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.PendingShipmentDetail.DocumentReferences[k].CustomerReference;
                                    _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.PendingShipmentDetail.DocumentReferences[k].Description = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.PendingShipmentDetail.DocumentReferences[k].Description;
                                    _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.PendingShipmentDetail.DocumentReferences[k].DocumentId = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.PendingShipmentDetail.DocumentReferences[k].DocumentId;
                                    if (udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.PendingShipmentDetail.DocumentReferences[k].DocumentIdProducerSpecified)
                                    {
                                        _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.PendingShipmentDetail.DocumentReferences[k].DocumentIdProducer = (UploadDocumentIdProducer)
                                            (Enum.Parse(typeof(UploadDocumentIdProducer), udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.PendingShipmentDetail.DocumentReferences[k].DocumentIdProducer.ToString()));
                                    }
                                    _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.PendingShipmentDetail.DocumentReferences[k].DocumentIdProducerSpecified = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.PendingShipmentDetail.DocumentReferences[k].DocumentIdProducerSpecified;
                                    if (udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.PendingShipmentDetail.DocumentReferences[k].DocumentProducerSpecified)
                                    {
                                        _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.PendingShipmentDetail.DocumentReferences[k].DocumentProducer = (UploadDocumentProducerType)
                                            (Enum.Parse(typeof(UploadDocumentProducerType), udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.PendingShipmentDetail.DocumentReferences[k].DocumentProducer.ToString()));
                                    }
                                    _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.PendingShipmentDetail.DocumentReferences[k].DocumentProducerSpecified = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.PendingShipmentDetail.DocumentReferences[k].DocumentProducerSpecified;
                                    if (udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.PendingShipmentDetail.DocumentReferences[k].DocumentTypeSpecified)
                                    {
                                        _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.PendingShipmentDetail.DocumentReferences[k].DocumentType = (UploadDocumentType)
                                            (Enum.Parse(typeof(UploadDocumentType), udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.PendingShipmentDetail.DocumentReferences[k].DocumentType.ToString()));
                                    }
                                    _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.PendingShipmentDetail.DocumentReferences[k].DocumentTypeSpecified = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.PendingShipmentDetail.DocumentReferences[k].DocumentTypeSpecified;
                                    _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.PendingShipmentDetail.DocumentReferences[k].LineNumber = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.PendingShipmentDetail.DocumentReferences[k].LineNumber;
                                }
                                // Email label detail: the message is copied and the recipients are
                                // rebuilt one to one; Recipients must be non-null.
                                if (udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.PendingShipmentDetail.EmailLabelDetail != null)
                                {
                                    _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.PendingShipmentDetail.EmailLabelDetail = new EMailLabelDetail();
                                    _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.PendingShipmentDetail.EmailLabelDetail.Message = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.PendingShipmentDetail.EmailLabelDetail.Message;
                                    _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.PendingShipmentDetail.EmailLabelDetail.Recipients = new EMailRecipient[udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.PendingShipmentDetail.EmailLabelDetail.Recipients.Length];
                                    for (int recipCtr = 0; recipCtr < udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.PendingShipmentDetail.EmailLabelDetail.Recipients.Length; recipCtr++)
                                    {
                                        _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.PendingShipmentDetail.EmailLabelDetail.Recipients[recipCtr] = new EMailRecipient();
                                        _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.PendingShipmentDetail.EmailLabelDetail.Recipients[recipCtr].EmailAddress = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.PendingShipmentDetail.EmailLabelDetail.Recipients[recipCtr].EmailAddress;
                                        // Localization is created for every recipient and filled
                                        // from the source recipient's Localization without a null
                                        // check, so each source recipient must carry one.
                                        _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.PendingShipmentDetail.EmailLabelDetail.Recipients[recipCtr].Localization = new Localization();
                                        _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.PendingShipmentDetail.EmailLabelDetail.Recipients[recipCtr].Localization.LanguageCode = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.PendingShipmentDetail.EmailLabelDetail.Recipients[recipCtr].Localization.LanguageCode;
                                        _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.PendingShipmentDetail.EmailLabelDetail.Recipients[recipCtr].Localization.LocaleCode = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.PendingShipmentDetail.EmailLabelDetail.Recipients[recipCtr].Localization.LocaleCode;
                                        // Requested options are converted by name into
                                        // EmailOptionType; OptionsRequested must be non-null for
                                        // every recipient.
                                        _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.PendingShipmentDetail.EmailLabelDetail.Recipients[recipCtr].OptionsRequested = new EmailOptionType[udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.PendingShipmentDetail.EmailLabelDetail.Recipients[recipCtr].OptionsRequested.Length];
                                        for (int o = 0; o < udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.PendingShipmentDetail.EmailLabelDetail.Recipients[recipCtr].OptionsRequested.Length; o++)
                                        {
                                            _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.PendingShipmentDetail.EmailLabelDetail.Recipients[recipCtr].OptionsRequested[o] = (EmailOptionType)
                                                (Enum.Parse(typeof(EmailOptionType), udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.PendingShipmentDetail.EmailLabelDetail.Recipients[recipCtr].OptionsRequested[o].ToString()));
                                        }
                                        // Role is parsed into AccessorRoleType only when flagged.
                                        if (udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.PendingShipmentDetail.EmailLabelDetail.Recipients[recipCtr].RoleSpecified)
                                        {
                                            _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.PendingShipmentDetail.EmailLabelDetail.Recipients[recipCtr].Role = (AccessorRoleType)
                                                (Enum.Parse(typeof(AccessorRoleType), udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.PendingShipmentDetail.EmailLabelDetail.Recipients[recipCtr].Role.ToString()));
                                        }
                                        _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.PendingShipmentDetail.EmailLabelDetail.Recipients[recipCtr].RoleSpecified = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.PendingShipmentDetail.EmailLabelDetail.Recipients[recipCtr].RoleSpecified;
                                    }
                                }
                                if (udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.PendingShipmentDetail != null)
                                {
                                    // ExpirationDate is copied only when flagged, then the flag is
                                    // copied.
                                    if (udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.PendingShipmentDetail.ExpirationDateSpecified)
                                    {
                                        _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.PendingShipmentDetail.ExpirationDate = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.PendingShipmentDetail.ExpirationDate;
                                    }
                                    _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.PendingShipmentDetail.ExpirationDateSpecified = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.PendingShipmentDetail.ExpirationDateSpecified;
                                    // Processing options and recommended documents are each
                                    // converted by name, one to one and in order.
                                    _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.PendingShipmentDetail.ProcessingOptions = new PendingShipmentProcessingOptionType[udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.PendingShipmentDetail.ProcessingOptions.Length];
                                    for (int o = 0; o < udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.PendingShipmentDetail.ProcessingOptions.Length; o++)
                                    {
                                        _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.PendingShipmentDetail.ProcessingOptions[o] = (PendingShipmentProcessingOptionType)(Enum.Parse(typeof(PendingShipmentProcessingOptionType), udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.PendingShipmentDetail.ProcessingOptions[o].ToString()));
                                    }
                                    _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.PendingShipmentDetail.RecommendedDocumentSpecification = new RecommendedDocumentType[udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.PendingShipmentDetail.RecommendedDocumentSpecification.Length];
                                    for (int r = 0; r < udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.PendingShipmentDetail.RecommendedDocumentSpecification.Length; r++)
                                    {
                                        _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.PendingShipmentDetail.RecommendedDocumentSpecification[r] = (RecommendedDocumentType)(Enum.Parse(typeof(RecommendedDocumentType), udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.PendingShipmentDetail.RecommendedDocumentSpecification[r].ToString()));
                                    }
                                    // Pending shipment Type is parsed into PendingShipmentType
                                    // only when flagged.
                                    if (udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.PendingShipmentDetail.TypeSpecified)
                                    {
                                        _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.PendingShipmentDetail.Type = (PendingShipmentType)(Enum.Parse(typeof(PendingShipmentType), udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.PendingShipmentDetail.Type.ToString()));
                                    }
                                    _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.PendingShipmentDetail.TypeSpecified = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.PendingShipmentDetail.TypeSpecified;
                                }
                            }
                            // Return shipment: association, email detail and RMA are each
                            // optional; AllowedSpecialServices must be non-null when
                            // ReturnEMailDetail is present.
                            if (udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.ReturnShipmentDetail != null)
                            {
                                _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.ReturnShipmentDetail = new ReturnShipmentDetail();
                                if (udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.ReturnShipmentDetail.ReturnAssociation != null)
                                {
                                    _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.ReturnShipmentDetail.ReturnAssociation = new ReturnAssociationDetail();
                                    // ShipDate is copied only when flagged; TrackingNumber is
                                    // copied as is.
                                    if (udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.ReturnShipmentDetail.ReturnAssociation.ShipDateSpecified)
                                    {
                                        _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.ReturnShipmentDetail.ReturnAssociation.ShipDate = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.ReturnShipmentDetail.ReturnAssociation.ShipDate;
                                    }
                                    _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.ReturnShipmentDetail.ReturnAssociation.ShipDateSpecified = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.ReturnShipmentDetail.ReturnAssociation.ShipDateSpecified;
                                    _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.ReturnShipmentDetail.ReturnAssociation.TrackingNumber = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.ReturnShipmentDetail.ReturnAssociation.TrackingNumber;
                                }
                                if (udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.ReturnShipmentDetail.ReturnEMailDetail != null)
                                {
                                    _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.ReturnShipmentDetail.ReturnEMailDetail = new ReturnEMailDetail();
                                    // Allowed special services are converted by name one to one.
                                    _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.ReturnShipmentDetail.ReturnEMailDetail.AllowedSpecialServices = new ReturnEMailAllowedSpecialServiceType[udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.ReturnShipmentDetail.ReturnEMailDetail.AllowedSpecialServices.Length];
                                    for (int allOptSvc = 0; allOptSvc < udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.ReturnShipmentDetail.ReturnEMailDetail.AllowedSpecialServices.Length; allOptSvc++)
                                    {
                                        _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.ReturnShipmentDetail.ReturnEMailDetail.AllowedSpecialServices[allOptSvc] = (ReturnEMailAllowedSpecialServiceType)(Enum.Parse(typeof(ReturnEMailAllowedSpecialServiceType), udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.ReturnShipmentDetail.ReturnEMailDetail.AllowedSpecialServices[allOptSvc].ToString()));
                                    }
                                    // MerchantPhoneNumber is a plain copy.
                                    _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.ReturnShipmentDetail.ReturnEMailDetail.MerchantPhoneNumber = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.ReturnShipmentDetail.ReturnEMailDetail.MerchantPhoneNumber;
                                }
                                // ReturnType is parsed by name when flagged; the full proxy name
                                // avoids clashing with any other ReturnType in scope.
                                if (udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.ReturnShipmentDetail.ReturnTypeSpecified)
                                {
                                    _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.ReturnShipmentDetail.ReturnType = (PriraVik.Transaction.WebServices.Pickups.WebServicePickups.ReturnType)
                                        (Enum.Parse(typeof(PriraVik.Transaction.WebServices.Pickups.WebServicePickups.ReturnType), udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.ReturnShipmentDetail.ReturnType.ToString()));
                                }
                                _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.ReturnShipmentDetail.ReturnTypeSpecified = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.ReturnShipmentDetail.ReturnTypeSpecified;
                                // RMA carries only a reason, copied as is.
                                if (udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.ReturnShipmentDetail.Rma != null)
                                {
                                    _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.ReturnShipmentDetail.Rma = new Rma();
                                    _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.ReturnShipmentDetail.Rma.Reason = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.ReturnShipmentDetail.Rma.Reason;
                                }
                            }
                            // Shipment assembly: PieceCount is copied directly, Weight is
                            // optional, and its units and value each follow the flag rule.
                            if (udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.ShipmentAssemblyDetail != null)
                            {
                                _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.ShipmentAssemblyDetail = new ShipmentAssemblyDetail();
                                _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.ShipmentAssemblyDetail.PieceCount = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.ShipmentAssemblyDetail.PieceCount;
                                if (udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.ShipmentAssemblyDetail.Weight != null)
                                {
                                    _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.ShipmentAssemblyDetail.Weight = new Weight();
                                    if (udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.ShipmentAssemblyDetail.Weight.UnitsSpecified)
                                    {
                                        _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.ShipmentAssemblyDetail.Weight.Units = (WeightUnits)(Enum.Parse(typeof(WeightUnits), udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.ShipmentAssemblyDetail.Weight.Units.ToString()));
                                    }
                                    _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.ShipmentAssemblyDetail.Weight.UnitsSpecified = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.ShipmentAssemblyDetail.Weight.UnitsSpecified;
                                    if (udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.ShipmentAssemblyDetail.Weight.ValueSpecified)
                                    {
                                        _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.ShipmentAssemblyDetail.Weight.Value = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.ShipmentAssemblyDetail.Weight.Value;
                                    }
                                    _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.ShipmentAssemblyDetail.Weight.ValueSpecified = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.ShipmentAssemblyDetail.Weight.ValueSpecified;
                                }
                            }
                            // Dry ice: PackageCount is copied, ProcessingOptions must be non-null,
                            // and TotalWeight is optional with flagged units and value.
                            if (udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.ShipmentDryIceDetail != null)
                            {
                                _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.ShipmentDryIceDetail = new ShipmentDryIceDetail();
                                _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.ShipmentDryIceDetail.PackageCount = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.ShipmentDryIceDetail.PackageCount;
                                _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.ShipmentDryIceDetail.ProcessingOptions = new ShipmentDryIceProcessingOptionType[udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.ShipmentDryIceDetail.ProcessingOptions.Length];
                                for (int p = 0; p < udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.ShipmentDryIceDetail.ProcessingOptions.Length; p++)
                                {
                                    _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.ShipmentDryIceDetail.ProcessingOptions[p] = (ShipmentDryIceProcessingOptionType)(Enum.Parse(typeof(ShipmentDryIceProcessingOptionType), udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.ShipmentDryIceDetail.ProcessingOptions[p].ToString()));
                                }
                                if (udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.ShipmentDryIceDetail.TotalWeight != null)
                                {
                                    _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.ShipmentDryIceDetail.TotalWeight = new Weight();
                                    if (udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.ShipmentDryIceDetail.TotalWeight.UnitsSpecified)
                                    {
                                        _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.ShipmentDryIceDetail.TotalWeight.Units = (WeightUnits)(Enum.Parse(typeof(WeightUnits), udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.ShipmentDryIceDetail.TotalWeight.Units.ToString()));
                                    }
                                    _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.ShipmentDryIceDetail.TotalWeight.UnitsSpecified = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.ShipmentDryIceDetail.TotalWeight.UnitsSpecified;
                                    if (udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.ShipmentDryIceDetail.TotalWeight.ValueSpecified)
                                    {
                                        _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.ShipmentDryIceDetail.TotalWeight.Value = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.ShipmentDryIceDetail.TotalWeight.Value;
                                    }
                                    _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.ShipmentDryIceDetail.TotalWeight.ValueSpecified = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.ShipmentDryIceDetail.TotalWeight.ValueSpecified;
                                }
                            }
                            // Sort and segregate mirrors shipment assembly: piece count plus an
                            // optional weight.
                            if (udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.SortAndSegregateDetail != null)
                            {
                                _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.SortAndSegregateDetail = new SortAndSegregateDetail();
                                _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.SortAndSegregateDetail.PieceCount = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.SortAndSegregateDetail.PieceCount;
                                if (udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.SortAndSegregateDetail.Weight != null)
                                {
                                    _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.SortAndSegregateDetail.Weight = new Weight();
                                    if (udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.SortAndSegregateDetail.Weight.UnitsSpecified)
                                    {
                                        _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.SortAndSegregateDetail.Weight.Units = (WeightUnits)(Enum.Parse(typeof(WeightUnits), udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.SortAndSegregateDetail.Weight.Units.ToString()));
                                    }
                                    _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.SortAndSegregateDetail.Weight.UnitsSpecified = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.SortAndSegregateDetail.Weight.UnitsSpecified;
                                    if (udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.SortAndSegregateDetail.Weight.ValueSpecified)
                                    {
                                        _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.SortAndSegregateDetail.Weight.Value = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.SortAndSegregateDetail.Weight.Value;
                                    }
                                    _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.SortAndSegregateDetail.Weight.ValueSpecified = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.SortAndSegregateDetail.Weight.ValueSpecified;
                                }
                            }
                            // Special equipment entries are rebuilt one to one; Duration is copied
                            // and Type is parsed only when flagged.
                            _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.SpecialEquipmentDetail = new SpecialEquipmentLineItem[udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.SpecialEquipmentDetail.Length];
                            for (int se = 0; se < udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.SpecialEquipmentDetail.Length; se++)
                            {
                                _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.SpecialEquipmentDetail[se] = new SpecialEquipmentLineItem();
                                _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.SpecialEquipmentDetail[se].Duration = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.SpecialEquipmentDetail[se].Duration;
                                if (udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.SpecialEquipmentDetail[se].TypeSpecified)
                                {
                                    _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.SpecialEquipmentDetail[se].Type = (SpecialEquipmentType)(Enum.Parse(typeof(SpecialEquipmentType), udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.SpecialEquipmentDetail[se].Type.ToString()));
                                }
                                _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.SpecialEquipmentDetail[se].TypeSpecified = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.SpecialEquipmentDetail[se].TypeSpecified;
                            }
                            // Storage carries a single Duration.
                            if (udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.StorageDetail != null)
                            {
                                _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.StorageDetail = new StorageDetail();
                                _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.StorageDetail.Duration = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.StorageDetail.Duration;
                            }
                            // Weighing detail carries only a scale type, parsed when flagged.
                            if (udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.WeighingDetail != null)
                            {
                                _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.WeighingDetail = new WeighingDetail();
                                if (udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.WeighingDetail.TypeSpecified)
                                {
                                    _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.WeighingDetail.Type = (WeighingScaleType)(Enum.Parse(typeof(WeighingScaleType), udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.WeighingDetail.Type.ToString()));
                                }
                                _request.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.WeighingDetail.TypeSpecified = udt.FreightPickupDetail.LineItems[ctr].SpecialServicesRequested.WeighingDetail.TypeSpecified;
                            }
                        }
                    }
                    // TotalHandlingUnits is copied only when flagged, then the flag is copied.
                    if (udt.FreightPickupDetail.LineItems[ctr].TotalHandlingUnitsSpecified) { _request.FreightPickupDetail.LineItems[ctr].TotalHandlingUnits = udt.FreightPickupDetail.LineItems[ctr].TotalHandlingUnits; }
                    _request.FreightPickupDetail.LineItems[ctr].TotalHandlingUnitsSpecified = udt.FreightPickupDetail.LineItems[ctr].TotalHandlingUnitsSpecified;
                    // Line-item weight is optional; units and value each follow the flag rule, so
                    // a weight with only a value sends no units.
                    if (udt.FreightPickupDetail.LineItems[ctr].Weight != null)
                    {
                        _request.FreightPickupDetail.LineItems[ctr].Weight = new Weight();
                        if (udt.FreightPickupDetail.LineItems[ctr].Weight.UnitsSpecified)
                        {
                            _request.FreightPickupDetail.LineItems[ctr].Weight.Units = (WeightUnits)(Enum.Parse(typeof(WeightUnits), udt.FreightPickupDetail.LineItems[ctr].Weight.Units.ToString()));
                        }
                        _request.FreightPickupDetail.LineItems[ctr].Weight.UnitsSpecified = udt.FreightPickupDetail.LineItems[ctr].Weight.UnitsSpecified;
                        if (udt.FreightPickupDetail.LineItems[ctr].Weight.ValueSpecified)
                        {
                            _request.FreightPickupDetail.LineItems[ctr].Weight.Value = udt.FreightPickupDetail.LineItems[ctr].Weight.Value;
                        }
                        _request.FreightPickupDetail.LineItems[ctr].Weight.ValueSpecified = udt.FreightPickupDetail.LineItems[ctr].Weight.ValueSpecified;
                    }
                }
                // Payment and Role apply to the freight detail as a whole and are parsed by name
                // only when flagged.
                if (udt.FreightPickupDetail.PaymentSpecified)
                {
                    _request.FreightPickupDetail.Payment = (PaymentType)(Enum.Parse(typeof(PaymentType), udt.FreightPickupDetail.Payment.ToString()));
                }
                _request.FreightPickupDetail.PaymentSpecified = udt.FreightPickupDetail.PaymentSpecified;
                if (udt.FreightPickupDetail.RoleSpecified)
                {
                    _request.FreightPickupDetail.Role = (FreightShipmentRoleType)(Enum.Parse(typeof(FreightShipmentRoleType), udt.FreightPickupDetail.Role.ToString()));
                }
                _request.FreightPickupDetail.RoleSpecified = udt.FreightPickupDetail.RoleSpecified;
                // SubmittedBy is an optional contact copied field by field.
                if (udt.FreightPickupDetail.SubmittedBy != null)
                {
                    _request.FreightPickupDetail.SubmittedBy = new Contact();
                    _request.FreightPickupDetail.SubmittedBy.CompanyName = udt.FreightPickupDetail.SubmittedBy.CompanyName;
                    _request.FreightPickupDetail.SubmittedBy.ContactId = udt.FreightPickupDetail.SubmittedBy.ContactId;
                    _request.FreightPickupDetail.SubmittedBy.EMailAddress = udt.FreightPickupDetail.SubmittedBy.EMailAddress;
                    _request.FreightPickupDetail.SubmittedBy.FaxNumber = udt.FreightPickupDetail.SubmittedBy.FaxNumber;
                    _request.FreightPickupDetail.SubmittedBy.PagerNumber = udt.FreightPickupDetail.SubmittedBy.PagerNumber;
                    _request.FreightPickupDetail.SubmittedBy.PersonName = udt.FreightPickupDetail.SubmittedBy.PersonName;
                    _request.FreightPickupDetail.SubmittedBy.PhoneExtension = udt.FreightPickupDetail.SubmittedBy.PhoneExtension;
                    _request.FreightPickupDetail.SubmittedBy.PhoneNumber = udt.FreightPickupDetail.SubmittedBy.PhoneNumber;
                    _request.FreightPickupDetail.SubmittedBy.Title = udt.FreightPickupDetail.SubmittedBy.Title;
                    _request.FreightPickupDetail.SubmittedBy.TollFreePhoneNumber = udt.FreightPickupDetail.SubmittedBy.TollFreePhoneNumber;
                }
            }
            if (udt.OriginDetail != null)
            {
                // Origin detail is rebuilt when present; AddressId is copied first.
                _request.OriginDetail = new PickupOriginDetail();
                _request.OriginDetail.AddressId = udt.OriginDetail.AddressId;
                // BuildingPart uses PART_NONE as its absence marker: any other value is parsed by
                // name into the proxy BuildingPartCode.
                if (udt.OriginDetail.BuildingPart != PriraVik.BusinessObjects.Pickup.BuildingPartCode.PART_NONE)
                {
                    _request.OriginDetail.BuildingPart = (PriraVik.Transaction.WebServices.Pickups.WebServicePickups.BuildingPartCode)(Enum.Parse(typeof(PriraVik.Transaction.WebServices.Pickups.WebServicePickups.BuildingPartCode), udt.OriginDetail.BuildingPart.ToString()));
                    _request.OriginDetail.BuildingPartSpecified = true;
                }
                _request.OriginDetail.BuildingPartDescription = udt.OriginDetail.BuildingPartDescription;
                // BuildingPartSpecified finishes equal to the business BuildingPartSpecified,
                // since this assignment comes after the PART_NONE test.
                _request.OriginDetail.BuildingPartSpecified = udt.OriginDetail.BuildingPartSpecified;
                // The close time is sent as a 24-hour clock string without its date: 17:30 becomes
                // "17:30:00". This runs whether or not CompanyCloseTimeSpecified is set; a
                // CompanyCloseTime left at its DateTime default becomes "00:00:00".
                _request.OriginDetail.CompanyCloseTime = udt.OriginDetail.CompanyCloseTime.ToString("HH:mm:ss");
                // DeleteLastUsed and EarlyPickup are each copied only when flagged, then their
                // flags are copied.
                if (udt.OriginDetail.DeleteLastUsedSpecified)
                {
                    _request.OriginDetail.DeleteLastUsed = udt.OriginDetail.DeleteLastUsed;
                }
                _request.OriginDetail.DeleteLastUsedSpecified = udt.OriginDetail.DeleteLastUsedSpecified;
                if (udt.OriginDetail.EarlyPickupSpecified)
                {
                    _request.OriginDetail.EarlyPickup = udt.OriginDetail.EarlyPickup;
                }
                _request.OriginDetail.EarlyPickupSpecified = udt.OriginDetail.EarlyPickupSpecified;
                _request.OriginDetail.GeographicalPostalCode = udt.OriginDetail.AddressId;
                // LastAccessTime follows the same copy-when-flagged rule.
                if (udt.OriginDetail.LastAccessTimeSpecified)
                {
                    _request.OriginDetail.LastAccessTime = udt.OriginDetail.LastAccessTime;
                }
                _request.OriginDetail.LastAccessTimeSpecified = udt.OriginDetail.LastAccessTimeSpecified;
                _request.OriginDetail.Location = udt.OriginDetail.AddressId;
                // PackageLocation is parsed into PickupBuildingLocationType only when flagged.
                if (udt.OriginDetail.PackageLocationSpecified)
                {
                    _request.OriginDetail.PackageLocation = (PriraVik.Transaction.WebServices.Pickups.WebServicePickups.PickupBuildingLocationType)(Enum.Parse(typeof(PriraVik.Transaction.WebServices.Pickups.WebServicePickups.PickupBuildingLocationType), udt.OriginDetail.PackageLocation.ToString()));
                }
                _request.OriginDetail.PackageLocationSpecified = udt.OriginDetail.PackageLocationSpecified;
                // PickupDateType is parsed into PickupRequestType only when flagged.
                if (udt.OriginDetail.PickupDateTypeSpecified)
                {
                    _request.OriginDetail.PickupDateType = (PickupRequestType)(Enum.Parse(typeof(PickupRequestType), udt.OriginDetail.PickupDateType.ToString()));
                }
                _request.OriginDetail.PickupDateTypeSpecified = udt.OriginDetail.PickupDateTypeSpecified;
                // Pickup location: Address and Contact are each optional, but a present Address
                // must carry StreetLines.
                if (udt.OriginDetail.PickupLocation != null)
                {
                    _request.OriginDetail.PickupLocation = new ContactAndAddress();
                    if (udt.OriginDetail.PickupLocation.Address != null)
                    {
                        _request.OriginDetail.PickupLocation.Address = new Address();
                        _request.OriginDetail.PickupLocation.Address.City = udt.OriginDetail.PickupLocation.Address.City;
                        _request.OriginDetail.PickupLocation.Address.CountryCode = udt.OriginDetail.PickupLocation.Address.CountryCode;
                        _request.OriginDetail.PickupLocation.Address.CountryName = udt.OriginDetail.PickupLocation.Address.CountryName;
                        _request.OriginDetail.PickupLocation.Address.PostalCode = udt.OriginDetail.PickupLocation.Address.PostalCode;
                        if (udt.OriginDetail.PickupLocation.Address.ResidentialSpecified)
                        {
                            _request.OriginDetail.PickupLocation.Address.Residential = udt.OriginDetail.PickupLocation.Address.Residential;
                        }
                        _request.OriginDetail.PickupLocation.Address.ResidentialSpecified = udt.OriginDetail.PickupLocation.Address.ResidentialSpecified;
                        _request.OriginDetail.PickupLocation.Address.StateOrProvinceCode = udt.OriginDetail.PickupLocation.Address.StateOrProvinceCode;
                        // Street lines are copied one to one.
                        _request.OriginDetail.PickupLocation.Address.StreetLines = new string[udt.OriginDetail.PickupLocation.Address.StreetLines.Length];
                        for (int ctr = 0; ctr < udt.OriginDetail.PickupLocation.Address.StreetLines.Length; ctr++)
                        {
                            _request.OriginDetail.PickupLocation.Address.StreetLines[ctr] = udt.OriginDetail.PickupLocation.Address.StreetLines[ctr];
                        }
                        _request.OriginDetail.PickupLocation.Address.UrbanizationCode = udt.OriginDetail.PickupLocation.Address.UrbanizationCode;
                    }
                    // Contact fields are copied straight across.
                    if (udt.OriginDetail.PickupLocation.Contact != null)
                    {
                        _request.OriginDetail.PickupLocation.Contact = new Contact();
                        _request.OriginDetail.PickupLocation.Contact = new Contact();
                        _request.OriginDetail.PickupLocation.Contact.CompanyName = udt.OriginDetail.PickupLocation.Contact.CompanyName;
                        _request.OriginDetail.PickupLocation.Contact.ContactId = udt.OriginDetail.PickupLocation.Contact.ContactId;
                        _request.OriginDetail.PickupLocation.Contact.EMailAddress = udt.OriginDetail.PickupLocation.Contact.EMailAddress;
                        _request.OriginDetail.PickupLocation.Contact.FaxNumber = udt.OriginDetail.PickupLocation.Contact.FaxNumber;
                        _request.OriginDetail.PickupLocation.Contact.PagerNumber = udt.OriginDetail.PickupLocation.Contact.PagerNumber;
                        _request.OriginDetail.PickupLocation.Contact.PersonName = udt.OriginDetail.PickupLocation.Contact.PersonName;
                        _request.OriginDetail.PickupLocation.Contact.PhoneExtension = udt.OriginDetail.PickupLocation.Contact.PhoneExtension;
                        _request.OriginDetail.PickupLocation.Contact.PhoneNumber = udt.OriginDetail.PickupLocation.Contact.PhoneNumber;
                        _request.OriginDetail.PickupLocation.Contact.Title = udt.OriginDetail.PickupLocation.Contact.Title;
                        _request.OriginDetail.PickupLocation.Contact.TollFreePhoneNumber = udt.OriginDetail.PickupLocation.Contact.TollFreePhoneNumber;
                    }
                }
                // The ready time is sent as text, not as a DateTime.
                if (udt.OriginDetail.ReadyTimestampSpecified)
                {
                    // The format is year-month-day, a literal T, then the 24-hour time, so
                    // 14:05:09 on some day gives that date followed by T14:05:09. No time-zone
                    // offset is appended, so the local clock value is sent as is.
                    _request.OriginDetail.ReadyTimestamp = udt.OriginDetail.ReadyTimestamp.ToString("yyyy-MM-dd") + "T" + udt.OriginDetail.ReadyTimestamp.ToString("HH:mm:ss");
                    // Validate ready date.
                    if (udt.OriginDetail.ReadyTimestamp < DateTime.Now.AddDays(-1))
                    {
                        // Repeats the one-day threshold with a fresh DateTime.Now; this throw also
                        // happens outside the try block.
                        throw new Exception("Invalid ready date.  Select a date and time in the future.");
                    }
                }
                // StayLate follows the copy-when-flagged rule.
                if (udt.OriginDetail.StayLateSpecified)
                {
                    _request.OriginDetail.StayLate = udt.OriginDetail.StayLate;
                }
                _request.OriginDetail.StayLateSpecified = udt.OriginDetail.StayLateSpecified;
                // SuppliesRequested is copied as is.
                _request.OriginDetail.SuppliesRequested = udt.OriginDetail.SuppliesRequested;
                // UseAccountAddress follows the copy-when-flagged rule.
                if (udt.OriginDetail.UseAccountAddressSpecified)
                {
                    _request.OriginDetail.UseAccountAddress = udt.OriginDetail.UseAccountAddress;
                }
                _request.OriginDetail.UseAccountAddressSpecified = udt.OriginDetail.UseAccountAddressSpecified;
            }
            // OversizePackageCount is copied directly.
            _request.OversizePackageCount = udt.OversizePackageCount;
            // PackageCount is sent as text, so a count of 3 becomes "3".
            _request.PackageCount = udt.PackageCount.ToString();
            // SAME_DAY is never parsed here: for SAME_DAY the proxy category keeps its default,
            // and every other category is converted by name.
            if (udt.PickupServiceCategory != PriraVik.BusinessObjects.Pickup.PickupServiceCategoryType.SAME_DAY) { _request.PickupServiceCategory = (PriraVik.Transaction.WebServices.Pickups.WebServicePickups.PickupServiceCategoryType)(Enum.Parse(typeof(PriraVik.Transaction.WebServices.Pickups.WebServicePickups.PickupServiceCategoryType), udt.PickupServiceCategory.ToString())); }
            // The category flag is copied from the business flag independently of the SAME_DAY
            // test.
            _request.PickupServiceCategorySpecified = udt.PickupServiceCategorySpecified;
            // Remarks is copied as is.
            _request.Remarks = udt.Remarks;
            // Total weight is optional; here each flag is assigned before its value, which yields
            // the same pairing as the value-then-flag order used elsewhere.
            if (udt.TotalWeight != null)
            {
                _request.TotalWeight = new Weight();
                _request.TotalWeight.UnitsSpecified = udt.TotalWeight.UnitsSpecified;
                if (udt.TotalWeight.UnitsSpecified)
                {
                    _request.TotalWeight.Units = (WeightUnits)(Enum.Parse(typeof(WeightUnits), udt.TotalWeight.Units.ToString()));
                }
                _request.TotalWeight.ValueSpecified = udt.TotalWeight.ValueSpecified;
                if (udt.TotalWeight.ValueSpecified)
                {
                    _request.TotalWeight.Value = udt.TotalWeight.Value;
                }
            }
            // TrackingNumber is copied as is.
            _request.TrackingNumber = udt.TrackingNumber;
            // User credential comes from the account's user key and password.
            _request.WebAuthenticationDetail = new WebAuthenticationDetail();
            _request.WebAuthenticationDetail.UserCredential = new WebAuthenticationCredential();
            _request.WebAuthenticationDetail.UserCredential.Key = account.UserKey;
            _request.WebAuthenticationDetail.UserCredential.Password = account.UserPassword;
            // Parent credential comes from the account's CSP key and password, giving the request
            // two credential pairs.
            _request.WebAuthenticationDetail.ParentCredential = new WebAuthenticationCredential();
            _request.WebAuthenticationDetail.ParentCredential.Key = account.CSPKey;
            _request.WebAuthenticationDetail.ParentCredential.Password = account.CSPPassword;
            // Client detail ties the request to the account number and meter of the same
            // WebServicesAccount.
            _request.ClientDetail = new ClientDetail();
            _request.ClientDetail.AccountNumber = account.AccountNumber;
            _request.ClientDetail.MeterNumber = account.Meter;
            // Product id and version come from WebServiceKeys rather than from the account, so
            // they are the same for every account.
            _request.ClientDetail.ClientProductId = WebServiceKeys.CSPClientProductID;
            _request.ClientDetail.ClientProductVersion = WebServiceKeys.VendorProductVersion;
            // Version and TransactionDetail are created but left at their defaults.
            _request.Version = new VersionId();
            _request.TransactionDetail = new TransactionDetail();

            // PortTypeClient, a member of this class, builds the client from the account and
            // settings; its Endpoint.Address is what the log calls record. This happens before the
            // try, so a failure here reaches the caller.
            PickupPortTypeClient _pickupPortTypeCLient = PortTypeClient(account, wsSettings);

            // From here on, exceptions are turned into FAILURE replies instead of propagating.
            try
            {
                // Log the transaction
                Client.Infrastructure.Transaction.LogTransacation.Log(TransacationType.Request, _logger, _eventaggregator, _request, "Web Services", "Pickups Business Object", _pickupPortTypeCLient.Endpoint.Address.ToString());
                // Timing payload for this transaction; it is published only when the call returns
                // without throwing.
                TransactionProcessingTimePayload payload = new TransactionProcessingTimePayload();
                payload.Engine = "Web Services";
                // The gateway recorded is the account's configured address, while the log lines
                // use the client's Endpoint.Address.
                payload.Gateway = account.EndPointAddress;
                payload.TransactionName = "Pickup Create";
                // The actual service call; a TimeoutException from it lands in the first catch.
                _reply = _pickupPortTypeCLient.createPickup(_request);
                // EndTime is stamped right after the call returns, before the reply is logged, so
                // reply logging does not count toward it.
                payload.EndTime = DateTime.Now;
                // Published through the event aggregator so other parts of the client can observe
                // transaction timing.
                _eventaggregator.GetEvent<TransactionProcessingTimeEvent>().Publish(payload);
                // Log the reply.
                Client.Infrastructure.Transaction.LogTransacation.Log(TransacationType.Reply, _logger, _eventaggregator, _reply, "Web Services", "Pickups Business Object", _pickupPortTypeCLient.Endpoint.Address.ToString());

                // A null reply is not passed back: a FAILURE reply with a single notification is
                // built instead, so callers can rely on a non-null reply with Notifications.
                if (_reply == null)
                {
                    // A separate reply object is built here; _reply itself stays null.
                    CreatePickupReply _createPickupReply = new CreatePickupReply();
                    _createPickupReply.HighestSeverity = NotificationSeverityType.FAILURE;
                    Notification _noti = new Notification();
                    _noti.Message = "No response received from back-end system please try again later.";
                    _createPickupReply.Notifications = new Notification[] { _noti };
                    // LogReply receives the null _reply, not the FAILURE reply built above.
                    LogReply(_logger, _eventaggregator, _reply, _pickupPortTypeCLient);
                    // Also logged as a high-priority warning under the Pickups category.
                    _logger.Log("No response received from back-end system please try again later.", "Pickups", Priority.High, 0, TraceEventType.Warning);
                    return _createPickupReply;
                }
                else
                {
                    // Non-null replies are passed back unchanged, whatever their own severity.
                    return _reply;
                }

            }
            catch (TimeoutException)
            {
                // Timeout: a FAILURE reply with one notification asking to retry later.
                CreatePickupReply _tmReply = new CreatePickupReply();
                _tmReply.HighestSeverity = NotificationSeverityType.FAILURE;
                Notification tmNotification = new Notification();
                tmNotification.Message = "A timeout has occurred communicating with the back-end system. Please try again later.";
                _tmReply.Notifications = new Notification[] { tmNotification };
                // _reply still holds the empty reply created at the start when the call itself
                // timed out, so that empty object is what gets logged.
                LogReply(_logger, _eventaggregator, _reply, _pickupPortTypeCLient);
                // Logged as a high-priority warning, like the null-reply case.
                _logger.Log("A timeout has occurred communicating with the back-end system. Please try again later.", "Pickups", Priority.High, 0, TraceEventType.Warning);
                return _tmReply;
            }
            catch (Exception e)
            {
                // Any other exception, including failures in logging or event publishing, becomes
                // a FAILURE reply; nothing is logged on this path.
                CreatePickupReply excReply = new CreatePickupReply();
                excReply.HighestSeverity = NotificationSeverityType.FAILURE;
                Notification errorNotification = new Notification();
                // The notification text is the exception message, a newline, then the stack trace.
                errorNotification.Message = e.Message + "\n" + e.StackTrace;
                excReply.Notifications = new Notification[] { errorNotification };
                return excReply;
            }
        }
        #endregion
    }
}
