/*
 * Maps the internal Shipment and Sender models onto the web service RequestedShipment. It fills in
 * the shipper, the recipient, the printed label origin, the ship date flags, the insured value,
 * the total weight, special services and freight payments. Each static helper takes the request by
 * ref and writes into it directly. Some helpers depend on earlier steps: PopulateShipper needs
 * LabelSpecification to exist already, and PopulateShipmentWeight reads the first entry in
 * RequestedPackageLineItems. The insured value and weight come from the class's static
 * _declaredValue and _totalWeight fields rather than from the shipment argument.
 */
using PriraVik.BusinessObjects;
using PriraVik.BusinessObjects.Shipping;
using System;
using System.Collections.Generic;
using System.Linq;
using RequestedPackageLineItem = PriraVik.Shipping.WebServices.Labels.WebShip.RequestedPackageLineItem;
using RequestedShipment = PriraVik.Shipping.WebServices.Labels.WebShip.RequestedShipment;

namespace PriraVik.Shipping.WebServices.Labels.WebServicesConversion
{
    public partial class ShipmentConversion
    {
        /// <summary>
        /// Appends serviceType to the shipment-level special service list and leaves any codes
        /// already there in place. The list is a plain array, so it is copied to a List, extended
        /// and written back as a new array on each call. Adding the same code twice keeps a single
        /// entry, because Contains uses ordinal string equality; codes that differ only in case are
        /// both kept.
        /// </summary>
        private static void AddShipmentSpecialServiceRequest(string serviceType, ref RequestedShipment webShipment)
        {
            List<string> shipmentSpecialServiceTypeList = new List<string>();
            // The container and an empty array are created when missing, so the ToList call below
            // never runs on null.
            if (webShipment.SpecialServicesRequested == null) webShipment.SpecialServicesRequested = new WebShip.ShipmentSpecialServicesRequested();
            if (webShipment.SpecialServicesRequested.SpecialServiceTypes == null) webShipment.SpecialServicesRequested.SpecialServiceTypes = new string[0];
            shipmentSpecialServiceTypeList = webShipment.SpecialServicesRequested.SpecialServiceTypes.ToList();
            if (!shipmentSpecialServiceTypeList.Contains(serviceType))
            {
                shipmentSpecialServiceTypeList.Add(serviceType);
            }
            webShipment.SpecialServicesRequested.SpecialServiceTypes = shipmentSpecialServiceTypeList.ToArray();

        }
        
        /// <summary>
        /// Package-level counterpart of AddShipmentSpecialServiceRequest, with the same
        /// create-if-null, skip-duplicates and rebuild-the-array steps, applied to one package line
        /// item.
        /// </summary>
        private static void AddPackageSpecialServiceRequest(string serviceType, ref RequestedPackageLineItem webPackage)
        {
            List<string> packageSpecialServiceTypeList = new List<string>();
            if (webPackage.SpecialServicesRequested == null) webPackage.SpecialServicesRequested = new WebShip.PackageSpecialServicesRequested();            
            if (webPackage.SpecialServicesRequested.SpecialServiceTypes == null) webPackage.SpecialServicesRequested.SpecialServiceTypes = new string[0];
            packageSpecialServiceTypeList = webPackage.SpecialServicesRequested.SpecialServiceTypes.ToList();
            
            if (!packageSpecialServiceTypeList.Contains(serviceType))
            {
                packageSpecialServiceTypeList.Add(serviceType);
            }
            webPackage.SpecialServicesRequested.SpecialServiceTypes = packageSpecialServiceTypeList.ToArray();
        }
        
        /// <summary>
        /// Builds the Shipper party and, when an alternate return address is enabled, the printed
        /// label origin. The Shipper party and Contact are always replaced, so values set before
        /// this call are lost. A return shipment takes its shipper from shipment.Returns.Sender,
        /// and every other type takes it from shipment.Sender.
        /// </summary>
        private static void PopulateShipper(Shipment shipment, ref RequestedShipment webShipment, Sender sender)
        {
            webShipment.Shipper = new WebShip.Party();
            webShipment.Shipper.Contact = new WebShip.Contact();
            
            if (shipment.AlternateReturnAddress.IsEnabled == true)
            {
                // LabelSpecification itself is not created here, so it must already be set
                // whenever the alternate return address is enabled.
                webShipment.LabelSpecification.PrintedLabelOrigin = new WebShip.ContactAndAddress();
                webShipment.LabelSpecification.PrintedLabelOrigin.Contact = new WebShip.Contact();
                webShipment.LabelSpecification.PrintedLabelOrigin.Address = new WebShip.Address();

                webShipment.LabelSpecification.PrintedLabelOrigin.Contact.PersonName = shipment.AlternateReturnAddress.ContactName;
                webShipment.LabelSpecification.PrintedLabelOrigin.Contact.CompanyName = shipment.AlternateReturnAddress.CompanyName;
                webShipment.LabelSpecification.PrintedLabelOrigin.Contact.PhoneNumber = shipment.AlternateReturnAddress.Phone.Number;
                webShipment.LabelSpecification.PrintedLabelOrigin.Contact.PhoneExtension = shipment.AlternateReturnAddress.Phone.Extension;
                webShipment.LabelSpecification.PrintedLabelOrigin.Address.City = shipment.AlternateReturnAddress.City;
                webShipment.LabelSpecification.PrintedLabelOrigin.Address.StateOrProvinceCode = shipment.AlternateReturnAddress.State;
                webShipment.LabelSpecification.PrintedLabelOrigin.Address.PostalCode = shipment.AlternateReturnAddress.Zip;
                webShipment.LabelSpecification.PrintedLabelOrigin.Address.CountryCode = shipment.AlternateReturnAddress.Country;
                
                // A null or empty Address2 gives a one-line street array. For example, Address1 "5
                // Elm Rd" with Address2 "" gives ["5 Elm Rd"]; adding Address2 "Unit 3" gives ["5
                // Elm Rd", "Unit 3"].
                if (string.IsNullOrEmpty(shipment.AlternateReturnAddress.Address2))
                {
                    webShipment.LabelSpecification.PrintedLabelOrigin.Address.StreetLines = new string[1];
                    webShipment.LabelSpecification.PrintedLabelOrigin.Address.StreetLines[0] = shipment.AlternateReturnAddress.Address1;
                }
                else
                {
                    webShipment.LabelSpecification.PrintedLabelOrigin.Address.StreetLines = new string[2];
                    webShipment.LabelSpecification.PrintedLabelOrigin.Address.StreetLines[0] = shipment.AlternateReturnAddress.Address1;
                    webShipment.LabelSpecification.PrintedLabelOrigin.Address.StreetLines[1] = shipment.AlternateReturnAddress.Address2;
                }
            }
            
            if (shipment.ShipmentType != ShipmentType.Return)
            {
                // Every condition must hold. Because && short-circuits, AdditionalAccounts[0] is
                // only read after Count > 0 has passed, so an empty account list falls to the else
                // branch instead of throwing.
                if (shipment.LTL.IsEnabled == true && sender.AlternateMailingAddress.Enabled==true && sender.AdditionalAccounts.Count > 0 && sender.AdditionalAccounts[0].ShippingAddress.City != "" && sender.AdditionalAccounts[0].ShippingAddress.State != "" && sender.AdditionalAccounts[0].ShippingAddress.PostalCode != "")
                {
                    webShipment.Shipper.Contact.PersonName = shipment.Sender.ContactName;
                    webShipment.Shipper.Contact.CompanyName = shipment.Sender.CompanyName;
                    webShipment.Shipper.Contact.PhoneNumber = shipment.Sender.Phone.Number;
                    webShipment.Shipper.Contact.PhoneExtension = shipment.Sender.Phone.Extension;
                    webShipment.Shipper.Address = new WebShip.Address();
                    webShipment.Shipper.Address.City = shipment.Sender.City;
                    webShipment.Shipper.Address.StateOrProvinceCode = shipment.Sender.State;
                    webShipment.Shipper.Address.PostalCode = shipment.Sender.Zip;
                    webShipment.Shipper.Address.CountryCode = shipment.Sender.Country;
                    // The array length comes from AddressLines.Count, but it is filled only with
                    // the trimmed, non-blank Address1 and Address2. Slots past the filled lines
                    // stay null. AddressLines.Count must be at least the number of non-blank
                    // lines, and Address1 and Address2 must be non-null for Trim to work.
                    webShipment.Shipper.Address.StreetLines = new string[shipment.Sender.AddressLines.Count];
                    List<string> addressLines = new List<string>();
                    // Blank lines are dropped and the rest are trimmed. For example, Address1 "
                    // 12 Main St " with Address2 "   " fills only StreetLines[0] with "12 Main
                    // St".
                    if (shipment.Sender.Address1.Trim() != "")
                    {
                        addressLines.Add(shipment.Sender.Address1.Trim());
                    }
                    if (shipment.Sender.Address2.Trim() != "")
                    {
                        addressLines.Add(shipment.Sender.Address2.Trim());
                    }
                    for (int a = 0; a < addressLines.Count; a++)
                    {
                        webShipment.Shipper.Address.StreetLines[a] = addressLines[a];
                    }
                }
                else
                {
                    // Same fields as the branch above, but the street lines are copied from
                    // AddressLines as they are, with no trimming or filtering.
                    webShipment.Shipper.Contact.PersonName = shipment.Sender.ContactName;
                    webShipment.Shipper.Contact.CompanyName = shipment.Sender.CompanyName;
                    webShipment.Shipper.Contact.PhoneNumber = shipment.Sender.Phone.Number;
                    webShipment.Shipper.Contact.PhoneExtension = shipment.Sender.Phone.Extension;
                    webShipment.Shipper.Address = new WebShip.Address();
                    webShipment.Shipper.Address.City = shipment.Sender.City;
                    webShipment.Shipper.Address.StateOrProvinceCode = shipment.Sender.State;
                    webShipment.Shipper.Address.PostalCode = shipment.Sender.Zip;
                    webShipment.Shipper.Address.CountryCode = shipment.Sender.Country;
                    webShipment.Shipper.Address.StreetLines = new string[shipment.Sender.AddressLines.Count];
                    for (int a = 0; a < shipment.Sender.AddressLines.Count; a++)
                    {
                        webShipment.Shipper.Address.StreetLines[a] = shipment.Sender.AddressLines[a];
                    }
                }
            }
            else
            {
                // For a return shipment, the party in shipment.Returns.Sender is the one sent as
                // the shipper.
                webShipment.Shipper.Contact.PersonName = shipment.Returns.Sender.ContactName;
                webShipment.Shipper.Contact.CompanyName = shipment.Returns.Sender.CompanyName;
                webShipment.Shipper.Contact.PhoneNumber = shipment.Returns.Sender.Phone.Number;
                webShipment.Shipper.Contact.PhoneExtension = shipment.Returns.Sender.Phone.Extension;
                webShipment.Shipper.Address = new WebShip.Address();
                webShipment.Shipper.Address.City = shipment.Returns.Sender.City;
                webShipment.Shipper.Address.StateOrProvinceCode = shipment.Returns.Sender.State;
                webShipment.Shipper.Address.PostalCode = shipment.Returns.Sender.Zip;
                webShipment.Shipper.Address.CountryCode = shipment.Returns.Sender.Country;
                webShipment.Shipper.Address.StreetLines = new string[shipment.Returns.Sender.AddressLines.Count];
                for (int a = 0; a < shipment.Returns.Sender.AddressLines.Count; a++)
                {
                    webShipment.Shipper.Address.StreetLines[a] = shipment.Returns.Sender.AddressLines[a];
                }
            }
        }

        /// <summary>
        /// Sets the ship timestamp and, for a future calendar day, replaces the processing options
        /// with a list that holds only FUTURE_DAY_SHIPMENT. A date of today or in the past leaves
        /// ProcessingOptionsRequested unchanged.
        /// </summary>
        private static void PopulateShipmentProcessingoptions(Shipment shipment, ref RequestedShipment webShipment)
        {
            webShipment.ShipTimestamp = shipment.ShipDate;
            List<WebShip.ShipmentProcessingOptionType> list = new List<WebShip.ShipmentProcessingOptionType>();
            // The difference is taken between the dates alone, so the time of day does not count.
            // Example: a ship date of tomorrow at any hour gives 1 day, which marks the shipment
            // as future-day. A date of today gives 0, so nothing is added.
            int shpDay = Convert.ToInt32((shipment.ShipDate.Date - DateTime.Now.Date).TotalDays);
            if (shpDay > 0)
            {
                list.Add(WebShip.ShipmentProcessingOptionType.FUTURE_DAY_SHIPMENT);
                AddShipmentProcessingOptions(list, ref webShipment);
            }

        }
        /// <summary>
        /// Like PopulateShipmentProcessingoptions, but it flags a future ship date through the
        /// special service list instead of the processing options. It also measures the difference
        /// on full timestamps, not on dates alone.
        /// </summary>
        private static void PopulateShipDate(Shipment shipment, ref RequestedShipment webShipment)
        {
            webShipment.ShipTimestamp = shipment.ShipDate;
            // Convert.ToInt32 rounds to the nearest whole number and sends ties to even, so a gap
            // of 0.5 days or less gives 0. For example, shipping at midnight when it is 20:00 now
            // is 4 hours, about 0.17 days, giving 0 and no flag, while 15 hours (0.625 days) gives
            // 1 and adds the flag.
            int shpDay = Convert.ToInt32((shipment.ShipDate - DateTime.Now).TotalDays);
            if (shpDay > 0)
            {
                AddShipmentSpecialServiceRequest("FUTURE_DAY_SHIPMENT", ref webShipment);
            }
        }

        /// <summary>
        /// Overwrites Options with the given list rather than merging, so options set by an earlier
        /// call are dropped. Only the container is reused when it already exists.
        /// </summary>
        private static void AddShipmentProcessingOptions(List<WebShip.ShipmentProcessingOptionType> options, ref RequestedShipment webShipment)
        {
            if (webShipment.ProcessingOptionsRequested == null) webShipment.ProcessingOptionsRequested = new WebShip.ShipmentProcessingOptionsRequested();
            webShipment.ProcessingOptionsRequested.Options = options.ToArray();
        }
        /// <summary>
        /// Builds the Recipient party, always replacing any existing one. A return shipment uses
        /// shipment.Returns.Recipient, and every other type uses shipment.Recipient. In both cases
        /// the street lines are copied in order, with the same count and no trimming.
        /// </summary>
        private static void PopulateRecipient(Shipment shipment, ref RequestedShipment webShipment)
        {
            if (shipment.ShipmentType != ShipmentType.Return)
            {                
                webShipment.Recipient = new WebShip.Party();
                webShipment.Recipient.Contact = new WebShip.Contact();
                webShipment.Recipient.Contact.PersonName = shipment.Recipient.ContactName;
                webShipment.Recipient.Contact.CompanyName = shipment.Recipient.CompanyName;
                webShipment.Recipient.Contact.PhoneNumber = shipment.Recipient.Phone.Number;
                webShipment.Recipient.Contact.PhoneExtension = shipment.Recipient.Phone.Extension;
                webShipment.Recipient.Address = new WebShip.Address();
                webShipment.Recipient.Address.City = shipment.Recipient.City;
                webShipment.Recipient.Address.StateOrProvinceCode = shipment.Recipient.State;
                webShipment.Recipient.Address.PostalCode = shipment.Recipient.Zip;
                webShipment.Recipient.Address.CountryCode = shipment.Recipient.Country;                

                webShipment.Recipient.Address.StreetLines = new string[shipment.Recipient.AddressLines.Count];
                for (int a = 0; a < shipment.Recipient.AddressLines.Count; a++)
                {
                    webShipment.Recipient.Address.StreetLines[a] = shipment.Recipient.AddressLines[a];
                }
                // ResidentialSpecified is set to true so that Residential counts as set even when
                // its value is false.
                webShipment.Recipient.Address.Residential = shipment.Recipient.Residential;
                webShipment.Recipient.Address.ResidentialSpecified = true;
            }
            else
            {
                webShipment.Recipient = new WebShip.Party();
                webShipment.Recipient.Contact = new WebShip.Contact();                    
                webShipment.Recipient.Contact.PersonName = shipment.Returns.Recipient.ContactName;
                webShipment.Recipient.Contact.CompanyName = shipment.Returns.Recipient.CompanyName;
                webShipment.Recipient.Contact.PhoneNumber = shipment.Returns.Recipient.Phone.Number;
                webShipment.Recipient.Contact.PhoneExtension = shipment.Returns.Recipient.Phone.Extension;
                webShipment.Recipient.Address = new WebShip.Address();
                webShipment.Recipient.Address.City = shipment.Returns.Recipient.City;
                webShipment.Recipient.Address.StateOrProvinceCode = shipment.Returns.Recipient.State;
                webShipment.Recipient.Address.PostalCode = shipment.Returns.Recipient.Zip;
                webShipment.Recipient.Address.CountryCode = shipment.Returns.Recipient.Country;
                webShipment.Recipient.Address.StreetLines = new string[shipment.Returns.Recipient.AddressLines.Count];
                for (int a = 0; a < shipment.Returns.Recipient.AddressLines.Count; a++)
                {
                    webShipment.Recipient.Address.StreetLines[a] = shipment.Returns.Recipient.AddressLines[a];
                }
                webShipment.Recipient.Address.Residential = shipment.Returns.Recipient.Residential;
                webShipment.Recipient.Address.ResidentialSpecified = true;
            }
        }

        /// <summary>
        /// Sets the total insured value only when _declaredValue is above zero; at zero or below,
        /// TotalInsuredValue is left as it was. An existing Money object is reused. The currency
        /// comes from the first package's declared value, so Packages must hold at least one item
        /// with SpecialServices.DeclaredValue set.
        /// </summary>
        private static void PopulateShipmentTotalInsuredValue(Shipment shipment, ref RequestedShipment webShipment)
        {
            if (_declaredValue > 0.0M)
            {                
                if (webShipment.TotalInsuredValue == null) webShipment.TotalInsuredValue = new WebShip.Money();
                webShipment.TotalInsuredValue.Amount = _declaredValue;
                webShipment.TotalInsuredValue.Currency = shipment.Packages[0].SpecialServices.DeclaredValue.Currency.ToString();
            }
        }

        /// <summary>
        /// LTL shipments get no total weight from this method. Otherwise TotalWeight is always
        /// replaced with _totalWeight, in the units of the first package line item. The package
        /// line items must already be filled in, with a Weight on the first one.
        /// </summary>
        private static void PopulateShipmentWeight(Shipment shipment, ref RequestedShipment webShipment)
        {
            if (!shipment.LTL.IsEnabled)
            {
                webShipment.TotalWeight = new WebShip.Weight();
                webShipment.TotalWeight.Value = _totalWeight;
                webShipment.TotalWeight.Units = webShipment.RequestedPackageLineItems[0].Weight.Units;
            }
        }

        /// <summary>
        /// Appends one payment to the freight special service payments, creating
        /// FreightShipmentDetail and the array when they are null. Unlike the special service
        /// helpers, there is no duplicate check, so adding the same payment twice gives two
        /// entries.
        /// </summary>
        private static void AddFreightSpecialServicePayment(WebShip.FreightSpecialServicePayment specialServicePayment, ref RequestedShipment webShipment)
        {
            List<WebShip.FreightSpecialServicePayment> payments = new List<WebShip.FreightSpecialServicePayment>();
            if (webShipment.FreightShipmentDetail == null)
            {
                webShipment.FreightShipmentDetail = new WebShip.FreightShipmentDetail();
            }
            if (webShipment.FreightShipmentDetail.SpecialServicePayments == null)
            {
                webShipment.FreightShipmentDetail.SpecialServicePayments = new WebShip.FreightSpecialServicePayment[0];
            }
            // Skipping ToList on an empty array gives the same result as converting it, since the
            // new list starts empty either way.
            if (webShipment.FreightShipmentDetail.SpecialServicePayments.Length != 0)
            {
                payments = webShipment.FreightShipmentDetail.SpecialServicePayments.ToList();
            }
            payments.Add(specialServicePayment);
            webShipment.FreightShipmentDetail.SpecialServicePayments = payments.ToArray();
        } 
    }
}
