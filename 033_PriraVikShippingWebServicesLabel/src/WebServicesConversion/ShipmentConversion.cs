/*
 * Turns a business-layer Shipment into the web-service RequestedShipment used for a label request.
 * The Populate helpers fill parts of a RequestedShipment passed by ref: service and packaging
 * type, shipping-charge payment, one package line item, customer references, delivery
 * instructions, hold-at-location details and masked label data. The Get helpers build Payor or
 * Party objects, picking whose account, contact and address to send from the payment type, LTL
 * payor role or return settings. Package weight and declared value build up in static fields, so
 * every conversion in the process shares those totals. PopulatePackageLineItem must run before
 * PopulateCustomerReference, which writes into the line item it creates.
 */
using System;
using System.Collections.Generic;
using PriraVik.BusinessObjects.Shipping;
using WebShip = PriraVik.Shipping.WebServices.Labels.WebShip;
using System.Security.Permissions;
using System.ServiceModel;
using System.Linq;
using PriraVik.BusinessObjects;

namespace PriraVik.Shipping.WebServices.Labels.WebServicesConversion
{
    /// <summary>
    /// This class converts ShipmentBO data to WebServiceLabels Request object (web services object)
    /// </summary>
    public partial class ShipmentConversion
    {
        #region private methods

        /// <summary>
        /// Running sum of package weights, added to on each PopulatePackageLineItem call. Weights
        /// are added as plain decimals whatever their units, so 2.5 in one unit plus 4 in another
        /// gives 6.5. Being static, the sum carries over between calls and between shipments until
        /// something outside these methods sets it back.
        /// </summary>
        private static decimal _totalWeight;
        /// <summary>
        /// Running sum of package declared-value amounts, added to by PopulatePackageLineItem. Like
        /// the weight total, it is static and keeps growing across calls until it is reset
        /// elsewhere.
        /// </summary>
        private static decimal _declaredValue;
        private static WebShip.CustomerImageUsage[] _customerImages;

        private static IProfileSettingsService _ProfileService;

        /// <summary>
        /// Sets the drop-off, packaging and service types through their translation helpers. When
        /// SmartPost is enabled, the service type is always SmartPost Parcel Select and
        /// shipment.Service is ignored.
        /// </summary>
        private static void PopulateShipmentType(Shipment shipment, ref WebShip.RequestedShipment webShipment)
        {
            webShipment.DropoffType = shipment.DropOffType.ToWebDropOffType();
            webShipment.PackagingType = shipment.PackageType.GetWebServiceTranslationValue();
            if (shipment.SmartPost.IsEnabled)
                webShipment.ServiceType = ServiceType.SmartPostParcelSelect.GetWebServiceTranslationValue();
            else
                webShipment.ServiceType = shipment.Service.GetWebServiceTranslationValue();
        }

        /// <summary>
        /// Builds the party that pays LTL freight charges, chosen by LTL.PayorRoleType. Consignee
        /// uses the shipment recipient, ThirdParty uses the LTL third-party address, and every
        /// other role uses the LTL billing address. The billing-address branch sets no PersonName,
        /// so that contact name is left unset. Address and Contact are created before the switch so
        /// every branch can assign their members directly.
        /// </summary>
        private static WebShip.Party GetResponsibleParty(Shipment shipment)
        {
            WebShip.Party responsibleParty = new WebShip.Party();
            responsibleParty.Address = new WebShip.Address();
            responsibleParty.Contact = new WebShip.Contact();

            switch (shipment.LTL.PayorRoleType)
            {
                case FreightPayorRoleType.Consignee:
                    responsibleParty.AccountNumber = shipment.Recipient.AccountNumber;
                    responsibleParty.Contact.CompanyName = shipment.Recipient.CompanyName;
                    responsibleParty.Contact.PersonName = shipment.Recipient.ContactName;
                    responsibleParty.Contact.PhoneNumber = shipment.Recipient.Phone.Number;
                    responsibleParty.Contact.PhoneExtension = shipment.Recipient.Phone.Extension;
                    responsibleParty.Address.City = shipment.Recipient.City;
                    responsibleParty.Address.CountryCode = shipment.Recipient.Country;
                    responsibleParty.Address.PostalCode = shipment.Recipient.Zip;
                    responsibleParty.Address.StateOrProvinceCode = shipment.Recipient.State;
                    // The array is sized to the AddressLines count so the loop fills every slot. A
                    // recipient with no address lines gets an empty array, not null.
                    responsibleParty.Address.StreetLines = new string[shipment.Recipient.AddressLines.Count];

                    for (int i = 0; i < shipment.Recipient.AddressLines.Count; i++)
                    {
                        responsibleParty.Address.StreetLines[i] = shipment.Recipient.AddressLines[i];
                    }

                    break;

                // The third party's own account number is sent here, not the one in
                // shipment.Payment.
                case FreightPayorRoleType.ThirdParty:
                    responsibleParty.AccountNumber = shipment.LTL.ThirdPartyAddress.AccountNumber;
                    responsibleParty.Contact.CompanyName = shipment.LTL.ThirdPartyAddress.CompanyName;
                    responsibleParty.Contact.PersonName = shipment.LTL.ThirdPartyAddress.ContactName;
                    responsibleParty.Contact.PhoneNumber = shipment.LTL.ThirdPartyAddress.Phone.Number;
                    responsibleParty.Contact.PhoneExtension = shipment.LTL.ThirdPartyAddress.Phone.Extension;
                    responsibleParty.Address.City = shipment.LTL.ThirdPartyAddress.City;
                    responsibleParty.Address.CountryCode = shipment.LTL.ThirdPartyAddress.Country;
                    responsibleParty.Address.PostalCode = shipment.LTL.ThirdPartyAddress.Zip;
                    responsibleParty.Address.StateOrProvinceCode = shipment.LTL.ThirdPartyAddress.State;
                    responsibleParty.Address.StreetLines = new string[shipment.LTL.ThirdPartyAddress.AddressLines.Count];

                    for (int i = 0; i < shipment.LTL.ThirdPartyAddress.AddressLines.Count; i++)
                    {
                        responsibleParty.Address.StreetLines[i] = shipment.LTL.ThirdPartyAddress.AddressLines[i];
                    }

                    break;
                // Any role that is neither Consignee nor ThirdParty, Shipper included, falls
                // through to the LTL billing address.
                default:
                    responsibleParty.AccountNumber = shipment.LTL.BillingAddress.AccountNumber;
                    responsibleParty.Contact.CompanyName = shipment.LTL.BillingAddress.CompanyName;
                    responsibleParty.Contact.PhoneNumber = shipment.LTL.BillingAddress.Phone.Number;
                    responsibleParty.Contact.PhoneExtension = shipment.LTL.BillingAddress.Phone.Extension;
                    responsibleParty.Address.City = shipment.LTL.BillingAddress.City;
                    responsibleParty.Address.CountryCode = shipment.LTL.BillingAddress.Country;
                    responsibleParty.Address.PostalCode = shipment.LTL.BillingAddress.Zip;
                    responsibleParty.Address.StateOrProvinceCode = shipment.LTL.BillingAddress.State;
                    responsibleParty.Address.StreetLines = new string[shipment.LTL.BillingAddress.AddressLines.Count];

                    for (int i = 0; i < shipment.LTL.BillingAddress.AddressLines.Count; i++)
                    {
                        responsibleParty.Address.StreetLines[i] = shipment.LTL.BillingAddress.AddressLines[i];
                    }
                    break;

            }

            return responsibleParty;
        }

        /// <summary>
        /// Builds the transportation payor for a non-LTL, non-return shipment (the only path where
        /// PopulateShippingCharges calls it). The account number comes from shipment.Payment in
        /// each branch unless the LTL block replaces it. BillRecipient copies the recipient's
        /// contact and address. ThirdParty sends only the account number. Any other payment type
        /// copies the sender without a person name.
        /// </summary>
        private static WebShip.Payor GetPayor(Shipment shipment)
        {
            WebShip.Payor payor = new WebShip.Payor();
            payor.ResponsibleParty = new WebShip.Party();
            payor.ResponsibleParty.Contact = new WebShip.Contact();
            payor.ResponsibleParty.Address = new WebShip.Address();

            switch (shipment.Payment.PaymentType)
            {
                case PaymentTypes.BillRecipient:
                    payor.ResponsibleParty.AccountNumber = shipment.Payment.AccountNumber;
                    payor.ResponsibleParty.Contact.CompanyName = shipment.Recipient.CompanyName;
                    payor.ResponsibleParty.Contact.PersonName = shipment.Recipient.ContactName;
                    payor.ResponsibleParty.Contact.PhoneNumber = shipment.Recipient.Phone.Number;
                    payor.ResponsibleParty.Contact.PhoneExtension = shipment.Recipient.Phone.Extension;
                    payor.ResponsibleParty.Address.City = shipment.Recipient.City;
                    payor.ResponsibleParty.Address.CountryCode = shipment.Recipient.Country;
                    payor.ResponsibleParty.Address.PostalCode = shipment.Recipient.Zip;
                    payor.ResponsibleParty.Address.StateOrProvinceCode = shipment.Recipient.State;
                    payor.ResponsibleParty.Address.StreetLines = new string[shipment.Recipient.AddressLines.Count];

                    for (int i = 0; i < shipment.Recipient.AddressLines.Count; i++)
                    {
                        payor.ResponsibleParty.Address.StreetLines[i] = shipment.Recipient.AddressLines[i];
                    }
                    break;

                case PaymentTypes.ThirdParty:
                    // Set first so a third-party payor always has an account number, even when its
                    // Contact and Address stay empty. When LTL is enabled, the block below
                    // overwrites it with the LTL third party's own number.
                    payor.ResponsibleParty.AccountNumber = shipment.Payment.AccountNumber;

                    if(shipment.LTL.IsEnabled)
                    {
                        payor.ResponsibleParty.AccountNumber = shipment.LTL.ThirdPartyAddress.AccountNumber;
                        payor.ResponsibleParty.Contact.CompanyName = shipment.LTL.ThirdPartyAddress.CompanyName;
                        payor.ResponsibleParty.Contact.PersonName = shipment.LTL.ThirdPartyAddress.ContactName;
                        payor.ResponsibleParty.Contact.PhoneNumber = shipment.LTL.ThirdPartyAddress.Phone.Number;
                        payor.ResponsibleParty.Contact.PhoneExtension = shipment.LTL.ThirdPartyAddress.Phone.Extension;
                        payor.ResponsibleParty.Address.City = shipment.LTL.ThirdPartyAddress.City;
                        payor.ResponsibleParty.Address.CountryCode = shipment.LTL.ThirdPartyAddress.Country;
                        payor.ResponsibleParty.Address.PostalCode = shipment.LTL.ThirdPartyAddress.Zip;
                        payor.ResponsibleParty.Address.StateOrProvinceCode = shipment.LTL.ThirdPartyAddress.State;
                        payor.ResponsibleParty.Address.StreetLines = new string[shipment.LTL.ThirdPartyAddress.AddressLines.Count];

                        for (int i = 0; i < shipment.LTL.ThirdPartyAddress.AddressLines.Count; i++)
                        {
                            payor.ResponsibleParty.Address.StreetLines[i] = shipment.LTL.ThirdPartyAddress.AddressLines[i];
                        }
                    }
                    break;

                default:
                    payor.ResponsibleParty.AccountNumber = shipment.Payment.AccountNumber;
                    payor.ResponsibleParty.Contact.CompanyName = shipment.Sender.CompanyName;
                    payor.ResponsibleParty.Contact.PhoneNumber = shipment.Sender.Phone.Number;
                    payor.ResponsibleParty.Contact.PhoneExtension = shipment.Sender.Phone.Extension;
                    payor.ResponsibleParty.Address.City = shipment.Sender.City;
                    payor.ResponsibleParty.Address.CountryCode = shipment.Sender.Country;
                    payor.ResponsibleParty.Address.PostalCode = shipment.Sender.Zip;
                    payor.ResponsibleParty.Address.StateOrProvinceCode = shipment.Sender.State;
                    payor.ResponsibleParty.Address.StreetLines = new string[shipment.Sender.AddressLines.Count];

                    for (int i = 0; i < shipment.Sender.AddressLines.Count; i++)
                    {
                        payor.ResponsibleParty.Address.StreetLines[i] = shipment.Sender.AddressLines[i];
                    }
                    break;
            }

            return payor;
        }

        /// <summary>
        /// Builds the payor for a return shipment from Returns.PaymentType. ThirdParty sends only
        /// the return payment's account number with an empty contact and address. Every other
        /// payment type copies the return recipient's account, company, phone and address, without
        /// a person name.
        /// </summary>
        private static WebShip.Payor GetReturnPayor(Shipment shipment)
        {
            WebShip.Payor payor = new WebShip.Payor();
            payor.ResponsibleParty = new WebShip.Party();
            payor.ResponsibleParty.Contact = new WebShip.Contact();
            payor.ResponsibleParty.Address = new WebShip.Address();

            switch (shipment.Returns.PaymentType.PaymentType)
            {
                // default is listed first, but a C# switch checks its case labels before default,
                // so ThirdParty still reaches its own branch below.
                default:
                    payor.ResponsibleParty.AccountNumber = shipment.Returns.Recipient.AccountNumber;
                    payor.ResponsibleParty.Contact.CompanyName = shipment.Returns.Recipient.CompanyName;
                    payor.ResponsibleParty.Contact.PhoneNumber = shipment.Returns.Recipient.Phone.Number;
                    payor.ResponsibleParty.Contact.PhoneExtension = shipment.Returns.Recipient.Phone.Extension;
                    payor.ResponsibleParty.Address.City = shipment.Returns.Recipient.City;
                    payor.ResponsibleParty.Address.CountryCode = shipment.Returns.Recipient.Country;
                    payor.ResponsibleParty.Address.PostalCode = shipment.Returns.Recipient.Zip;
                    payor.ResponsibleParty.Address.StateOrProvinceCode = shipment.Returns.Recipient.State;
                    payor.ResponsibleParty.Address.StreetLines = new string[shipment.Returns.Recipient.AddressLines.Count];

                    for (int i = 0; i < shipment.Returns.Recipient.AddressLines.Count; i++)
                    {
                        payor.ResponsibleParty.Address.StreetLines[i] = shipment.Returns.Recipient.AddressLines[i];
                    }
                    break;

                case PaymentTypes.ThirdParty:
                    payor.ResponsibleParty.AccountNumber = shipment.Returns.PaymentType.AccountNumber;
                    break;
            }
            return payor;
        }

        /// <summary>
        /// Builds the payor for duties and taxes on international shipments. BillRecipient fills
        /// the recipient's details only when an account number was given. BillThirdParty sends only
        /// that account number. Every other type bills the sender using the transportation account
        /// from shipment.Payment, not the duties account.
        /// </summary>
        private static WebShip.Payor GetDutiesPayor(Shipment shipment)
        {
            WebShip.Payor payor = new WebShip.Payor();
            payor.ResponsibleParty = new WebShip.Party();
            payor.ResponsibleParty.Contact = new WebShip.Contact();
            payor.ResponsibleParty.Address = new WebShip.Address();

            switch (shipment.International.DutiesTaxesPayment.PaymentType)
            {
                case DutyTaxPaymentTypes.BillRecipient:
                    // The test is an exact comparison with "", so an empty string leaves the payor
                    // with empty Contact and Address objects and no account number. A null account
                    // number does not equal "", so it passes and the recipient details are copied
                    // with a null account.
                    if (shipment.International.DutiesTaxesPayment.AccountNumber != "")
                    {
                        payor.ResponsibleParty.AccountNumber = shipment.International.DutiesTaxesPayment.AccountNumber;
                        payor.ResponsibleParty.Contact.CompanyName = shipment.Recipient.CompanyName;
                        payor.ResponsibleParty.Contact.PersonName = shipment.Recipient.ContactName;
                        payor.ResponsibleParty.Contact.PhoneNumber = shipment.Recipient.Phone.Number;
                        payor.ResponsibleParty.Contact.PhoneExtension = shipment.Recipient.Phone.Extension;
                        payor.ResponsibleParty.Address.City = shipment.Recipient.City;
                        payor.ResponsibleParty.Address.CountryCode = shipment.Recipient.Country;
                        payor.ResponsibleParty.Address.PostalCode = shipment.Recipient.Zip;
                        payor.ResponsibleParty.Address.StateOrProvinceCode = shipment.Recipient.State;
                        payor.ResponsibleParty.Address.StreetLines = new string[shipment.Recipient.AddressLines.Count];

                        for (int i = 0; i < shipment.Recipient.AddressLines.Count; i++)
                        {
                            payor.ResponsibleParty.Address.StreetLines[i] = shipment.Recipient.AddressLines[i];
                        }
                    }
                    break;
                case DutyTaxPaymentTypes.BillThirdParty:
                    payor.ResponsibleParty.AccountNumber = shipment.International.DutiesTaxesPayment.AccountNumber;
                    break;
                default:
                    // This branch deliberately uses shipment.Payment.AccountNumber. A sender-paid
                    // duties payor therefore carries the same account as the shipping charges.
                    payor.ResponsibleParty.AccountNumber = shipment.Payment.AccountNumber;
                    payor.ResponsibleParty.Contact.CompanyName = shipment.Sender.CompanyName;
                    payor.ResponsibleParty.Contact.PhoneNumber = shipment.Sender.Phone.Number;
                    payor.ResponsibleParty.Contact.PhoneExtension = shipment.Sender.Phone.Extension;
                    payor.ResponsibleParty.Address.City = shipment.Sender.City;
                    payor.ResponsibleParty.Address.CountryCode = shipment.Sender.Country;
                    payor.ResponsibleParty.Address.PostalCode = shipment.Sender.Zip;
                    payor.ResponsibleParty.Address.StateOrProvinceCode = shipment.Sender.State;
                    payor.ResponsibleParty.Address.StreetLines = new string[shipment.Sender.AddressLines.Count];

                    for (int i = 0; i < shipment.Sender.AddressLines.Count; i++)
                    {
                        payor.ResponsibleParty.Address.StreetLines[i] = shipment.Sender.AddressLines[i];
                    }
                    break;
            }

            return payor;
        }

        /// <summary>
        /// Sets ShippingChargesPayment. It starts from the object returned by Payment.ToWebPayment,
        /// and the later lines change that object in place, so the call has to come first. LTL
        /// shipments take the payment type from the freight payor role and the payor from
        /// GetResponsibleParty. Non-LTL returns use GetReturnPayor and the return payment type. All
        /// other shipments use GetPayor and shipment.Payment.PaymentType.
        /// </summary>
        private static void PopulateShippingCharges(Shipment shipment, ref WebShip.RequestedShipment webShipment)
        {
            webShipment.ShippingChargesPayment = shipment.Payment.ToWebPayment();

            if (shipment.LTL.IsEnabled)
            {
                webShipment.ShippingChargesPayment.PaymentType = shipment.LTL.PayorRoleType.ToWebPaymentType();

                // A Shipper role with Collect or CollectSection7 terms is sent as RECIPIENT. For
                // example, Shipper with Collect gives RECIPIENT, while Shipper with any other
                // terms keeps the type mapped from the Shipper role on the line above.
                if (shipment.LTL.PayorRoleType == FreightPayorRoleType.Shipper && (shipment.LTL.ShipmentTerms == PaymentTypesLTL.Collect || shipment.LTL.ShipmentTerms == PaymentTypesLTL.CollectSection7))
                    webShipment.ShippingChargesPayment.PaymentType = WebShip.PaymentType.RECIPIENT;

                webShipment.ShippingChargesPayment.Payor = new WebShip.Payor();
                webShipment.ShippingChargesPayment.Payor.ResponsibleParty = new WebShip.Party();
                webShipment.ShippingChargesPayment.Payor.ResponsibleParty.Address = new WebShip.Address();
                webShipment.ShippingChargesPayment.Payor.ResponsibleParty.Contact = new WebShip.Contact();
                webShipment.ShippingChargesPayment.Payor.ResponsibleParty = GetResponsibleParty(shipment);

            }
            else
            {
                // The LTL check comes first, so an LTL return still gets the freight responsible
                // party and never reaches the return payor logic.
                if (shipment.ShipmentType == ShipmentType.Return)
                {
                    webShipment.ShippingChargesPayment.Payor = GetReturnPayor(shipment);
                    webShipment.ShippingChargesPayment.PaymentType = shipment.Returns.PaymentType.PaymentType.ToWebPaymentType();
                }
                else
                {
                    webShipment.ShippingChargesPayment.Payor = GetPayor(shipment);
                    webShipment.ShippingChargesPayment.PaymentType = shipment.Payment.PaymentType.ToWebPaymentType();
                }
            }
        }

        /// <summary>
        /// Replaces RequestedPackageLineItems with a one-element array and fills it from the first
        /// package only. Shipment uses Packages[0], Return uses Returns.Packages[0], and any other
        /// ShipmentType leaves the single slot null. Each call adds the package's weight and
        /// declared value to the static totals. sequenceNumber is written as its decimal string, so
        /// 3 becomes "3".
        /// </summary>
        private static void PopulatePackageLineItem(Shipment shipment, int sequenceNumber, ref WebShip.RequestedShipment webShipment)
        {
            webShipment.RequestedPackageLineItems = new WebShip.RequestedPackageLineItem[1];

            if (shipment.ShipmentType == ShipmentType.Shipment)
            {
                webShipment.RequestedPackageLineItems[0] = new WebShip.RequestedPackageLineItem();
                webShipment.RequestedPackageLineItems[0].Weight = new WebShip.Weight();
                // Convert.ToDecimal turns the package weight into the decimal the web Weight type
                // holds. The value is read back from the line item when it is added to the total.
                webShipment.RequestedPackageLineItems[0].Weight.Value = Convert.ToDecimal(shipment.Packages[0].Weight);
                webShipment.RequestedPackageLineItems[0].Weight.Units = shipment.Packages[0].WeightType.ToWeightUnits();
                _totalWeight = _totalWeight + webShipment.RequestedPackageLineItems[0].Weight.Value;

                if (shipment.Packages[0].Dimensions != null)
                {
                    // Dimensions are converted with the weight units just assigned, so
                    // Weight.Units has to be set before this call. The element is left unset when
                    // the package has no dimensions.
                    webShipment.RequestedPackageLineItems[0].Dimensions = shipment.Packages[0].Dimensions.ToWebDimensions(webShipment.RequestedPackageLineItems[0].Weight.Units);
                }

                // Physical packaging is sent only for a type other than NONE. Setting the matching
                // Specified flag to true tells the XML serializer to write the enum field. Without
                // it, the value would be dropped from the request.
                if (shipment.ShipmentType == ShipmentType.Shipment && shipment.AdmissibilityPackageType != AdmissibilityPackageType.NONE)
                {
                    webShipment.RequestedPackageLineItems[0].PhysicalPackaging = shipment.AdmissibilityPackageType.ToWebPhysicalPackaging();
                    webShipment.RequestedPackageLineItems[0].PhysicalPackagingSpecified = true;
                }

                webShipment.RequestedPackageLineItems[0].SequenceNumber = sequenceNumber.ToString();
                // The declared value is read through SpecialServices.DeclaredValue, so the package
                // must have both objects set before this line.
                _declaredValue = _declaredValue + shipment.Packages[0].SpecialServices.DeclaredValue.Amount;
            }
            else if (shipment.ShipmentType == ShipmentType.Return)
            {
                webShipment.RequestedPackageLineItems[0] = new WebShip.RequestedPackageLineItem();
                webShipment.RequestedPackageLineItems[0].Weight = new WebShip.Weight();
                webShipment.RequestedPackageLineItems[0].Weight.Value = Convert.ToDecimal(shipment.Returns.Packages[0].Weight);
                webShipment.RequestedPackageLineItems[0].Weight.Units = shipment.Returns.Packages[0].WeightType.ToWeightUnits();
                _totalWeight = _totalWeight + webShipment.RequestedPackageLineItems[0].Weight.Value;

                if (shipment.Returns.Packages[0].Dimensions != null)
                {
                    webShipment.RequestedPackageLineItems[0].Dimensions = shipment.Returns.Packages[0].Dimensions.ToWebDimensions(webShipment.RequestedPackageLineItems[0].Weight.Units);
                }

                // Return packages take their admissibility type from Returns, not from the
                // outbound shipment.
                if (shipment.Returns.AdmissibilityPackageType != AdmissibilityPackageType.NONE)
                {
                    webShipment.RequestedPackageLineItems[0].PhysicalPackaging = shipment.Returns.AdmissibilityPackageType.ToWebPhysicalPackaging();
                    webShipment.RequestedPackageLineItems[0].PhysicalPackagingSpecified = true;
                }

                webShipment.RequestedPackageLineItems[0].SequenceNumber = sequenceNumber.ToString();
                _declaredValue = _declaredValue + shipment.Returns.Packages[0].SpecialServices.DeclaredValue.Amount;
            }
        }

        /// <summary>
        /// Collects up to five customer references and attaches them to the first package line
        /// item. For customer reference, PO number, invoice number and RMA, a non-empty
        /// package-level value wins over the shipment-level one, so each type appears at most once.
        /// The sender's department is added whenever it is non-empty. Example: package
        /// CustomerReference "A", shipment CustomerReference "B" and only a shipment PONumber "P"
        /// give two entries: CUSTOMER_REFERENCE "A" and P_O_NUMBER "P". The package values are read
        /// from shipment.Packages[0] even for returns.
        /// </summary>
        private static void PopulateCustomerReference(Shipment shipment, ref WebShip.RequestedShipment webShipment)
        {
            List<WebShip.CustomerReference> customerReferences = new List<WebShip.CustomerReference>();

            // Shipment.Packages must hold at least one package here, because index 0 is read
            // without a check.
            if (!string.IsNullOrEmpty(shipment.Packages[0].References.CustomerReference))
            {
                WebShip.CustomerReference customerRef = new WebShip.CustomerReference();

                customerRef.CustomerReferenceType = WebShip.CustomerReferenceType.CUSTOMER_REFERENCE;
                customerRef.Value = shipment.Packages[0].References.CustomerReference;
                customerReferences.Add(customerRef);
            }
            else if (!string.IsNullOrEmpty(shipment.References.CustomerReference))
            {
                WebShip.CustomerReference customerRef = new WebShip.CustomerReference();

                customerRef.CustomerReferenceType = WebShip.CustomerReferenceType.CUSTOMER_REFERENCE;
                customerRef.Value = shipment.References.CustomerReference;
                customerReferences.Add(customerRef);
            }


            if (!string.IsNullOrEmpty(shipment.Packages[0].References.PONumber))
            {
                WebShip.CustomerReference customerRef = new WebShip.CustomerReference();

                customerRef.CustomerReferenceType = WebShip.CustomerReferenceType.P_O_NUMBER;
                customerRef.Value = shipment.Packages[0].References.PONumber;
                customerReferences.Add(customerRef);
            }
            else if (!string.IsNullOrEmpty(shipment.References.PONumber))
            {
                WebShip.CustomerReference customerRef = new WebShip.CustomerReference();

                customerRef.CustomerReferenceType = WebShip.CustomerReferenceType.P_O_NUMBER;
                customerRef.Value = shipment.References.PONumber;
                customerReferences.Add(customerRef);
            }


            if (!string.IsNullOrEmpty(shipment.Packages[0].References.InvoiceNumber))
            {
                WebShip.CustomerReference customerRef = new WebShip.CustomerReference();

                customerRef.CustomerReferenceType = WebShip.CustomerReferenceType.INVOICE_NUMBER;
                customerRef.Value = shipment.Packages[0].References.InvoiceNumber;
                customerReferences.Add(customerRef);
            }
            else if (!string.IsNullOrEmpty(shipment.References.InvoiceNumber))
            {
                WebShip.CustomerReference customerRef = new WebShip.CustomerReference();

                customerRef.CustomerReferenceType = WebShip.CustomerReferenceType.INVOICE_NUMBER;
                customerRef.Value = shipment.References.InvoiceNumber;
                customerReferences.Add(customerRef);
            }

            if (!string.IsNullOrEmpty(shipment.Sender.Department))
            {
                WebShip.CustomerReference customerRef = new WebShip.CustomerReference();

                customerRef.CustomerReferenceType = WebShip.CustomerReferenceType.DEPARTMENT_NUMBER;
                customerRef.Value = shipment.Sender.Department;
                customerReferences.Add(customerRef);
            }

            // The package level uses the property RMA, while the shipment level uses RMANumber.
            // Both are sent as RMA_ASSOCIATION.
            if (!string.IsNullOrEmpty(shipment.Packages[0].References.RMA))
            {
                WebShip.CustomerReference customerRef = new WebShip.CustomerReference();

                customerRef.CustomerReferenceType = WebShip.CustomerReferenceType.RMA_ASSOCIATION;
                customerRef.Value = shipment.Packages[0].References.RMA;
                customerReferences.Add(customerRef);
            }
            else if (!string.IsNullOrEmpty(shipment.References.RMANumber))
            {
                WebShip.CustomerReference customerRef = new WebShip.CustomerReference();

                customerRef.CustomerReferenceType = WebShip.CustomerReferenceType.RMA_ASSOCIATION;
                customerRef.Value = shipment.References.RMANumber;
                customerReferences.Add(customerRef);
            }

            // The array is assigned only when something was collected, so any existing references
            // on the line item are kept when all sources are empty. RequestedPackageLineItems[0]
            // must already exist, which needs a prior PopulatePackageLineItem call for a Shipment
            // or Return.
            if (customerReferences.Count > 0)
            {
                webShipment.RequestedPackageLineItems[0].CustomerReferences = customerReferences.ToArray();
            }
        }

        /// <summary>
        /// Chooses the source of the delivery instructions. LTL shipments use the LTL instructions
        /// string whenever it is non-empty. Other shipments use the special-service instructions
        /// object only when it exists and is enabled. In every other case DeliveryInstructions
        /// keeps its earlier value.
        /// </summary>
        private static void PopulateDeliveryInstructions(Shipment shipment, ref WebShip.RequestedShipment webShipment)
        {
            if (shipment.LTL.IsEnabled)
            {
                // Reading Length means the LTL instructions string must be non-null. An empty
                // string is skipped.
                if (shipment.LTL.SpecialServices.DeliveryInstructions.Length > 0)
                {
                    webShipment.DeliveryInstructions = shipment.LTL.SpecialServices.DeliveryInstructions;
                }
            }
            else
            {
                if (shipment.SpecialService.DeliveryInstructions != null)
                {
                    if (shipment.SpecialService.DeliveryInstructions.IsEnabled)
                    {
                        webShipment.DeliveryInstructions = shipment.SpecialService.DeliveryInstructions.Instructions;
                    }
                }
            }
        }

        /// <summary>
        /// Adds the hold-at-location special service when HALFlag is set. SpecialServicesRequested
        /// is created only when missing, so services added earlier are kept. HoldAtLocationDetail
        /// and its contact and address are rebuilt on each call. The country is always sent as
        /// "US", and LocationTypeSpecified makes the serializer include the location type.
        /// </summary>
        private static void PopulateHoldAtLocation(Shipment shipment, ref WebShip.RequestedShipment webShipment)
        {
            if (shipment.SpecialService.HoldAtLocation.HALFlag)
            {
                if (webShipment.SpecialServicesRequested == null)
                    webShipment.SpecialServicesRequested = new WebShip.ShipmentSpecialServicesRequested();

                // The service name is passed before the detail is filled. It relies on
                // SpecialServicesRequested already existing, which the check above ensures.
                AddShipmentSpecialServiceRequest("HOLD_AT_LOCATION", ref webShipment);
                webShipment.SpecialServicesRequested.HoldAtLocationDetail = new WebShip.HoldAtLocationDetail();
                webShipment.SpecialServicesRequested.HoldAtLocationDetail.LocationContactAndAddress = new WebShip.ContactAndAddress();
                webShipment.SpecialServicesRequested.HoldAtLocationDetail.LocationContactAndAddress.Contact = new WebShip.Contact();
                webShipment.SpecialServicesRequested.HoldAtLocationDetail.LocationContactAndAddress.Address = new WebShip.Address();
                webShipment.SpecialServicesRequested.HoldAtLocationDetail.LocationContactAndAddress.Contact.PersonName = shipment.SpecialService.HoldAtLocation.ContactName;

                // Only an exact empty string falls back to the recipient's phone. A null
                // PhoneString is not equal to "", so null is copied as the contact phone.
                if (shipment.SpecialService.HoldAtLocation.PhoneString != "")
                    webShipment.SpecialServicesRequested.HoldAtLocationDetail.LocationContactAndAddress.Contact.PhoneNumber = shipment.SpecialService.HoldAtLocation.PhoneString;
                else
                    webShipment.SpecialServicesRequested.HoldAtLocationDetail.LocationContactAndAddress.Contact.PhoneNumber= shipment.Recipient.Phone.Number;

                // The detail-level phone is copied from the contact phone, so it matches whichever
                // source was chosen above.
                webShipment.SpecialServicesRequested.HoldAtLocationDetail.PhoneNumber = webShipment.SpecialServicesRequested.HoldAtLocationDetail.LocationContactAndAddress.Contact.PhoneNumber;

                // Sends one street line when Address2 is null or empty, and two lines otherwise.
                // Address1 is always the first line, even when it is empty.
                if (string.IsNullOrEmpty(shipment.SpecialService.HoldAtLocation.Address2))
                {
                    webShipment.SpecialServicesRequested.HoldAtLocationDetail.LocationContactAndAddress.Address.StreetLines = new string[1];
                    webShipment.SpecialServicesRequested.HoldAtLocationDetail.LocationContactAndAddress.Address.StreetLines[0] = shipment.SpecialService.HoldAtLocation.Address1;
                }
                else
                {
                    webShipment.SpecialServicesRequested.HoldAtLocationDetail.LocationContactAndAddress.Address.StreetLines = new string[2];
                    webShipment.SpecialServicesRequested.HoldAtLocationDetail.LocationContactAndAddress.Address.StreetLines[0] = shipment.SpecialService.HoldAtLocation.Address1;
                    webShipment.SpecialServicesRequested.HoldAtLocationDetail.LocationContactAndAddress.Address.StreetLines[1] = shipment.SpecialService.HoldAtLocation.Address2;
                }

                webShipment.SpecialServicesRequested.HoldAtLocationDetail.LocationContactAndAddress.Address.City = shipment.SpecialService.HoldAtLocation.City;
                webShipment.SpecialServicesRequested.HoldAtLocationDetail.LocationContactAndAddress.Address.StateOrProvinceCode = shipment.SpecialService.HoldAtLocation.State;
                webShipment.SpecialServicesRequested.HoldAtLocationDetail.LocationContactAndAddress.Address.PostalCode = shipment.SpecialService.HoldAtLocation.Zip;
                webShipment.SpecialServicesRequested.HoldAtLocationDetail.LocationContactAndAddress.Address.CountryCode = "US";

                webShipment.SpecialServicesRequested.HoldAtLocationDetail.LocationType = shipment.SpecialService.HoldAtLocation.LocationType.ToWebLocationType();
                webShipment.SpecialServicesRequested.HoldAtLocationDetail.LocationId = shipment.SpecialService.HoldAtLocation.LocationID;
                webShipment.SpecialServicesRequested.HoldAtLocationDetail.LocationTypeSpecified = true;
            }
        }

        /// <summary>
        /// Appends one maskable data type to the customer-specified label detail. It does so only
        /// when LabelSpecification and CustomerSpecifiedDetail both already exist; otherwise the
        /// request is left unchanged. The current MaskedData array is copied into a list, the item
        /// is added and the result is written back. Duplicates are not checked, so adding the same
        /// item twice gives two entries.
        /// </summary>
        private static void AddMaskedData(WebShip.LabelMaskableDataType maskedDataItem, ref WebShip.RequestedShipment webShipment)
        {
            List<WebShip.LabelMaskableDataType> maskedDatas = new List<WebShip.LabelMaskableDataType>();
            // Every exception is swallowed. If MaskedData is null, the list starts empty.
            try
            {
                //If DTCCR Label has been requested
                if (webShipment.LabelSpecification != null && webShipment.LabelSpecification.CustomerSpecifiedDetail != null)
                {
                    // obtain the existing list
                    if (webShipment.LabelSpecification.CustomerSpecifiedDetail.MaskedData != null)
                        maskedDatas = webShipment.LabelSpecification.CustomerSpecifiedDetail.MaskedData.ToList();

                    // add the new item
                    maskedDatas.Add(maskedDataItem);
                    if (webShipment.LabelSpecification == null)
                    {
                        webShipment.LabelSpecification = new WebShip.LabelSpecification();
                    }

                    if (webShipment.LabelSpecification.CustomerSpecifiedDetail == null)
                    {
                        webShipment.LabelSpecification.CustomerSpecifiedDetail = new WebShip.CustomerSpecifiedLabelDetail();
                    }
                    // ToArray makes a new array on each call, so a reference to the old MaskedData
                    // array does not see the added item.
                    webShipment.LabelSpecification.CustomerSpecifiedDetail.MaskedData = maskedDatas.ToArray();
                }
            }
            catch
            {
            }
        }

        #endregion
    }
}
