/*
 * Translates the special-service settings of a business Shipment into the shipment-level and
 * first-package special-service sections of a web-service RequestedShipment. A single static
 * method checks the shipment-level options, then the first package's options, then the LTL freight
 * options, in a fixed order. For each enabled service it registers the service name through the
 * AddPackage/AddShipment helpers and fills the matching detail object beside it. Shipment-level
 * checks run before the package-level ones, so a detail such as PriorityAlertDetail or
 * DryIceWeight written by a package block replaces the one written earlier. All package-level
 * output goes to RequestedPackageLineItems[0], and for return shipments the input shipment itself
 * can be changed.
 */
using System;

namespace PriraVik.Shipping.WebServices.Labels.WebServicesConversion
{
    using PriraVik.BusinessObjects.Shipping;

    public partial class ShipmentConversion
    {
        /// <summary>
        /// Fills webShipment in place and returns nothing. The request is passed by ref so that the
        /// same request reaches every helper, and each helper also takes it by ref. Several
        /// sub-objects are read directly, for example Alcohol, DryIce, OneRate and the LTL flags,
        /// so they must be non-null whenever SpecialService is set. RequestedPackageLineItems must
        /// hold at least one item whenever a package-level service or COD is enabled.
        /// </summary>
        private static void PopulateSpecialService(BusinessObjects.Shipping.Shipment shipment, ref PriraVik.Shipping.WebServices.Labels.WebShip.RequestedShipment webShipment)
        {
            // A null SpecialService means no special services are sent at all. Enabled LTL flags
            // and package-level options are ignored too, because every block below sits inside
            // this test.
            if (shipment.SpecialService != null)
            {
                // A return shipment with no packages of its own takes its package list from
                // shipment.Returns, so every later Packages[0] read sees the return's first
                // package. This assignment changes the caller's shipment object, not only the
                // request being built.
                if (shipment.ShipmentType == BusinessObjects.Shipping.ShipmentType.Return && shipment.Packages.Count == 0)
                    shipment.Packages = shipment.Returns.Packages;
                WebShip.ShipmentSpecialServicesRequested specialServiceRequsted = new WebShip.ShipmentSpecialServicesRequested();
                // The shipment-level request object is created here when absent, so that later
                // direct writes to its members find an object. Those members include CodDetail,
                // FreightGuaranteeDetail and CustomDeliveryWindowDetail. An existing object is
                // kept along with whatever it already holds.
                if (webShipment.SpecialServicesRequested == null) webShipment.SpecialServicesRequested = new WebShip.ShipmentSpecialServicesRequested();
                // Alcohol is always sent with the CONSUMER recipient type. No other field of the
                // shipment's Alcohol settings is read.
                if (shipment.SpecialService.Alcohol.IsEnabled)
                {
                    AddPackageSpecialServiceRequest("ALCOHOL", ref webShipment.RequestedPackageLineItems[0]);
                    // This guard, repeated in later blocks, creates the package-level request
                    // object only when it is absent. A detail already written on it by an earlier
                    // block is therefore kept.
                    if (webShipment.RequestedPackageLineItems[0].SpecialServicesRequested == null) webShipment.RequestedPackageLineItems[0].SpecialServicesRequested = new WebShip.PackageSpecialServicesRequested();
                    webShipment.RequestedPackageLineItems[0].SpecialServicesRequested.AlcoholDetail = new WebShip.AlcoholDetail();
                    webShipment.RequestedPackageLineItems[0].SpecialServicesRequested.AlcoholDetail.RecipientType = WebShip.AlcoholRecipientType.CONSUMER;
                    // With XmlSerializer-style proxies like this one, a value-type member paired
                    // with a Specified flag is serialized only when that flag is true. Without
                    // this line RecipientType would be left out of the message.
                    webShipment.RequestedPackageLineItems[0].SpecialServicesRequested.AlcoholDetail.RecipientTypeSpecified = true;
                }

                // Shipment-level priority alert. Content always gets exactly two slots, filled
                // from PackageContent1 and PackageContent2 even when either is null or empty.
                if (shipment.SpecialService.PriorityAlert != null)
                {
                    if (shipment.SpecialService.PriorityAlert.IsEnabled)
                    {
                        AddPackageSpecialServiceRequest("PRIORITY_ALERT", ref webShipment.RequestedPackageLineItems[0]);
                        if (webShipment.RequestedPackageLineItems[0].SpecialServicesRequested == null) webShipment.RequestedPackageLineItems[0].SpecialServicesRequested = new WebShip.PackageSpecialServicesRequested();
                        webShipment.RequestedPackageLineItems[0].SpecialServicesRequested.PriorityAlertDetail = new WebShip.PriorityAlertDetail();
                        webShipment.RequestedPackageLineItems[0].SpecialServicesRequested.PriorityAlertDetail.Content = new string[2];
                        webShipment.RequestedPackageLineItems[0].SpecialServicesRequested.PriorityAlertDetail.Content[0] = shipment.SpecialService.PriorityAlert.PackageContent1;
                        webShipment.RequestedPackageLineItems[0].SpecialServicesRequested.PriorityAlertDetail.Content[1] = shipment.SpecialService.PriorityAlert.PackageContent2;
                        // PRIORITY_ALERT_PLUS is the only value ever placed in the one-element
                        // EnhancementTypes array. Without the flag, EnhancementTypes is left
                        // unset.
                        if (shipment.SpecialService.PriorityAlert.PriorityAlertPlusFlag)
                        {
                            webShipment.RequestedPackageLineItems[0].SpecialServicesRequested.PriorityAlertDetail.EnhancementTypes = new WebShip.PriorityAlertEnhancementType[1];
                            webShipment.RequestedPackageLineItems[0].SpecialServicesRequested.PriorityAlertDetail.EnhancementTypes[0] = WebShip.PriorityAlertEnhancementType.PRIORITY_ALERT_PLUS;
                        }
                    }
                }

                // Package-level priority alert, read from the first package only; no package
                // beyond index 0 is ever read in this method. It runs after the shipment-level
                // block and assigns a new PriorityAlertDetail. When both are enabled, the first
                // package's contents and PLUS flag therefore replace the shipment-level ones.
                if (shipment.Packages.Count > 0 && shipment.Packages[0].SpecialServices.PriorityAlert != null)
                {
                    if (shipment.Packages[0].SpecialServices.PriorityAlert.IsEnabled)
                    {
                        AddPackageSpecialServiceRequest("PRIORITY_ALERT", ref webShipment.RequestedPackageLineItems[0]);
                        if (webShipment.RequestedPackageLineItems[0].SpecialServicesRequested == null) webShipment.RequestedPackageLineItems[0].SpecialServicesRequested = new WebShip.PackageSpecialServicesRequested();
                        webShipment.RequestedPackageLineItems[0].SpecialServicesRequested.PriorityAlertDetail = new WebShip.PriorityAlertDetail();
                        // As at shipment level, exactly two content entries are sent, taken from
                        // the first package's alert settings.
                        webShipment.RequestedPackageLineItems[0].SpecialServicesRequested.PriorityAlertDetail.Content = new string[2];
                        webShipment.RequestedPackageLineItems[0].SpecialServicesRequested.PriorityAlertDetail.Content[0] = shipment.Packages[0].SpecialServices.PriorityAlert.PackageContent1;
                        webShipment.RequestedPackageLineItems[0].SpecialServicesRequested.PriorityAlertDetail.Content[1] = shipment.Packages[0].SpecialServices.PriorityAlert.PackageContent2;
                        if (shipment.Packages.Count > 0 && shipment.Packages[0].SpecialServices.PriorityAlert.PriorityAlertPlusFlag)
                        {
                            webShipment.RequestedPackageLineItems[0].SpecialServicesRequested.PriorityAlertDetail.EnhancementTypes = new WebShip.PriorityAlertEnhancementType[1];
                            webShipment.RequestedPackageLineItems[0].SpecialServicesRequested.PriorityAlertDetail.EnhancementTypes[0] = WebShip.PriorityAlertEnhancementType.PRIORITY_ALERT_PLUS;
                        }
                    }
                }

                // Shipment-level dry ice. The weight is always sent in kilograms, whatever unit it
                // was stored in.
                if (shipment.SpecialService.DryIce.DryIceFlag)
                {
                    AddPackageSpecialServiceRequest("DRY_ICE", ref webShipment.RequestedPackageLineItems[0]);
                    if (webShipment.RequestedPackageLineItems[0].SpecialServicesRequested == null) webShipment.RequestedPackageLineItems[0].SpecialServicesRequested = new WebShip.PackageSpecialServicesRequested();
                    webShipment.RequestedPackageLineItems[0].SpecialServicesRequested.DryIceWeight = new WebShip.Weight();
                    decimal weight = Convert.ToDecimal(shipment.SpecialService.DryIce.Weight);
                    // The unit is taken from the first package's WeightType, so Packages must hold
                    // at least one package even for this shipment-level setting.
                    if (shipment.Packages[0].WeightType == PriraVik.BusinessObjects.Shipping.WeightType.LBS)
                    {
                        // Pounds are converted with the factor 0.45359237 kg per pound: 10 lb
                        // becomes 10 × 0.45359237 = 4.5359237 kg. Any other WeightType passes
                        // through unchanged and is still labelled KG below.
                        weight = weight * Convert.ToDecimal(0.45359237);
                    }
                    webShipment.RequestedPackageLineItems[0].SpecialServicesRequested.DryIceWeight.Value = weight;
                    webShipment.RequestedPackageLineItems[0].SpecialServicesRequested.DryIceWeight.Units = WebShip.WeightUnits.KG;
                }

                // Package-level dry ice, checked after the shipment-level block. It replaces
                // DryIceWeight with a new object, so the first package's weight wins when both
                // flags are set. The unit test and conversion are the same as in the
                // shipment-level block.
                if (shipment.Packages.Count > 0 && shipment.Packages[0].SpecialServices.DryIce.DryIceFlag)
                {
                    AddPackageSpecialServiceRequest("DRY_ICE", ref webShipment.RequestedPackageLineItems[0]);
                    if (webShipment.RequestedPackageLineItems[0].SpecialServicesRequested == null) webShipment.RequestedPackageLineItems[0].SpecialServicesRequested = new WebShip.PackageSpecialServicesRequested();
                    webShipment.RequestedPackageLineItems[0].SpecialServicesRequested.DryIceWeight = new WebShip.Weight();
                    decimal weight = Convert.ToDecimal(shipment.Packages[0].SpecialServices.DryIce.Weight);
                    if (shipment.Packages[0].WeightType == PriraVik.BusinessObjects.Shipping.WeightType.LBS)
                    {
                        weight = weight * Convert.ToDecimal(0.45359237);
                    }
                    webShipment.RequestedPackageLineItems[0].SpecialServicesRequested.DryIceWeight.Value = weight;
                    webShipment.RequestedPackageLineItems[0].SpecialServicesRequested.DryIceWeight.Units = WebShip.WeightUnits.KG;
                }

                // The non-standard container service is registered by name only; no detail object
                // goes with it.
                if (shipment.Packages.Count > 0 && shipment.Packages[0].SpecialServices.NonStandardPackage.IsEnabled)
                {
                    AddPackageSpecialServiceRequest("NON_STANDARD_CONTAINER", ref webShipment.RequestedPackageLineItems[0]);
                }

                // The signature option comes from one source only: the first package's settings
                // when they are enabled, otherwise the shipment-level settings. The shipment-level
                // fallback is reached only when a first package with non-null SpecialServices
                // exists, so with an empty package list no signature option is sent.
                if (shipment.Packages.Count > 0 && shipment.Packages[0].SpecialServices != null)
                {
                    if (shipment.Packages[0].SpecialServices.SignatureOptions.IsEnabled)
                    {
                        AddPackageSpecialServiceRequest("SIGNATURE_OPTION", ref webShipment.RequestedPackageLineItems[0]);
                        if (webShipment.RequestedPackageLineItems[0].SpecialServicesRequested == null) webShipment.RequestedPackageLineItems[0].SpecialServicesRequested = new WebShip.PackageSpecialServicesRequested();
                        webShipment.RequestedPackageLineItems[0].SpecialServicesRequested.SignatureOptionDetail = new WebShip.SignatureOptionDetail();
                        // ToWebSignatureType supplies the web option type. The release number is
                        // copied as it stands, even when null or empty.
                        webShipment.RequestedPackageLineItems[0].SpecialServicesRequested.SignatureOptionDetail.OptionType = shipment.Packages[0].SpecialServices.SignatureOptions.SignatureType.ToWebSignatureType();
                        webShipment.RequestedPackageLineItems[0].SpecialServicesRequested.SignatureOptionDetail.SignatureReleaseNumber = shipment.Packages[0].SpecialServices.SignatureOptions.SignatureReleaseNumber;

                    }
                    else if (shipment.SpecialService.SignatureOptions.IsEnabled)
                    {
                        // Fallback path: the same detail is built from the shipment-level
                        // signature settings instead of the package ones.
                        AddPackageSpecialServiceRequest("SIGNATURE_OPTION", ref webShipment.RequestedPackageLineItems[0]);
                        if (webShipment.RequestedPackageLineItems[0].SpecialServicesRequested == null) webShipment.RequestedPackageLineItems[0].SpecialServicesRequested = new WebShip.PackageSpecialServicesRequested();
                        webShipment.RequestedPackageLineItems[0].SpecialServicesRequested.SignatureOptionDetail = new WebShip.SignatureOptionDetail();
                        webShipment.RequestedPackageLineItems[0].SpecialServicesRequested.SignatureOptionDetail.OptionType = shipment.SpecialService.SignatureOptions.SignatureType.ToWebSignatureType();
                        webShipment.RequestedPackageLineItems[0].SpecialServicesRequested.SignatureOptionDetail.SignatureReleaseNumber = shipment.SpecialService.SignatureOptions.SignatureReleaseNumber;
                    }
                }

                // Each service type name already listed on the first line item is passed through
                // AddPackageSpecialServiceRequest again, after every package-level block above has
                // run. The guards skip this step when there are no line items or no package-level
                // request object.
                if (webShipment.RequestedPackageLineItems != null && webShipment.RequestedPackageLineItems.Length > 0)
                {
                    if (webShipment.RequestedPackageLineItems[0].SpecialServicesRequested != null)
                    {
                        if (webShipment.RequestedPackageLineItems[0].SpecialServicesRequested.SpecialServiceTypes != null)
                        {
                            foreach (string specialServiceType in webShipment.RequestedPackageLineItems[0].SpecialServicesRequested.SpecialServiceTypes)
                            {
                                AddPackageSpecialServiceRequest(specialServiceType, ref webShipment.RequestedPackageLineItems[0]);
                            }
                        }
                    }
                }

                // Where COD is placed depends on the service. FirstOvernight puts it on the first
                // package line item; every other service puts it on the shipment-level request.
                if (shipment.SpecialService.COD != null)
                {
                    if (shipment.SpecialService.COD.IsEnabled)
                    {
                        if (shipment.Service == ServiceType.FirstOvernight)
                        {
                            AddPackageSpecialServiceRequest("COD", ref webShipment.RequestedPackageLineItems[0]);
                            // This block writes straight into the first line item's
                            // SpecialServicesRequested with no creating guard. That object must
                            // therefore be non-null once AddPackageSpecialServiceRequest returns.
                            webShipment.RequestedPackageLineItems[0].SpecialServicesRequested.CodDetail = new WebShip.CodDetail();
                            webShipment.RequestedPackageLineItems[0].SpecialServicesRequested.CodDetail = new WebShip.CodDetail();
                            webShipment.RequestedPackageLineItems[0].SpecialServicesRequested.CodDetail.CollectionType = shipment.SpecialService.COD.CollectionType.ToWebCODCollectionType();
                            webShipment.RequestedPackageLineItems[0].SpecialServicesRequested.CodDetail.CodCollectionAmount = new WebShip.Money();
                            webShipment.RequestedPackageLineItems[0].SpecialServicesRequested.CodDetail.CodCollectionAmount.Amount = shipment.SpecialService.COD.Amount;
                            // The currency comes from the first package's declared value, not from
                            // the COD settings. Packages[0].SpecialServices.DeclaredValue must
                            // therefore be set whenever COD is enabled, and the currency enum is
                            // sent as its name through ToString.
                            webShipment.RequestedPackageLineItems[0].SpecialServicesRequested.CodDetail.CodCollectionAmount.Currency = shipment.Packages[0].SpecialServices.DeclaredValue.Currency.ToString();
                            // Added transportation charges are attached only when the
                            // freight-charge setting is not None. On this package-level path the
                            // charge basis level is SUM_OF_PACKAGES and the rate basis is ACCOUNT.
                            if (shipment.SpecialService.COD.CODAddedFreightCharges != PriraVik.BusinessObjects.Shipping.CODAddFreightCharges.None)
                            {
                                webShipment.RequestedPackageLineItems[0].SpecialServicesRequested.CodDetail.AddTransportationChargesDetail = new WebShip.CodAddTransportationChargesDetail();
                                webShipment.RequestedPackageLineItems[0].SpecialServicesRequested.CodDetail.AddTransportationChargesDetail.ChargeBasis = shipment.SpecialService.COD.CODAddedFreightCharges.ToWebCODChargeBasis();
                                webShipment.RequestedPackageLineItems[0].SpecialServicesRequested.CodDetail.AddTransportationChargesDetail.ChargeBasisSpecified = true;
                                webShipment.RequestedPackageLineItems[0].SpecialServicesRequested.CodDetail.AddTransportationChargesDetail.ChargeBasisLevel = WebShip.ChargeBasisLevelType.SUM_OF_PACKAGES;
                                webShipment.RequestedPackageLineItems[0].SpecialServicesRequested.CodDetail.AddTransportationChargesDetail.ChargeBasisLevelSpecified = true;
                                webShipment.RequestedPackageLineItems[0].SpecialServicesRequested.CodDetail.AddTransportationChargesDetail.RateTypeBasis = WebShip.RateTypeBasisType.ACCOUNT;
                                webShipment.RequestedPackageLineItems[0].SpecialServicesRequested.CodDetail.AddTransportationChargesDetail.RateTypeBasisSpecified = true;
                            }
                            webShipment.RequestedPackageLineItems[0].SpecialServicesRequested.CodDetail.CodRecipient = new WebShip.Party();
                            webShipment.RequestedPackageLineItems[0].SpecialServicesRequested.CodDetail.CodRecipient.Address = new WebShip.Address();
                            // The remittance address gets one street line when Address2 is null or
                            // empty and two otherwise. Address1 is always line one, even when it
                            // is itself empty.
                            if (string.IsNullOrEmpty(shipment.SpecialService.COD.RemittanceAddress.Address2))
                            {
                                webShipment.RequestedPackageLineItems[0].SpecialServicesRequested.CodDetail.CodRecipient.Address.StreetLines = new string[1];
                                webShipment.RequestedPackageLineItems[0].SpecialServicesRequested.CodDetail.CodRecipient.Address.StreetLines[0] = shipment.SpecialService.COD.RemittanceAddress.Address1;
                            }
                            else
                            {
                                webShipment.RequestedPackageLineItems[0].SpecialServicesRequested.CodDetail.CodRecipient.Address.StreetLines = new string[2];
                                webShipment.RequestedPackageLineItems[0].SpecialServicesRequested.CodDetail.CodRecipient.Address.StreetLines[0] = shipment.SpecialService.COD.RemittanceAddress.Address1;
                                webShipment.RequestedPackageLineItems[0].SpecialServicesRequested.CodDetail.CodRecipient.Address.StreetLines[1] = shipment.SpecialService.COD.RemittanceAddress.Address2;
                            }

                            webShipment.RequestedPackageLineItems[0].SpecialServicesRequested.CodDetail.CodRecipient.Address.City = shipment.SpecialService.COD.RemittanceAddress.City;
                            webShipment.RequestedPackageLineItems[0].SpecialServicesRequested.CodDetail.CodRecipient.Address.StateOrProvinceCode = shipment.SpecialService.COD.RemittanceAddress.State;
                            webShipment.RequestedPackageLineItems[0].SpecialServicesRequested.CodDetail.CodRecipient.Address.PostalCode = shipment.SpecialService.COD.RemittanceAddress.PostalCode;
                            webShipment.RequestedPackageLineItems[0].SpecialServicesRequested.CodDetail.CodRecipient.Address.CountryCode = shipment.SpecialService.COD.RemittanceAddress.CountryCode;
                            webShipment.RequestedPackageLineItems[0].SpecialServicesRequested.CodDetail.CodRecipient.Contact = new WebShip.Contact();
                            // PayorName fills the contact's person name and Company fills the
                            // company name. Phone must be non-null because its Number is read
                            // directly.
                            webShipment.RequestedPackageLineItems[0].SpecialServicesRequested.CodDetail.CodRecipient.Contact.PersonName = shipment.SpecialService.COD.RemittanceAddress.PayorName;
                            webShipment.RequestedPackageLineItems[0].SpecialServicesRequested.CodDetail.CodRecipient.Contact.CompanyName = shipment.SpecialService.COD.RemittanceAddress.Company;
                            webShipment.RequestedPackageLineItems[0].SpecialServicesRequested.CodDetail.CodRecipient.Contact.PhoneNumber = shipment.SpecialService.COD.RemittanceAddress.Phone.Number;

                        }
                        else
                        {
                            // For services other than PRIRAVIK_FIRST, COD is a shipment-level
                            // service.
                            AddShipmentSpecialServiceRequest("COD", ref webShipment);
                            // The COD type name is registered before CodDetail is created, and any
                            // CodDetail already on the shipment-level request is replaced here.
                            webShipment.SpecialServicesRequested.CodDetail = new WebShip.CodDetail();
                            webShipment.SpecialServicesRequested.CodDetail.CollectionType = shipment.SpecialService.COD.CollectionType.ToWebCODCollectionType();
                            webShipment.SpecialServicesRequested.CodDetail.CodCollectionAmount = new WebShip.Money();
                            webShipment.SpecialServicesRequested.CodDetail.CodCollectionAmount.Amount = shipment.SpecialService.COD.Amount;
                            // The same precondition as the package-level path applies: the
                            // currency comes from the first package's DeclaredValue, so
                            // shipment-level COD still needs a package.
                            webShipment.SpecialServicesRequested.CodDetail.CodCollectionAmount.Currency = shipment.Packages[0].SpecialServices.DeclaredValue.Currency.ToString();
                            if (shipment.SpecialService.COD.CODAddedFreightCharges != PriraVik.BusinessObjects.Shipping.CODAddFreightCharges.None)
                            {
                                webShipment.SpecialServicesRequested.CodDetail.AddTransportationChargesDetail = new WebShip.CodAddTransportationChargesDetail();
                                webShipment.SpecialServicesRequested.CodDetail.AddTransportationChargesDetail.ChargeBasis = shipment.SpecialService.COD.CODAddedFreightCharges.ToWebCODChargeBasis();
                                webShipment.SpecialServicesRequested.CodDetail.AddTransportationChargesDetail.ChargeBasisSpecified = true;
                                // On this shipment-level path, added charges are computed at the
                                // CURRENT_PACKAGE level, while the FirstOvernight path above uses
                                // SUM_OF_PACKAGES.
                                webShipment.SpecialServicesRequested.CodDetail.AddTransportationChargesDetail.ChargeBasisLevel = WebShip.ChargeBasisLevelType.CURRENT_PACKAGE;
                                webShipment.SpecialServicesRequested.CodDetail.AddTransportationChargesDetail.ChargeBasisLevelSpecified = true;
                                webShipment.SpecialServicesRequested.CodDetail.AddTransportationChargesDetail.RateTypeBasis = WebShip.RateTypeBasisType.ACCOUNT;
                                webShipment.SpecialServicesRequested.CodDetail.AddTransportationChargesDetail.RateTypeBasisSpecified = true;
                            }
                            webShipment.SpecialServicesRequested.CodDetail.CodRecipient = new WebShip.Party();
                            webShipment.SpecialServicesRequested.CodDetail.CodRecipient.Address = new WebShip.Address();
                            // Street lines are built as in the package-level branch: one line
                            // without Address2, two lines with it.
                            if (string.IsNullOrEmpty(shipment.SpecialService.COD.RemittanceAddress.Address2))
                            {
                                webShipment.SpecialServicesRequested.CodDetail.CodRecipient.Address.StreetLines = new string[1];
                                webShipment.SpecialServicesRequested.CodDetail.CodRecipient.Address.StreetLines[0] = shipment.SpecialService.COD.RemittanceAddress.Address1;
                            }
                            else
                            {
                                webShipment.SpecialServicesRequested.CodDetail.CodRecipient.Address.StreetLines = new string[2];
                                webShipment.SpecialServicesRequested.CodDetail.CodRecipient.Address.StreetLines[0] = shipment.SpecialService.COD.RemittanceAddress.Address1;
                                webShipment.SpecialServicesRequested.CodDetail.CodRecipient.Address.StreetLines[1] = shipment.SpecialService.COD.RemittanceAddress.Address2;
                            }

                            webShipment.SpecialServicesRequested.CodDetail.CodRecipient.Address.City = shipment.SpecialService.COD.RemittanceAddress.City;
                            webShipment.SpecialServicesRequested.CodDetail.CodRecipient.Address.StateOrProvinceCode = shipment.SpecialService.COD.RemittanceAddress.State;
                            webShipment.SpecialServicesRequested.CodDetail.CodRecipient.Address.PostalCode = shipment.SpecialService.COD.RemittanceAddress.PostalCode;
                            webShipment.SpecialServicesRequested.CodDetail.CodRecipient.Address.CountryCode = shipment.SpecialService.COD.RemittanceAddress.CountryCode;
                            webShipment.SpecialServicesRequested.CodDetail.CodRecipient.Contact = new WebShip.Contact();
                            webShipment.SpecialServicesRequested.CodDetail.CodRecipient.Contact.PersonName = shipment.SpecialService.COD.RemittanceAddress.PayorName;
                            webShipment.SpecialServicesRequested.CodDetail.CodRecipient.Contact.CompanyName = shipment.SpecialService.COD.RemittanceAddress.Company;
                            webShipment.SpecialServicesRequested.CodDetail.CodRecipient.Contact.PhoneNumber = shipment.SpecialService.COD.RemittanceAddress.Phone.Number;
                        }
                    }
                }

                // Returns is a name-only service that registers RETURN_SHIPMENT with no detail. It
                // is independent of the package substitution at the top, which is driven by
                // ShipmentType rather than by this setting.
                if (shipment.SpecialService.Returns != null)
                {
                    if (shipment.SpecialService.Returns.IsEnabled)
                    {
                        AddShipmentSpecialServiceRequest("RETURN_SHIPMENT", ref webShipment);
                    }
                }

                // Dangerous goods are registered by name only; this method fills no
                // dangerous-goods detail.
                if (shipment.SpecialService.DangerousGoods != null)
                {
                    if (shipment.SpecialService.DangerousGoods.IsEnabled)
                    {
                        AddShipmentSpecialServiceRequest("DANGEROUS_GOODS", ref webShipment);
                    }
                }

                // OneRate is read directly, so SpecialService.OneRate must be non-null.
                if (shipment.SpecialService.OneRate.IsEnabled) AddShipmentSpecialServiceRequest("PRIRAVIK_ONE_RATE", ref webShipment);

                // From here on, the LTL options are read through shipment.LTL.SpecialServices
                // directly, so both must be non-null for every shipment that reaches this method.
                // LTL COD uses the same shipment-level CodDetail slot. If the non-FirstOvernight
                // COD above was also enabled, the CodDetail assigned here replaces it entirely.
                if (shipment.LTL.SpecialServices.COD != null)
                {
                    if (shipment.LTL.SpecialServices.COD.IsEnabled)
                    {
                        AddShipmentSpecialServiceRequest("COD", ref webShipment);
                        webShipment.SpecialServicesRequested.CodDetail = new WebShip.CodDetail();
                        webShipment.SpecialServicesRequested.CodDetail.CollectionType = shipment.LTL.SpecialServices.COD.CollectionType.ToWebCODCollectionType();
                        webShipment.SpecialServicesRequested.CodDetail.CodCollectionAmount = new WebShip.Money();
                        webShipment.SpecialServicesRequested.CodDetail.CodCollectionAmount.Amount = shipment.LTL.SpecialServices.COD.Amount;
                        // For LTL the currency comes from shipment.LTL.DeclaredValue rather than
                        // from the first package.
                        webShipment.SpecialServicesRequested.CodDetail.CodCollectionAmount.Currency = shipment.LTL.DeclaredValue.Currency.ToString();

                        // The fee payer becomes a freight special-service payment tagged "COD".
                        // Prepaid maps to SHIPPER and any other value except NONE maps to
                        // RECIPIENT; with NONE, no payment entry is added.
                        if (shipment.LTL.SpecialServices.COD.LTLCODFeePayor != CODFeePayorLTL.NONE)
                        {
                            WebShip.FreightSpecialServicePayment specialServicePayment = new WebShip.FreightSpecialServicePayment();
                            specialServicePayment.PaymentType = shipment.LTL.SpecialServices.COD.LTLCODFeePayor == CODFeePayorLTL.Prepaid ? WebShip.FreightShipmentRoleType.SHIPPER : WebShip.FreightShipmentRoleType.RECIPIENT;
                            specialServicePayment.PaymentTypeSpecified = true;
                            specialServicePayment.SpecialService = "COD";
                            AddFreightSpecialServicePayment(specialServicePayment, ref webShipment);
                        }

                        // LTL COD charges use the CURRENT_PACKAGE level and the ACCOUNT rate
                        // basis, the same as the non-FirstOvernight parcel path.
                        if (shipment.LTL.SpecialServices.COD.CODAddedFreightCharges != PriraVik.BusinessObjects.Shipping.CODAddFreightCharges.None)
                        {
                            webShipment.SpecialServicesRequested.CodDetail.AddTransportationChargesDetail = new WebShip.CodAddTransportationChargesDetail();
                            webShipment.SpecialServicesRequested.CodDetail.AddTransportationChargesDetail.ChargeBasis = shipment.LTL.SpecialServices.COD.CODAddedFreightCharges.ToWebCODChargeBasis();
                            webShipment.SpecialServicesRequested.CodDetail.AddTransportationChargesDetail.ChargeBasisSpecified = true;
                            webShipment.SpecialServicesRequested.CodDetail.AddTransportationChargesDetail.ChargeBasisLevel = WebShip.ChargeBasisLevelType.CURRENT_PACKAGE;
                            webShipment.SpecialServicesRequested.CodDetail.AddTransportationChargesDetail.ChargeBasisLevelSpecified = true;
                            webShipment.SpecialServicesRequested.CodDetail.AddTransportationChargesDetail.RateTypeBasis = WebShip.RateTypeBasisType.ACCOUNT;
                            webShipment.SpecialServicesRequested.CodDetail.AddTransportationChargesDetail.RateTypeBasisSpecified = true;
                        }

                        webShipment.SpecialServicesRequested.CodDetail.CodRecipient = new WebShip.Party();
                        webShipment.SpecialServicesRequested.CodDetail.CodRecipient.Address = new WebShip.Address();
                        // Remittance street lines follow the same one-or-two-line rule as the
                        // parcel COD blocks.
                        if (string.IsNullOrEmpty(shipment.LTL.SpecialServices.COD.RemittanceAddress.Address2))
                        {
                            webShipment.SpecialServicesRequested.CodDetail.CodRecipient.Address.StreetLines = new string[1];
                            webShipment.SpecialServicesRequested.CodDetail.CodRecipient.Address.StreetLines[0] = shipment.LTL.SpecialServices.COD.RemittanceAddress.Address1;
                        }
                        else
                        {
                            webShipment.SpecialServicesRequested.CodDetail.CodRecipient.Address.StreetLines = new string[2];
                            webShipment.SpecialServicesRequested.CodDetail.CodRecipient.Address.StreetLines[0] = shipment.LTL.SpecialServices.COD.RemittanceAddress.Address1;
                            webShipment.SpecialServicesRequested.CodDetail.CodRecipient.Address.StreetLines[1] = shipment.LTL.SpecialServices.COD.RemittanceAddress.Address2;
                        }

                        webShipment.SpecialServicesRequested.CodDetail.CodRecipient.Address.City = shipment.LTL.SpecialServices.COD.RemittanceAddress.City;
                        webShipment.SpecialServicesRequested.CodDetail.CodRecipient.Address.StateOrProvinceCode = shipment.LTL.SpecialServices.COD.RemittanceAddress.State;
                        webShipment.SpecialServicesRequested.CodDetail.CodRecipient.Address.PostalCode = shipment.LTL.SpecialServices.COD.RemittanceAddress.PostalCode;
                        webShipment.SpecialServicesRequested.CodDetail.CodRecipient.Address.CountryCode = shipment.LTL.SpecialServices.COD.RemittanceAddress.CountryCode;
                        webShipment.SpecialServicesRequested.CodDetail.CodRecipient.Contact = new WebShip.Contact();
                        webShipment.SpecialServicesRequested.CodDetail.CodRecipient.Contact.PersonName = shipment.LTL.SpecialServices.COD.RemittanceAddress.PayorName;
                        webShipment.SpecialServicesRequested.CodDetail.CodRecipient.Contact.CompanyName = shipment.LTL.SpecialServices.COD.RemittanceAddress.Company;
                        webShipment.SpecialServicesRequested.CodDetail.CodRecipient.Contact.PhoneNumber = shipment.LTL.SpecialServices.COD.RemittanceAddress.Phone.Number;
                    }
                }

                // Each plain LTL flag from here on maps to one shipment-level type name with no
                // detail object, so that string is the only thing sent for the service.
                if (shipment.LTL.SpecialServices.CallBeforeDelivery)
                {
                    AddShipmentSpecialServiceRequest("CALL_BEFORE_DELIVERY", ref webShipment);
                }

                if (shipment.LTL.SpecialServices.LimitedAccessPickup)
                {
                    AddShipmentSpecialServiceRequest("LIMITED_ACCESS_PICKUP", ref webShipment);
                }

                if (shipment.LTL.SpecialServices.Poison)
                {
                    AddShipmentSpecialServiceRequest("POISON", ref webShipment);
                }

                if (shipment.LTL.SpecialServices.DoNotStackPallets)
                {
                    AddShipmentSpecialServiceRequest("DO_NOT_STACK_PALLETS", ref webShipment);
                }

                if (shipment.LTL.SpecialServices.OversizeExtremeLength)
                {
                    AddShipmentSpecialServiceRequest("EXTREME_LENGTH", ref webShipment);
                }

                // The guarantee type is sent only when GuaranteedServiceType is not NONE. An
                // existing FreightGuaranteeDetail is reused, so any other fields it holds survive
                // and only Type and TypeSpecified are overwritten.
                if (shipment.LTL.SpecialServices.GuaranteedPlus)
                {
                    AddShipmentSpecialServiceRequest("FREIGHT_GUARANTEE", ref webShipment);
                    if (shipment.LTL.SpecialServices.GuaranteedServiceType != PriraVik.BusinessObjects.Shipping.LTLGuaranteedServicesUpgrade.NONE)
                    {
                        if (webShipment.SpecialServicesRequested.FreightGuaranteeDetail == null)
                        {
                            webShipment.SpecialServicesRequested.FreightGuaranteeDetail = new WebShip.FreightGuaranteeDetail();
                        }
                        webShipment.SpecialServicesRequested.FreightGuaranteeDetail.Type = shipment.LTL.SpecialServices.GuaranteedServiceType.ToWebGuaranteeType();
                        webShipment.SpecialServicesRequested.FreightGuaranteeDetail.TypeSpecified = true;
                    }
                }

                // Liftgate-at-pickup terms become a payment entry tagged LIFTGATE_PICKUP: Prepaid
                // pays as SHIPPER, and any other terms except NONE pay as RECIPIENT. The same
                // pattern repeats for liftgate delivery, inside pickup and inside delivery.
                if (shipment.LTL.SpecialServices.LiftgateAtPickup)
                {
                    AddShipmentSpecialServiceRequest("LIFTGATE_PICKUP", ref webShipment);
                    if (shipment.LTL.SpecialServices.LiftgatePickupTerms != PriraVik.BusinessObjects.Shipping.LTLOtherTerms.NONE)
                    {
                        WebShip.FreightSpecialServicePayment freightSpecialServicePayment = new WebShip.FreightSpecialServicePayment();
                        freightSpecialServicePayment.PaymentType = shipment.LTL.SpecialServices.LiftgatePickupTerms == PriraVik.BusinessObjects.Shipping.LTLOtherTerms.Prepaid ? WebShip.FreightShipmentRoleType.SHIPPER : WebShip.FreightShipmentRoleType.RECIPIENT;
                        freightSpecialServicePayment.PaymentTypeSpecified = true;
                        freightSpecialServicePayment.SpecialService = "LIFTGATE_PICKUP";
                        AddFreightSpecialServicePayment(freightSpecialServicePayment, ref webShipment);
                    }
                }

                if (shipment.LTL.SpecialServices.LiftgateAtDelivery)
                {
                    // Liftgate delivery follows the pickup rule above, with its own terms and the
                    // tag LIFTGATE_DELIVERY.
                    AddShipmentSpecialServiceRequest("LIFTGATE_DELIVERY", ref webShipment);
                    if (shipment.LTL.SpecialServices.LiftgateDeliveryTerms != PriraVik.BusinessObjects.Shipping.LTLOtherTerms.NONE)
                    {
                        WebShip.FreightSpecialServicePayment freightSpecialServicePayment = new WebShip.FreightSpecialServicePayment();
                        freightSpecialServicePayment.PaymentType = shipment.LTL.SpecialServices.LiftgateDeliveryTerms == PriraVik.BusinessObjects.Shipping.LTLOtherTerms.Prepaid ? WebShip.FreightShipmentRoleType.SHIPPER : WebShip.FreightShipmentRoleType.RECIPIENT;
                        freightSpecialServicePayment.PaymentTypeSpecified = true;
                        freightSpecialServicePayment.SpecialService = "LIFTGATE_DELIVERY";
                        AddFreightSpecialServicePayment(freightSpecialServicePayment, ref webShipment);
                    }
                }

                // The window detail is always created once custom delivery is enabled. For the
                // NONE type it still goes out, but with TypeSpecified false and no dates.
                if (shipment.LTL.SpecialServices.CustomDelivery.IsEnabled)
                {
                    AddShipmentSpecialServiceRequest("CUSTOM_DELIVERY_WINDOW", ref webShipment);
                    webShipment.SpecialServicesRequested.CustomDeliveryWindowDetail = new WebShip.CustomDeliveryWindowDetail();
                    if (shipment.LTL.SpecialServices.CustomDelivery.CustomDeliveryType == PriraVik.BusinessObjects.Shipping.LTLCustomDeliveryIndicator.NONE)
                    {
                        webShipment.SpecialServicesRequested.CustomDeliveryWindowDetail.TypeSpecified = false;
                    }
                    else
                    {
                        webShipment.SpecialServicesRequested.CustomDeliveryWindowDetail.TypeSpecified = true;
                        webShipment.SpecialServicesRequested.CustomDeliveryWindowDetail.Type = shipment.LTL.SpecialServices.CustomDelivery.CustomDeliveryType.ToWebCustomDeliveryWindowType();
                        // The fields sent depend on the window type. On and Before send one
                        // request date, Between sends a begin and end range, After sends a date
                        // plus an optional time, and any other value leaves RequestDateSpecified
                        // false.
                        switch (shipment.LTL.SpecialServices.CustomDelivery.CustomDeliveryType)
                        {
                            case PriraVik.BusinessObjects.Shipping.LTLCustomDeliveryIndicator.On:
                            case PriraVik.BusinessObjects.Shipping.LTLCustomDeliveryIndicator.Before:
                                webShipment.SpecialServicesRequested.CustomDeliveryWindowDetail.RequestDate = shipment.LTL.SpecialServices.CustomDelivery.OnBeforeAfterDate;
                                webShipment.SpecialServicesRequested.CustomDeliveryWindowDetail.RequestDateSpecified = true;
                                break;

                            case PriraVik.BusinessObjects.Shipping.LTLCustomDeliveryIndicator.Between:
                                webShipment.SpecialServicesRequested.CustomDeliveryWindowDetail.RequestRange = new WebShip.DateRange();
                                // StartDate and EndDate are copied as given into Begins and Ends,
                                // each with its Specified flag set.
                                webShipment.SpecialServicesRequested.CustomDeliveryWindowDetail.RequestRange.Begins = shipment.LTL.SpecialServices.CustomDelivery.StartDate;
                                webShipment.SpecialServicesRequested.CustomDeliveryWindowDetail.RequestRange.BeginsSpecified = true;
                                webShipment.SpecialServicesRequested.CustomDeliveryWindowDetail.RequestRange.Ends = shipment.LTL.SpecialServices.CustomDelivery.EndDate;
                                webShipment.SpecialServicesRequested.CustomDeliveryWindowDetail.RequestRange.EndsSpecified = true;
                                break;
                            case PriraVik.BusinessObjects.Shipping.LTLCustomDeliveryIndicator.After:
                                if (!string.IsNullOrEmpty(shipment.LTL.SpecialServices.CustomDelivery.DeliveryTime))
                                {
                                    DateTime requestTime;
                                    // DateTime.TryParse reads DeliveryTime using the current
                                    // culture. For example, the time-only text "14:30" parses to
                                    // today's date at 14:30.
                                    bool success = DateTime.TryParse(shipment.LTL.SpecialServices.CustomDelivery.DeliveryTime, out requestTime);
                                    if (success)
                                    {
                                        webShipment.SpecialServicesRequested.CustomDeliveryWindowDetail.RequestTime = requestTime;
                                    }
                                }

                                // RequestTimeSpecified is set even when DeliveryTime is empty or
                                // fails to parse. In that case RequestTime keeps whatever value
                                // the freshly created detail object holds.
                                webShipment.SpecialServicesRequested.CustomDeliveryWindowDetail.RequestTimeSpecified = true;
                                webShipment.SpecialServicesRequested.CustomDeliveryWindowDetail.RequestDate = shipment.LTL.SpecialServices.CustomDelivery.OnBeforeAfterDate;
                                webShipment.SpecialServicesRequested.CustomDeliveryWindowDetail.RequestDateSpecified = true;
                                break;
                            default:
                                // Reached only for window types not listed above; NONE never gets
                                // here because it is handled before the switch.
                                webShipment.SpecialServicesRequested.CustomDeliveryWindowDetail.RequestDateSpecified = false;
                                break;
                        }
                    }
                }

                // Email alerts are handed to PopulateEmailAlerts, with the LTL alert settings
                // passed separately from the shipment.
                if (shipment.LTL.SpecialServices.EmailAlerts.IsEnabled)
                {
                    PopulateEmailAlerts(shipment, ref webShipment, shipment.LTL.SpecialServices.EmailAlerts);
                }

                if (shipment.LTL.SpecialServices.FreezableProtection)
                {
                    AddShipmentSpecialServiceRequest("PROTECTION_FROM_FREEZING", ref webShipment);
                }

                if (shipment.LTL.SpecialServices.LimitedAccessDelivery)
                {
                    AddShipmentSpecialServiceRequest("LIMITED_ACCESS_DELIVERY", ref webShipment);
                }

                if (shipment.LTL.SpecialServices.Food)
                {
                    AddShipmentSpecialServiceRequest("FOOD", ref webShipment);
                }

                if (shipment.LTL.SpecialServices.TopLoadOnly)
                {
                    AddShipmentSpecialServiceRequest("TOP_LOAD", ref webShipment);
                }

                if (shipment.LTL.SpecialServices.DoNotBreakDownPallet)
                {
                    AddShipmentSpecialServiceRequest("DO_NOT_BREAK_DOWN_PALLETS", ref webShipment);
                }

                // The test is inverted: when TermsAndConditions is false, TERMS_AND_CONDITIONS is
                // handed to AddMaskedData, and when it is true nothing is added.
                if (!shipment.LTL.SpecialServices.TermsAndConditions)
                {
                    AddMaskedData(WebShip.LabelMaskableDataType.TERMS_AND_CONDITIONS, ref webShipment);
                }

                // Residential delivery and pickup are expressed as address flags rather than as
                // service names. Recipient.Address and Shipper.Address must therefore already be
                // set on webShipment.
                if (shipment.LTL.SpecialServices.ResidentialDelivery)
                {
                    webShipment.Recipient.Address.Residential = true;
                    webShipment.Recipient.Address.ResidentialSpecified = true;
                }

                if (shipment.LTL.SpecialServices.ResidentialPickup)
                {
                    webShipment.Shipper.Address.Residential = true;
                    webShipment.Shipper.Address.ResidentialSpecified = true;
                }

                // LiftGateRequired registers both liftgate services by name but creates no payment
                // entries; those come only from the LiftgateAtPickup and LiftgateAtDelivery
                // blocks. If those flags are also set, the same names reach
                // AddShipmentSpecialServiceRequest a second time.
                if (shipment.LTL.SpecialServices.LiftGateRequired)
                {
                    AddShipmentSpecialServiceRequest("LIFTGATE_PICKUP", ref webShipment);
                    AddShipmentSpecialServiceRequest("LIFTGATE_DELIVERY", ref webShipment);
                }

                // Inside pickup terms produce an INSIDE_PICKUP payment entry by the same
                // Prepaid-to-SHIPPER, otherwise-RECIPIENT rule.
                if (shipment.LTL.SpecialServices.InsidePickup)
                {
                    AddShipmentSpecialServiceRequest("INSIDE_PICKUP", ref webShipment);
                    if (shipment.LTL.SpecialServices.InsidePickupTerms != PriraVik.BusinessObjects.Shipping.LTLOtherTerms.NONE)
                    {
                        WebShip.FreightSpecialServicePayment freightSpecialServicePayment = new WebShip.FreightSpecialServicePayment();
                        freightSpecialServicePayment.PaymentType = shipment.LTL.SpecialServices.InsidePickupTerms == PriraVik.BusinessObjects.Shipping.LTLOtherTerms.Prepaid ? WebShip.FreightShipmentRoleType.SHIPPER : WebShip.FreightShipmentRoleType.RECIPIENT;
                        freightSpecialServicePayment.PaymentTypeSpecified = true;
                        freightSpecialServicePayment.SpecialService = "INSIDE_PICKUP";
                        AddFreightSpecialServicePayment(freightSpecialServicePayment, ref webShipment);
                    }
                }

                if (shipment.LTL.SpecialServices.DoNotBreakDownPallet)
                {
                    AddShipmentSpecialServiceRequest("DO_NOT_BREAK_DOWN_PALLETS", ref webShipment);
                }

                // Inside delivery terms produce an INSIDE_DELIVERY payment entry by the same rule.
                if (shipment.LTL.SpecialServices.InsideDelivery)
                {
                    AddShipmentSpecialServiceRequest("INSIDE_DELIVERY", ref webShipment);
                    if (shipment.LTL.SpecialServices.InsideDeliveryTerms != PriraVik.BusinessObjects.Shipping.LTLOtherTerms.NONE)
                    {
                        WebShip.FreightSpecialServicePayment freightSpecialServicePayment = new WebShip.FreightSpecialServicePayment();
                        freightSpecialServicePayment.PaymentType = shipment.LTL.SpecialServices.InsideDeliveryTerms == PriraVik.BusinessObjects.Shipping.LTLOtherTerms.Prepaid ? WebShip.FreightShipmentRoleType.SHIPPER : WebShip.FreightShipmentRoleType.RECIPIENT;
                        freightSpecialServicePayment.PaymentTypeSpecified = true;
                        freightSpecialServicePayment.SpecialService = "INSIDE_DELIVERY";
                        AddFreightSpecialServicePayment(freightSpecialServicePayment, ref webShipment);
                    }
                }

                // Handling charges can come from both the shipment and the first package. When
                // both are enabled, PopulateHandlingCharges runs twice: shipment settings first,
                // then the package settings.
                if (shipment.SpecialService.HandlingCharges != null)
                {
                    if (shipment.SpecialService.HandlingCharges.IsEnabled)
                    {
                        PopulateHandlingCharges(shipment, shipment.SpecialService.HandlingCharges, ref webShipment);
                    }
                }

                if (shipment.Packages.Count > 0 && shipment.Packages[0].SpecialServices.HandlingCharges != null)
                {
                    if (shipment.Packages[0].SpecialServices.HandlingCharges.IsEnabled)
                    {
                        PopulateHandlingCharges(shipment, shipment.Packages[0].SpecialServices.HandlingCharges, ref webShipment);
                    }
                }

                // Saturday delivery is a name-only, shipment-level service.
                if (shipment.SpecialService.SaturdayDelivery != null)
                {
                    if (shipment.SpecialService.SaturdayDelivery.IsEnabled)
                    {
                        AddShipmentSpecialServiceRequest("SATURDAY_DELIVERY", ref webShipment);
                    }
                }

                // Insight visibility is a top-level boolean on the request rather than a named
                // service, and its Specified flag is what makes it go out.
                if (shipment.SpecialService.BlockInsightVisibility != null)
                {
                    if (shipment.SpecialService.BlockInsightVisibility.IsEnabled)
                    {
                        webShipment.BlockInsightVisibility = true;
                        webShipment.BlockInsightVisibilitySpecified = true;
                    }
                }

                // express freight
                if (shipment.LTL != null)
                {
                    if (shipment.LTL.SpecialServices != null)
                    {
                        if (shipment.SpecialService.ExpressFreight != null && shipment.SpecialService.ExpressFreight.InsideDelivery)
                        {
                            AddShipmentSpecialServiceRequest("INSIDE_DELIVERY", ref webShipment);
                        }

                        if (shipment.SpecialService.ExpressFreight != null && shipment.SpecialService.ExpressFreight.InsidePickup)
                        {
                            AddShipmentSpecialServiceRequest("INSIDE_PICKUP", ref webShipment);
                        }

                        if (shipment.SpecialService.ExpressFreight != null)
                        {
                            // The express freight detail is sent only when both the load-and-count
                            // (above zero) and the booking number are present. An existing detail object
                            // is reused.
                            if (shipment.SpecialService.ExpressFreight.ShippersLoadAndCount > 0 && !string.IsNullOrEmpty(shipment.SpecialService.ExpressFreight.BookingNumber))
                            {
                                if (webShipment.ExpressFreightDetail == null)
                                {
                                    webShipment.ExpressFreightDetail = new WebShip.ExpressFreightDetail();
                                }

                                webShipment.ExpressFreightDetail.ShippersLoadAndCount = shipment.SpecialService.ExpressFreight.ShippersLoadAndCount;
                                webShipment.ExpressFreightDetail.BookingConfirmationNumber = shipment.SpecialService.ExpressFreight.BookingNumber;
                            }
                        }
                    }
                }

                // Broker select adds an IMPORT broker to the customs clearance detail, creating
                // that detail when absent. Brokers is replaced by a one-element array, so any
                // broker list already there is dropped, while other customs fields are kept.
                if (shipment.SpecialService.BrokerSelect != null)
                {
                    if (shipment.SpecialService.BrokerSelect.IsEnabled)
                    {
                        AddShipmentSpecialServiceRequest("BROKER_SELECT_OPTION", ref webShipment);
                        WebShip.BrokerDetail brokerDetail = new WebShip.BrokerDetail();
                        brokerDetail.Broker = new WebShip.Party();
                        brokerDetail.Broker.AccountNumber = shipment.SpecialService.BrokerSelect.AccountNumber;
                        brokerDetail.Broker.Address = new WebShip.Address();
                        // One street line is used when Address2 is null or empty and two
                        // otherwise; line one is always Address1.
                        Int32 streetLineCount = string.IsNullOrEmpty(shipment.SpecialService.BrokerSelect.Address2) ? 1 : 2;
                        brokerDetail.Broker.Address.StreetLines = new string[streetLineCount];
                        brokerDetail.Broker.Address.StreetLines[0] = shipment.SpecialService.BrokerSelect.Address1;
                        if (streetLineCount > 1)
                        {
                            brokerDetail.Broker.Address.StreetLines[1] = shipment.SpecialService.BrokerSelect.Address2;
                        }
                        brokerDetail.Broker.Address.City = shipment.SpecialService.BrokerSelect.City;
                        brokerDetail.Broker.Address.StateOrProvinceCode = shipment.SpecialService.BrokerSelect.State;
                        brokerDetail.Broker.Address.PostalCode = shipment.SpecialService.BrokerSelect.Zip;
                        brokerDetail.Broker.Address.CountryCode = shipment.SpecialService.BrokerSelect.Country;
                        brokerDetail.Broker.Contact = new WebShip.Contact();
                        brokerDetail.Broker.Contact.PersonName = shipment.SpecialService.BrokerSelect.BrokerName;
                        brokerDetail.Broker.Contact.EMailAddress = shipment.SpecialService.BrokerSelect.Email;
                        // Phone, Fax and PagerNumber are read for their Number or Extension, so
                        // each must be a non-null object even when the broker has no fax or pager.
                        brokerDetail.Broker.Contact.PhoneNumber = shipment.SpecialService.BrokerSelect.Phone.Number;
                        brokerDetail.Broker.Contact.PhoneExtension = shipment.SpecialService.BrokerSelect.Phone.Extension;
                        brokerDetail.Broker.Contact.FaxNumber = shipment.SpecialService.BrokerSelect.Fax.Number;
                        brokerDetail.Broker.Contact.PagerNumber = shipment.SpecialService.BrokerSelect.PagerNumber.Number;
                        brokerDetail.Broker.Contact.CompanyName = shipment.SpecialService.BrokerSelect.BrokerCompany;
                        // The broker type is fixed to IMPORT; this method produces no other broker
                        // type.
                        brokerDetail.Type = PriraVik.Shipping.WebServices.Labels.WebShip.BrokerType.IMPORT;
                        brokerDetail.TypeSpecified = true;
                        if(webShipment.CustomsClearanceDetail == null) webShipment.CustomsClearanceDetail = new WebShip.CustomsClearanceDetail();
                        webShipment.CustomsClearanceDetail.Brokers = new WebShip.BrokerDetail[] { brokerDetail };
                    }
                }
            }
        }
    }
}
