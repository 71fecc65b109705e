/*
 * Maps a business shipment's customs, home-delivery and hazardous-materials settings onto the
 * web-service shipment request and its package line items. Each method fills only the parts it has
 * data for, creating nested request objects when they are still null so that fields written
 * earlier stay in place. Lists such as SpecialServiceTypes and Options are fixed-size arrays, so
 * they are copied to a List, extended and written back as a new array. PopulateHazMatShipment
 * drives the hazardous-materials path: it converts every package first, then merges the
 * shipment-level options into each package's Options.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace PriraVik.Shipping.WebServices.Labels.WebServicesConversion
{
    public partial class ShipmentConversion
    {
        /// <summary>
        /// Appends one special service type to the shipment request. SpecialServicesRequested is
        /// dereferenced without a null check, so the caller must create it first. A null type array
        /// starts an empty list. The method does not look for an existing entry, so adding the same
        /// type twice gives two entries.
        /// </summary>
        private static void AddShipmentSpecialServiceType(ref PriraVik.Shipping.WebServices.Labels.WebShip.RequestedShipment webShipment, string specialServiceType)
        {
            List<string> arrSpecialServices = new List<string>();
            if (webShipment.SpecialServicesRequested.SpecialServiceTypes != null)
            {
                arrSpecialServices = webShipment.SpecialServicesRequested.SpecialServiceTypes.ToList();
            }
            arrSpecialServices.Add(specialServiceType);
            // The array is rebuilt from the list because arrays cannot grow. For example, an
            // existing ["A"] plus "B" becomes a new array ["A","B"].
            webShipment.SpecialServicesRequested.SpecialServiceTypes = arrSpecialServices.ToArray();
        }
        /// <summary>
        /// Fills customs clearance for international shipments only; domestic shipments return with
        /// nothing changed. The importer-of-record fields are written only when ImporterOfRecord is
        /// set and enabled; the other customs fields, including the duties payment and the customs
        /// value, are written whether or not ImporterOfRecord is set.
        /// </summary>
        private static void PopulateCustomsClearanceDetail(PriraVik.BusinessObjects.Shipping.Shipment shipment, ref PriraVik.Shipping.WebServices.Labels.WebShip.RequestedShipment webShipment)
        {
            // Domestic shipments leave CustomsClearanceDetail exactly as it was; every step below
            // needs International enabled.
            if (!shipment.International.IsEnabled)
                return;
            {
                if (shipment.SpecialService.ImporterOfRecord != null && shipment.SpecialService.ImporterOfRecord.IsEnabled)
                {
                    // CustomsClearanceDetail is created only when null, so fields an earlier block
                    // wrote are kept. ImporterOfRecord itself is replaced with a new Party on each
                    // call.
                    if (webShipment.CustomsClearanceDetail == null) webShipment.CustomsClearanceDetail = new WebShip.CustomsClearanceDetail();
                    webShipment.CustomsClearanceDetail.ImporterOfRecord = new WebShip.Party();
                    webShipment.CustomsClearanceDetail.ImporterOfRecord.AccountNumber = shipment.SpecialService.ImporterOfRecord.AccountNumber;
                    webShipment.CustomsClearanceDetail.ImporterOfRecord.Contact = new WebShip.Contact();
                    webShipment.CustomsClearanceDetail.ImporterOfRecord.Contact.PersonName = shipment.SpecialService.ImporterOfRecord.ContactName;
                    // Phone must be non-null here, because its Number is read directly.
                    webShipment.CustomsClearanceDetail.ImporterOfRecord.Contact.PhoneNumber = shipment.SpecialService.ImporterOfRecord.Phone.Number;
                    webShipment.CustomsClearanceDetail.ImporterOfRecord.Contact.CompanyName = shipment.SpecialService.ImporterOfRecord.CompanyName;
                    webShipment.CustomsClearanceDetail.ImporterOfRecord.Address = new WebShip.Address();
                    webShipment.CustomsClearanceDetail.ImporterOfRecord.Address.City = shipment.SpecialService.ImporterOfRecord.City;
                    webShipment.CustomsClearanceDetail.ImporterOfRecord.Address.CountryCode = shipment.SpecialService.ImporterOfRecord.Country;
                    webShipment.CustomsClearanceDetail.ImporterOfRecord.Address.PostalCode = shipment.SpecialService.ImporterOfRecord.Zip;
                    // With ResidentialSpecified false, the Residential flag is left out of the
                    // request.
                    webShipment.CustomsClearanceDetail.ImporterOfRecord.Address.ResidentialSpecified = false;
                    webShipment.CustomsClearanceDetail.ImporterOfRecord.Address.StateOrProvinceCode = shipment.SpecialService.ImporterOfRecord.State;
                    // There are always two street lines. Address2 is copied as it is, even when it
                    // is empty.
                    webShipment.CustomsClearanceDetail.ImporterOfRecord.Address.StreetLines = new string[2];
                    webShipment.CustomsClearanceDetail.ImporterOfRecord.Address.StreetLines[0] = shipment.SpecialService.ImporterOfRecord.Address1;
                    webShipment.CustomsClearanceDetail.ImporterOfRecord.Address.StreetLines[1] = shipment.SpecialService.ImporterOfRecord.Address2;
                    // A single TIN is sent, typed BUSINESS_NATIONAL whatever the importer's
                    // country.
                    webShipment.CustomsClearanceDetail.ImporterOfRecord.Tins = new WebShip.TaxpayerIdentification[1];
                    webShipment.CustomsClearanceDetail.ImporterOfRecord.Tins[0] = new WebShip.TaxpayerIdentification();
                    webShipment.CustomsClearanceDetail.ImporterOfRecord.Tins[0].Number = shipment.SpecialService.ImporterOfRecord.TaxID;
                    webShipment.CustomsClearanceDetail.ImporterOfRecord.Tins[0].TinType = WebShip.TinType.BUSINESS_NATIONAL;

                    // The same tax ID is also put on the recipient, replacing any TINs it already
                    // had. Recipient must already be set on the request, or this line throws.
                    webShipment.Recipient.Tins = new WebShip.TaxpayerIdentification[1];
                    webShipment.Recipient.Tins[0] = new WebShip.TaxpayerIdentification();
                    webShipment.Recipient.Tins[0].Number = shipment.SpecialService.ImporterOfRecord.TaxID;
                    webShipment.Recipient.Tins[0].TinType = WebShip.TinType.BUSINESS_NATIONAL;
                }
                // B13A export data is written only for Canadian senders, and only when a filing
                // option other than NONE is chosen.
                if (shipment.Sender.Country == "CA")
                {
                    if (shipment.International.B13a.FilingOptions != BusinessObjects.Shipping.B13AFilingOptions.NONE)
                    {
                        if (webShipment.CustomsClearanceDetail == null) webShipment.CustomsClearanceDetail = new WebShip.CustomsClearanceDetail();
                        if (webShipment.CustomsClearanceDetail.ExportDetail == null) webShipment.CustomsClearanceDetail.ExportDetail = new WebShip.ExportDetail();
                        // The Specified flag must be set with the enum value; without it the
                        // filing option is not sent.
                        webShipment.CustomsClearanceDetail.ExportDetail.B13AFilingOption = shipment.International.B13a.FilingOptions.ToWebFilingOptions();
                        webShipment.CustomsClearanceDetail.ExportDetail.B13AFilingOptionSpecified = true;
                        // An empty statement or permit number is skipped, so no empty value is
                        // written. A non-empty value is copied.
                        if (shipment.International.B13a.ExportStatementData != "")
                            webShipment.CustomsClearanceDetail.ExportDetail.ExportComplianceStatement = shipment.International.B13a.ExportStatementData;
                        if (shipment.International.B13a.ExportPermitNumber != "")
                            webShipment.CustomsClearanceDetail.ExportDetail.PermitNumber = shipment.International.B13a.ExportPermitNumber;
                    }
                }
                // This block runs after the B13A block and writes the same
                // ExportComplianceStatement. When both conditions hold, for example a CA sender
                // whose return recipient is in the US with a non-deemed filing type, the AES
                // citation replaces the B13A statement.
                if (shipment.Sender.Country == "US" || shipment.Returns.Recipient.Country == "US")
                {
                    // For deemed exports the statement is the mapped FTR exemption. With exemption
                    // NONE nothing is written, and any statement set earlier stays.
                    if (shipment.International.EEI.EEIFilingType == BusinessObjects.Shipping.SEDEEIFilingType.DEEMED_EXPORT)
                    {
                        if (shipment.International.EEI.FTRExemptionType != BusinessObjects.Shipping.FTRExemptionTypes.NONE)
                        {
                            if (webShipment.CustomsClearanceDetail == null) webShipment.CustomsClearanceDetail = new WebShip.CustomsClearanceDetail();
                            if (webShipment.CustomsClearanceDetail.ExportDetail == null) webShipment.CustomsClearanceDetail.ExportDetail = new WebShip.ExportDetail();
                            webShipment.CustomsClearanceDetail.ExportDetail.ExportComplianceStatement = shipment.International.EEI.FTRExemptionType.ToWebExportComplianceStatement();
                        }
                    }
                    else
                    {
                        //AES Number or citation
                        if (webShipment.CustomsClearanceDetail == null) webShipment.CustomsClearanceDetail = new WebShip.CustomsClearanceDetail();
                        if (webShipment.CustomsClearanceDetail.ExportDetail == null) webShipment.CustomsClearanceDetail.ExportDetail = new WebShip.ExportDetail();
                        // For every other filing type the AES citation is copied as it is, even
                        // when it is empty.
                        webShipment.CustomsClearanceDetail.ExportDetail.ExportComplianceStatement = shipment.International.EEI.AESCitationNumber;
                    }
                }

                // Terms of sale NONE writes nothing; any other value is mapped to the web enum.
                if (shipment.International.CommercialInvoice.TermsOfSale != BusinessObjects.Shipping.TermsOfSale.NONE)
                {
                    if (webShipment.CustomsClearanceDetail == null) webShipment.CustomsClearanceDetail = new WebShip.CustomsClearanceDetail();
                    if (webShipment.CustomsClearanceDetail.CommercialInvoice == null) webShipment.CustomsClearanceDetail.CommercialInvoice = new WebShip.CommercialInvoice();
                    webShipment.CustomsClearanceDetail.CommercialInvoice.TermsOfSale = shipment.International.CommercialInvoice.TermsOfSale.ToWebTermsOfSale();
                }
                //Commercial Invoice specific fields
                if (shipment.International.CommercialInvoice.PurposeOfShipment != BusinessObjects.Shipping.CIPurposeOfShipment.NONE)
                {
                    if(webShipment.CustomsClearanceDetail == null) webShipment.CustomsClearanceDetail = new WebShip.CustomsClearanceDetail();
                    if (webShipment.CustomsClearanceDetail.CommercialInvoice == null) webShipment.CustomsClearanceDetail.CommercialInvoice = new WebShip.CommercialInvoice();
                    webShipment.CustomsClearanceDetail.CommercialInvoice.Purpose = shipment.International.CommercialInvoice.PurposeOfShipment.ToWebPurpose();
                    // PurposeSpecified is set with Purpose so that the enum value is sent.
                    webShipment.CustomsClearanceDetail.CommercialInvoice.PurposeSpecified = true;
                }
                // Each charge is written only when it is strictly positive, so zero or negative
                // amounts are left out. All three charges take the currency of TotalCustomsValue,
                // so they always share the customs value's currency.
                if(shipment.International.CommercialInvoice.FreightCharge > 0)
                {
                    if(webShipment.CustomsClearanceDetail == null) webShipment.CustomsClearanceDetail = new WebShip.CustomsClearanceDetail();
                    if (webShipment.CustomsClearanceDetail.CommercialInvoice == null) webShipment.CustomsClearanceDetail.CommercialInvoice = new WebShip.CommercialInvoice();
                    webShipment.CustomsClearanceDetail.CommercialInvoice.FreightCharge = new WebShip.Money();
                    webShipment.CustomsClearanceDetail.CommercialInvoice.FreightCharge.Amount = shipment.International.CommercialInvoice.FreightCharge;
                    webShipment.CustomsClearanceDetail.CommercialInvoice.FreightCharge.Currency = shipment.International.TotalCustomsValue.Currency.ToString();
                }
                if(shipment.International.CommercialInvoice.InsuranceCharge > 0)
                {
                    if(webShipment.CustomsClearanceDetail == null) webShipment.CustomsClearanceDetail = new WebShip.CustomsClearanceDetail();
                    // Insurance is placed on CustomsClearanceDetail itself, not on the commercial
                    // invoice, so no CommercialInvoice needs to be created here.
                    webShipment.CustomsClearanceDetail.InsuranceCharges = new WebShip.Money();
                    webShipment.CustomsClearanceDetail.InsuranceCharges.Amount = shipment.International.CommercialInvoice.InsuranceCharge;
                    webShipment.CustomsClearanceDetail.InsuranceCharges.Currency = shipment.International.TotalCustomsValue.Currency.ToString();
                }
                if(shipment.International.CommercialInvoice.MiscellaneousCharge > 0)
                {
                    if(webShipment.CustomsClearanceDetail == null) webShipment.CustomsClearanceDetail = new WebShip.CustomsClearanceDetail();
                    if (webShipment.CustomsClearanceDetail.CommercialInvoice == null) webShipment.CustomsClearanceDetail.CommercialInvoice = new WebShip.CommercialInvoice();
                    webShipment.CustomsClearanceDetail.CommercialInvoice.TaxesOrMiscellaneousCharge = new WebShip.Money();
                    webShipment.CustomsClearanceDetail.CommercialInvoice.TaxesOrMiscellaneousCharge.Amount = shipment.International.CommercialInvoice.MiscellaneousCharge;
                    webShipment.CustomsClearanceDetail.CommercialInvoice.TaxesOrMiscellaneousCharge.Currency = shipment.International.TotalCustomsValue.Currency.ToString();
                }
                // Comments keep the order 1, 2, 3, and null or empty ones are dropped. For
                // example, with only Comment1 and Comment3 set, the array is [Comment1, Comment3].
                List<string> arrComments = new List<string>();
                if (!string.IsNullOrEmpty(shipment.International.CommercialInvoice.Comment1))
                {
                    arrComments.Add(shipment.International.CommercialInvoice.Comment1);
                }
                if (!string.IsNullOrEmpty(shipment.International.CommercialInvoice.Comment2))
                {
                    arrComments.Add(shipment.International.CommercialInvoice.Comment2);
                }
                if (!string.IsNullOrEmpty(shipment.International.CommercialInvoice.Comment3))
                {
                    arrComments.Add(shipment.International.CommercialInvoice.Comment3);
                }

                // The comments array is written only when at least one comment exists, and it
                // replaces any earlier array.
                if (arrComments.Count > 0)
                {
                    if (webShipment.CustomsClearanceDetail == null) webShipment.CustomsClearanceDetail = new WebShip.CustomsClearanceDetail();
                    if (webShipment.CustomsClearanceDetail.CommercialInvoice == null) webShipment.CustomsClearanceDetail.CommercialInvoice = new WebShip.CommercialInvoice();
                    webShipment.CustomsClearanceDetail.CommercialInvoice.Comments = arrComments.ToArray();
                }

                // Only a true value is sent. False leaves both the field and its Specified flag
                // untouched.
                if(shipment.International.PartiesRelated)
                {
                    if(webShipment.CustomsClearanceDetail == null) webShipment.CustomsClearanceDetail = new WebShip.CustomsClearanceDetail();
                    webShipment.CustomsClearanceDetail.PartiesToTransactionAreRelated = shipment.International.PartiesRelated;
                    webShipment.CustomsClearanceDetail.PartiesToTransactionAreRelatedSpecified = true;
                }
                //ENDCommercial Invoice
                if (webShipment.CustomsClearanceDetail == null) webShipment.CustomsClearanceDetail = new WebShip.CustomsClearanceDetail();
                // Duties payment, document content and customs value are always written for
                // international shipments.
                webShipment.CustomsClearanceDetail.DutiesPayment = new WebShip.Payment();
                // The payment type is mapped from the business payment type, and the payor is
                // whatever GetDutiesPayor builds from the shipment.
                webShipment.CustomsClearanceDetail.DutiesPayment.PaymentType = shipment.International.DutiesTaxesPayment.PaymentType.ToWebPaymentType();
                webShipment.CustomsClearanceDetail.DutiesPayment.Payor = GetDutiesPayor(shipment);
                // Document content is always sent, with its Specified flag, for every
                // international shipment.
                webShipment.CustomsClearanceDetail.DocumentContent = shipment.International.DocumentOrCommodity.ToWebInternationalDocumentContentType();
                webShipment.CustomsClearanceDetail.DocumentContentSpecified = true;
                webShipment.CustomsClearanceDetail.CustomsValue = new WebShip.Money();
                // Amount and currency come from TotalCustomsValue, the same currency used for the
                // freight, insurance and miscellaneous charges above.
                webShipment.CustomsClearanceDetail.CustomsValue.Amount = shipment.International.TotalCustomsValue.Amount;
                webShipment.CustomsClearanceDetail.CustomsValue.Currency = shipment.International.TotalCustomsValue.Currency.ToString();
            }
        }
        /// <summary>
        /// Adds the home-delivery premium only when HomeDeliveryOptions exists and is enabled;
        /// otherwise the request is left unchanged. The wrapper objects are created only when null,
        /// so earlier special services are kept.
        /// </summary>
        private static void PopulateHomeDelivery(PriraVik.BusinessObjects.Shipping.Shipment shipment, ref PriraVik.Shipping.WebServices.Labels.WebShip.RequestedShipment webShipment)
        {
            if(shipment.SpecialService.HomeDeliveryOptions != null)
            {
                if(shipment.SpecialService.HomeDeliveryOptions.IsEnabled)
                {
                    if(webShipment.SpecialServicesRequested == null) webShipment.SpecialServicesRequested = new WebShip.ShipmentSpecialServicesRequested();
                    if(webShipment.SpecialServicesRequested.HomeDeliveryPremiumDetail == null) webShipment.SpecialServicesRequested.HomeDeliveryPremiumDetail = new WebShip.HomeDeliveryPremiumDetail();
                    // Appointment and DateCertain send the delivery phone, and DateCertain also
                    // sends the day with DateSpecified. Evening sends only the type. Any other
                    // DeliveryType leaves the premium type unset, but HOME_DELIVERY_PREMIUM is
                    // still appended below.
                    switch(shipment.SpecialService.HomeDeliveryOptions.DeliveryType)
                    {
                        case BusinessObjects.Shipping.HomeDeliveryType.Appointment:
                            webShipment.SpecialServicesRequested.HomeDeliveryPremiumDetail.HomeDeliveryPremiumType = WebShip.HomeDeliveryPremiumType.APPOINTMENT;
                            // DeliveryPhoneNumber must be non-null for these two cases, because
                            // its Number is read directly.
                            webShipment.SpecialServicesRequested.HomeDeliveryPremiumDetail.PhoneNumber = shipment.SpecialService.HomeDeliveryOptions.DeliveryPhoneNumber.Number;
                            break;
                        case BusinessObjects.Shipping.HomeDeliveryType.DateCertain:
                            webShipment.SpecialServicesRequested.HomeDeliveryPremiumDetail.HomeDeliveryPremiumType = WebShip.HomeDeliveryPremiumType.DATE_CERTAIN;
                            webShipment.SpecialServicesRequested.HomeDeliveryPremiumDetail.PhoneNumber = shipment.SpecialService.HomeDeliveryOptions.DeliveryPhoneNumber.Number;
                            webShipment.SpecialServicesRequested.HomeDeliveryPremiumDetail.Date = shipment.SpecialService.HomeDeliveryOptions.DeliveryDay;
                            webShipment.SpecialServicesRequested.HomeDeliveryPremiumDetail.DateSpecified = true;
                            break;
                        case BusinessObjects.Shipping.HomeDeliveryType.Evening:
                            webShipment.SpecialServicesRequested.HomeDeliveryPremiumDetail.HomeDeliveryPremiumType = WebShip.HomeDeliveryPremiumType.EVENING;
                            break;
                    }
                    // A null array becomes an empty one so that ToList can run. The type is
                    // appended without a duplicate check, so a second call adds a second
                    // HOME_DELIVERY_PREMIUM.
                    if (webShipment.SpecialServicesRequested.SpecialServiceTypes == null) webShipment.SpecialServicesRequested.SpecialServiceTypes = new string[0];
                    List<string> arr = webShipment.SpecialServicesRequested.SpecialServiceTypes.ToList();
                    arr.Add("HOME_DELIVERY_PREMIUM");
                    webShipment.SpecialServicesRequested.SpecialServiceTypes = arr.ToArray();
                }
            }
        }
        /// <summary>
        /// Builds one package's dangerous-goods detail: one container per hazmat item when
        /// HazardousMaterials is enabled, plus the package-level options. DANGEROUS_GOODS is added
        /// once to the package's special service types whenever any option is on. Options is
        /// replaced, not merged, so this must run before any shipment-level options are added to
        /// the same package.
        /// </summary>
        private static void PopulateHazMatPackage(PriraVik.BusinessObjects.Shipping.Package package, int sequenceNumber, ref PriraVik.Shipping.WebServices.Labels.WebShip.RequestedPackageLineItem webPackage)
        {
            // Collects this package's own options; their order here is the order they appear in
            // the request.
            List<PriraVik.Shipping.WebServices.Labels.WebShip.HazardousCommodityOptionType> arrOptions = new List<PriraVik.Shipping.WebServices.Labels.WebShip.HazardousCommodityOptionType>();
            if(package.SpecialServices.HazardousMaterials != null)
            {
                if(package.SpecialServices.HazardousMaterials.IsEnabled)
                {
                    arrOptions.Add(PriraVik.Shipping.WebServices.Labels.WebShip.HazardousCommodityOptionType.HAZARDOUS_MATERIALS);

                    // Each hazmat item becomes its own container, holding exactly one commodity.
                    List<WebShip.DangerousGoodsContainer> arrContainers = new List<WebShip.DangerousGoodsContainer>();
                    //Append the container objects
                    foreach (var hazmatItem in package.SpecialServices.HazardousMaterials.HazmatItems)
                    {
                        WebShip.DangerousGoodsContainer con = new WebShip.DangerousGoodsContainer();
                        con.HazardousCommodities = new WebShip.HazardousCommodityContent[1];
                        con.HazardousCommodities[0] = new WebShip.HazardousCommodityContent();
                        con.HazardousCommodities[0].Description = new WebShip.HazardousCommodityDescription();
                        // The Id is the IdentificationType text joined directly to the identification number
                        // with no separator. For example, "UN" and "1234" give "UN1234".
                        con.HazardousCommodities[0].Description.Id = hazmatItem.IdentificationType.ToString() + hazmatItem.UNIdentificationNumber;

                        con.HazardousCommodities[0].Description.PackingGroup = WebShip.HazardousCommodityPackingGroupType.DEFAULT;

                        // The item's packing group is cast to HazMatPackingGroup by its numeric
                        // value and then mapped to the web enum.
                        con.HazardousCommodities[0].Description.PackingGroup = ((PriraVik.BusinessObjects.Shipping.HazMatPackingGroup)hazmatItem.PackingGroup).ToWebPackingGroup();
                        con.HazardousCommodities[0].Description.PackingGroupSpecified = true;

                        //Label Text field maps to the exemption number
                        con.HazardousCommodities[0].Description.LabelText = hazmatItem.ExemptionNumber;

                        // Every container in the package gets the same sequenceNumber, the one
                        // passed in by the caller.
                        con.HazardousCommodities[0].Description.SequenceNumber = sequenceNumber.ToString();
                        con.HazardousCommodities[0].Description.SubsidiaryClasses = new string[1];
                        con.HazardousCommodities[0].Description.SubsidiaryClasses[0] = "";
                        //Set the quantities
                        decimal decQuantity = default(decimal);
                        // The quantity is turned into text and parsed back as a decimal. For
                        // example, 2.5 becomes "2.5" and then 2.5m. If parsing fails, the
                        // commodity gets no Quantity and no Units.
                        if (decimal.TryParse(hazmatItem.Quantity.ToString(), out decQuantity))
                        {
                            con.HazardousCommodities[0].Quantity = new WebShip.HazardousCommodityQuantityDetail();
                            con.HazardousCommodities[0].Quantity.Amount = decQuantity;
                            con.HazardousCommodities[0].Quantity.AmountSpecified = true;
                            // With QuantityTypeSpecified false, the quantity type is left out of
                            // the request.
                            con.HazardousCommodities[0].Quantity.QuantityTypeSpecified = false;

                            Type type = typeof(BusinessObjects.Shipping.HazardousMaterialUnitOfMeasure);
                            // The unit name comes from the FSMSEnumValue attribute on the enum
                            // member, the item's unit taken by value (the two unit enums number the
                            // same units alike). Every HazardousMaterialUnitOfMeasure value must
                            // carry that attribute, or the indexing at [0] throws.
                            System.Reflection.MemberInfo[] memInfo = type.GetMember(((BusinessObjects.Shipping.HazardousMaterialUnitOfMeasure)hazmatItem.UnitOfMeasure).ToString());
                            object[] attributes = memInfo[0].GetCustomAttributes(typeof(BusinessObjects.Shipping.FSMSEnumValue), false);
                            con.HazardousCommodities[0].Quantity.Units = ((BusinessObjects.Shipping.FSMSEnumValue)attributes[0]).Name;
                        }
                        // NumberOfContainers is the package's total item count, the same on each
                        // container. For example, three hazmat items give three containers, each
                        // with "3".
                        con.NumberOfContainers = package.SpecialServices.HazardousMaterials.HazmatItems.Count.ToString();
                        con.HazardousCommodities[0].Description.TechnicalName = hazmatItem.TechnicalName;
                        con.HazardousCommodities[0].Description.HazardClass = hazmatItem.HazardousClass;
                        con.HazardousCommodities[0].Description.ProperShippingName = hazmatItem.ShippingNameOfMaterial;

                        arrContainers.Add(con);
                    }

                    // The wrappers are created only when null, so special services set earlier on
                    // the package are kept.
                    if(webPackage.SpecialServicesRequested == null) webPackage.SpecialServicesRequested = new WebShip.PackageSpecialServicesRequested();
                    if(webPackage.SpecialServicesRequested.DangerousGoodsDetail == null) webPackage.SpecialServicesRequested.DangerousGoodsDetail = new WebShip.DangerousGoodsDetail();
                    webPackage.SpecialServicesRequested.DangerousGoodsDetail.Containers = arrContainers.ToArray();
                    // EmergencyPhoneNumber must be non-null, because its Number is read directly.
                    webPackage.SpecialServicesRequested.DangerousGoodsDetail.EmergencyContactNumber = package.SpecialServices.HazardousMaterials.EmergencyPhoneNumber.Number;
                    webPackage.SpecialServicesRequested.DangerousGoodsDetail.Offeror = package.SpecialServices.HazardousMaterials.EmergancyContactName;
                    // A signatory is sent only when a name is given; otherwise Signatory stays
                    // unset.
                    if (!string.IsNullOrEmpty(package.SpecialServices.HazardousMaterials.SignatoryName))
                    {
                        webPackage.SpecialServicesRequested.DangerousGoodsDetail.Signatory = new WebShip.DangerousGoodsSignatory();
                        webPackage.SpecialServicesRequested.DangerousGoodsDetail.Signatory.ContactName = package.SpecialServices.HazardousMaterials.SignatoryName;
                    }
                    webPackage.SpecialServicesRequested.DangerousGoodsDetail.Packaging = new WebShip.HazardousCommodityPackagingDetail();
                    //parsing package quantity string
                    string[] arrPackageQuantity = package.SpecialServices.HazardousMaterials.PackageQuantityAndType.Split(' ');

                    if (arrPackageQuantity.Count() == 2)
                    {
                        webPackage.SpecialServicesRequested.DangerousGoodsDetail.Packaging.Count = arrPackageQuantity[0].Trim();
                        webPackage.SpecialServicesRequested.DangerousGoodsDetail.Packaging.Units = arrPackageQuantity[1].Trim();
                    }
                    else if (arrPackageQuantity.Count() > 2)
                    {
                        string strPackageType = "";
                        // The loop starts at 1 to skip the count token. Each part gets a trailing
                        // space, and the final Trim removes it. For example, "2  Box" splits into
                        // "2", "" and "Box", which gives Units "Box".
                        for (int i = 1; i < arrPackageQuantity.Count(); i++)
                        {
                            strPackageType += arrPackageQuantity[i].Trim() + " "; 
                        }
                        webPackage.SpecialServicesRequested.DangerousGoodsDetail.Packaging.Count = arrPackageQuantity[0].Trim();
                        webPackage.SpecialServicesRequested.DangerousGoodsDetail.Packaging.Units = strPackageType.Trim();
                    }
                }
            }
            // Small quantity exception, battery and ORM-D are checked separately from
            // HazardousMaterials, so they add options even when no containers were built.
            if(package.SpecialServices.SQE != null)
            {
                if(package.SpecialServices.SQE.IsEnabled)
                {
                    arrOptions.Add(PriraVik.Shipping.WebServices.Labels.WebShip.HazardousCommodityOptionType.SMALL_QUANTITY_EXCEPTION);
                }
            }
            if(package.SpecialServices.LithiumBattery != null)
            {
                if(package.SpecialServices.LithiumBattery.IsEnabled)
                {
                    arrOptions.Add(PriraVik.Shipping.WebServices.Labels.WebShip.HazardousCommodityOptionType.BATTERY);
                }
            }
            if(package.SpecialServices.ORMD != null)
            {
                if(package.SpecialServices.ORMD.IsEnabled)
                {
                    arrOptions.Add(PriraVik.Shipping.WebServices.Labels.WebShip.HazardousCommodityOptionType.ORM_D);
                }
            }
            // When no option is on, nothing here is touched. Otherwise Options is replaced with
            // this package's list, and DANGEROUS_GOODS is added only if it is missing, so repeated
            // calls do not duplicate it.
            if(arrOptions.Count > 0) {
                if(webPackage.SpecialServicesRequested == null) webPackage.SpecialServicesRequested = new WebShip.PackageSpecialServicesRequested();
                if(webPackage.SpecialServicesRequested.DangerousGoodsDetail == null) webPackage.SpecialServicesRequested.DangerousGoodsDetail = new WebShip.DangerousGoodsDetail();
                webPackage.SpecialServicesRequested.DangerousGoodsDetail.Options = arrOptions.ToArray();
                if (webPackage.SpecialServicesRequested.SpecialServiceTypes == null) webPackage.SpecialServicesRequested.SpecialServiceTypes = new string[0];
                List<string> arrServices = webPackage.SpecialServicesRequested.SpecialServiceTypes.ToList();
                if (!arrServices.Contains("DANGEROUS_GOODS"))
                    arrServices.Add("DANGEROUS_GOODS");
                webPackage.SpecialServicesRequested.SpecialServiceTypes = arrServices.ToArray();
            }
        }
        /// <summary>
        /// Converts every package first, then adds the shipment-level options to each package's
        /// Options. The order matters, because PopulateHazMatPackage overwrites Options; running
        /// the merge first would lose the shipment options.
        /// </summary>
        private static void PopulateHazMatShipment(PriraVik.BusinessObjects.Shipping.Shipment shipment, int sequenceNumber, ref PriraVik.Shipping.WebServices.Labels.WebShip.RequestedShipment webShipment)
        {
            // Holds the shipment-level options, which are merged into every package below.
            List<PriraVik.Shipping.WebServices.Labels.WebShip.HazardousCommodityOptionType> arrOptions = new List<PriraVik.Shipping.WebServices.Labels.WebShip.HazardousCommodityOptionType>();
            if(webShipment.RequestedPackageLineItems != null)
            {
                for(int i = 0; i < webShipment.RequestedPackageLineItems.Length; i++)
                {
                    // Packages are indexed in step with RequestedPackageLineItems, so
                    // shipment.Packages must have at least as many entries, in the same order.
                    PopulateHazMatPackage(shipment.Packages[i], sequenceNumber, ref webShipment.RequestedPackageLineItems[i]);
                }
            }
            if(shipment.SpecialService.HazardousMaterials != null)
            {
                if(shipment.SpecialService.HazardousMaterials.IsEnabled)
                {
                    arrOptions.Add(PriraVik.Shipping.WebServices.Labels.WebShip.HazardousCommodityOptionType.HAZARDOUS_MATERIALS);
                }
            }
            if(shipment.SpecialService.SQE != null)
            {
                if(shipment.SpecialService.SQE.IsEnabled)
                {
                    arrOptions.Add(PriraVik.Shipping.WebServices.Labels.WebShip.HazardousCommodityOptionType.SMALL_QUANTITY_EXCEPTION);
                }
            }
            if(shipment.SpecialService.LithiumBattery != null)
            {
                if(shipment.SpecialService.LithiumBattery.IsEnabled)
                {
                    arrOptions.Add(PriraVik.Shipping.WebServices.Labels.WebShip.HazardousCommodityOptionType.BATTERY);
                }
            }
            if(shipment.SpecialService.ORMD != null)
            {
                if(shipment.SpecialService.ORMD.IsEnabled)
                {
                    arrOptions.Add(PriraVik.Shipping.WebServices.Labels.WebShip.HazardousCommodityOptionType.ORM_D);
                }
            }
            if(arrOptions.Count > 0)
            {
                // When any shipment-level option is on, RequestedPackageLineItems is iterated
                // without the null check used above, so it must be set.
                foreach(WebShip.RequestedPackageLineItem pkg in webShipment.RequestedPackageLineItems)
                {                    
                    foreach(WebShip.HazardousCommodityOptionType option in arrOptions)
                    {
                        if (pkg.SpecialServicesRequested == null) pkg.SpecialServicesRequested = new WebShip.PackageSpecialServicesRequested();
                        if (pkg.SpecialServicesRequested.DangerousGoodsDetail == null) pkg.SpecialServicesRequested.DangerousGoodsDetail = new WebShip.DangerousGoodsDetail();
                        if (pkg.SpecialServicesRequested.DangerousGoodsDetail.Options == null) pkg.SpecialServicesRequested.DangerousGoodsDetail.Options = new WebShip.HazardousCommodityOptionType[0];
                        // Options are merged without duplicates. For example, a package with
                        // [BATTERY] and shipment options HAZARDOUS_MATERIALS and BATTERY ends with
                        // [BATTERY, HAZARDOUS_MATERIALS].
                        if (!pkg.SpecialServicesRequested.DangerousGoodsDetail.Options.Contains(option))
                        {
                            // The array is copied to a list, extended and written back, because
                            // arrays cannot grow in place.
                            List<WebShip.HazardousCommodityOptionType> arr = new List<WebShip.HazardousCommodityOptionType>(pkg.SpecialServicesRequested.DangerousGoodsDetail.Options);
                            arr.Add(option);
                            pkg.SpecialServicesRequested.DangerousGoodsDetail.Options = arr.ToArray();
                        }
                    }
                }
            }
        }
    }
}
