/*
 * Converts the LTL freight part of a shipment, along with sender billing data, into the freight
 * section of a web service shipment request. One private static method fills in several things:
 * printed references, who is billed and how, liability coverage, payor role, collect terms and one
 * freight line item per LTL line item. It also builds a single requested package line item that
 * links to every freight line item by Id. That package carries the summed weight, which is copied
 * to the shipment's total weight as well. Hazardous line items additionally request a dangerous
 * goods special service through AddShipmentSpecialServiceRequest.
 */
#region Using Directives
using System;
using System.Collections.Generic;
using System.Linq;
using WS = PriraVik.Shipping.WebServices.Labels.WebShip;
using FBO = PriraVik.BusinessObjects;
using FBOs = PriraVik.BusinessObjects.Shipping;


#endregion

namespace PriraVik.Shipping.WebServices.Labels.WebServicesConversion
{
    /// <summary>
    /// The shipment conversion class translates the ShipEngine representation of a shipment to the proprietary Web Services
    /// representation of a shipment.
    /// </summary>
    public partial class ShipmentConversion
    {

        #region Private Methods

        /// <summary>
        /// Populates LTL shipment information..
        /// </summary>
        /// <param name="shipment">The shipment object.</param>
        /// <param name="webShipment">The WS shipment object.</param>
        /// <param name="sender">The sender object.</param>
        /// <param name="sequenceNumber">The sequence number.</param>
        private static void PopulateFreightShipmentDetail(FBOs.Shipment shipment, ref WS.RequestedShipment webShipment, PriraVik.BusinessObjects.Sender sender, int sequenceNumber)
        {
            // Everything below runs only for LTL-enabled shipments; otherwise webShipment is left
            // exactly as it came in, with no freight detail or package line items added here.
            if (shipment.LTL.IsEnabled)
            {
                // totalWeight accumulates each line item's weight in the loop, and totalUnits
                // starts at LB but ends as the units of the last line item, so a shipment with no
                // line items reports 0 LB.
                decimal totalWeight = 0;
                WS.WeightUnits totalUnits = WS.WeightUnits.LB;
                // A new freight detail replaces whatever the request held before, so each field
                // below comes only from the shipment and sender passed in on this call.
                webShipment.FreightShipmentDetail = new WS.FreightShipmentDetail();

                //Set the declared value the LTL declared value
                webShipment.FreightShipmentDetail.DeclaredValuePerUnit = new WS.Money
                {
                    Amount = shipment.LTL.DeclaredValue.Amount,
                    Currency = shipment.LTL.DeclaredValue.Currency.ToString()
                };

                // Get any previously added printed references.
                System.Collections.Generic.List<WS.PrintedReference> Refs = new System.Collections.Generic.List<WS.PrintedReference>();
                if (webShipment.FreightShipmentDetail.PrintedReferences != null)
                {
                    Refs = webShipment.FreightShipmentDetail.PrintedReferences.ToList();
                }

                ///
                /// Handle BOL & Shipper Number
                ///
                if (shipment.LTL.BOLNumber.Length > 0)
                {
                    // Each non-empty reference string becomes one printed reference, added in a
                    // fixed order: BOL number first, then shipper number 1, then shipper number 2.
                    // Both shipper numbers use the SHIPPER_ID_NUMBER type. The paired Specified
                    // flag marks the enum Type as set so it is sent with the reference.
                    WS.PrintedReference AddRef = new WS.PrintedReference();
                    AddRef.Type = WS.PrintedReferenceType.BILL_OF_LADING;
                    AddRef.TypeSpecified = true;
                    AddRef.Value = shipment.LTL.BOLNumber;
                    Refs.Add(AddRef);
                }
                if (shipment.LTL.ShipperNumber1.Length > 0)
                {
                    // Shipper number 1 is added only when non-empty, after any BOL reference.
                    WS.PrintedReference AddRef = new WS.PrintedReference();
                    AddRef.Type = WS.PrintedReferenceType.SHIPPER_ID_NUMBER;
                    AddRef.TypeSpecified = true;
                    AddRef.Value = shipment.LTL.ShipperNumber1;
                    Refs.Add(AddRef);
                }
                if (shipment.LTL.ShipperNumber2.Length > 0)
                {
                    // Shipper number 2 uses the same reference type as shipper number 1, so two
                    // references of that type can appear together.
                    WS.PrintedReference AddRef = new WS.PrintedReference();
                    AddRef.Type = WS.PrintedReferenceType.SHIPPER_ID_NUMBER;
                    AddRef.TypeSpecified = true;
                    AddRef.Value = shipment.LTL.ShipperNumber2;
                    Refs.Add(AddRef);
                }
                if (Refs.Count > 0)
                {
                    // The array is assigned only when at least one reference was collected, so
                    // PrintedReferences stays null, not empty, when all three strings are empty.
                    webShipment.FreightShipmentDetail.PrintedReferences = Refs.ToArray();
                }

                //Insert in Alternate Billing Options here
                if (sender.AdditionalAccounts.Count > 0 && sender.AdditionalAccounts[0].BillToAccount)
                {
                    // This branch runs only when the sender has at least one additional account
                    // and the first one is marked BillToAccount. The account number comes from
                    // sender.LTLAccountNumber, while the city, country, postal code, state and
                    // company come from that first additional account's billing address.
                    webShipment.FreightShipmentDetail.AlternateBilling = new WS.Party();
                    webShipment.FreightShipmentDetail.AlternateBilling.AccountNumber = sender.LTLAccountNumber;
                    webShipment.FreightShipmentDetail.AlternateBilling.Address = new WS.Address();
                    webShipment.FreightShipmentDetail.AlternateBilling.Address.City = sender.AdditionalAccounts[0].BillingAddress.City;
                    webShipment.FreightShipmentDetail.AlternateBilling.Address.CountryCode = sender.AdditionalAccounts[0].BillingAddress.Country;
                    webShipment.FreightShipmentDetail.AlternateBilling.Address.PostalCode = sender.AdditionalAccounts[0].BillingAddress.PostalCode;
                    webShipment.FreightShipmentDetail.AlternateBilling.Address.ResidentialSpecified = false;
                    webShipment.FreightShipmentDetail.AlternateBilling.Address.StateOrProvinceCode = sender.AdditionalAccounts[0].BillingAddress.State;
                    // StreetLines length follows Address2: two lines (Address1, Address2) when
                    // Address2 has text, otherwise a single line holding Address1.
                    if (!String.IsNullOrEmpty(sender.AdditionalAccounts[0].BillingAddress.Address2))
                    {
                        webShipment.FreightShipmentDetail.AlternateBilling.Address.StreetLines = new string[2];
                        webShipment.FreightShipmentDetail.AlternateBilling.Address.StreetLines[0] = sender.AdditionalAccounts[0].BillingAddress.Address1;
                        webShipment.FreightShipmentDetail.AlternateBilling.Address.StreetLines[1] = sender.AdditionalAccounts[0].BillingAddress.Address2;
                    }
                    else
                    {
                        webShipment.FreightShipmentDetail.AlternateBilling.Address.StreetLines = new string[1];
                        webShipment.FreightShipmentDetail.AlternateBilling.Address.StreetLines[0] = sender.AdditionalAccounts[0].BillingAddress.Address1;
                    }

                    // Company name comes from the additional account's billing address, but the
                    // person name and phone number come from the sender itself.
                    webShipment.FreightShipmentDetail.AlternateBilling.Contact = new WS.Contact();
                    webShipment.FreightShipmentDetail.AlternateBilling.Contact.CompanyName = sender.AdditionalAccounts[0].BillingAddress.Company;
                    webShipment.FreightShipmentDetail.AlternateBilling.Contact.PersonName = sender.Contact;
                    webShipment.FreightShipmentDetail.AlternateBilling.Contact.PhoneNumber = sender.PhoneNumber.PhoneNumber;
                }
                else  //Pay for LTL shipment only - no need to override to collect.
                {
                    // Without an alternate bill-to account, the freight account number and billing
                    // contact come from the shipment's own LTL billing address. Its AddressLines
                    // list is copied whole into StreetLines.
                    webShipment.FreightShipmentDetail.PriraVikFreightAccountNumber = shipment.LTL.BillingAddress.AccountNumber;
                    webShipment.FreightShipmentDetail.PriraVikFreightBillingContactAndAddress = new WS.ContactAndAddress();

                    webShipment.FreightShipmentDetail.PriraVikFreightBillingContactAndAddress.Address = new WS.Address();
                    webShipment.FreightShipmentDetail.PriraVikFreightBillingContactAndAddress.Address.StreetLines = shipment.LTL.BillingAddress.AddressLines.ToArray();
                    webShipment.FreightShipmentDetail.PriraVikFreightBillingContactAndAddress.Address.City = shipment.LTL.BillingAddress.City;
                    webShipment.FreightShipmentDetail.PriraVikFreightBillingContactAndAddress.Address.CountryCode = shipment.LTL.BillingAddress.Country;
                    webShipment.FreightShipmentDetail.PriraVikFreightBillingContactAndAddress.Address.PostalCode = shipment.LTL.BillingAddress.Zip;
                    webShipment.FreightShipmentDetail.PriraVikFreightBillingContactAndAddress.Address.ResidentialSpecified = false;
                    webShipment.FreightShipmentDetail.PriraVikFreightBillingContactAndAddress.Address.StateOrProvinceCode = shipment.LTL.BillingAddress.State;

                    webShipment.FreightShipmentDetail.PriraVikFreightBillingContactAndAddress.Contact = new WS.Contact();
                    webShipment.FreightShipmentDetail.PriraVikFreightBillingContactAndAddress.Contact.CompanyName = shipment.LTL.BillingAddress.CompanyName;
                    webShipment.FreightShipmentDetail.PriraVikFreightBillingContactAndAddress.Contact.PhoneNumber = shipment.LTL.BillingAddress.Phone.Number;

                    //Hazmat Contact and offeror information
                    if (shipment.LTL.SpecialServices.HazMat.IsEnabled)
                    {
                        // Hazmat emergency contact data is set only in this branch, so it is not
                        // sent when alternate billing is used. Each value is checked for null
                        // before its length, and an empty string leaves the corresponding field
                        // unset.
                        if (shipment.LTL.SpecialServices.HazMat.EmergencyPhoneNumber != null)
                        {
                            if (shipment.LTL.SpecialServices.HazMat.EmergencyPhoneNumber.Number.Length > 0)
                            {
                                webShipment.FreightShipmentDetail.HazardousMaterialsEmergencyContactNumber = shipment.LTL.SpecialServices.HazMat.EmergencyPhoneNumber.Number;
                            }
                        }
                        if (shipment.LTL.SpecialServices.HazMat.EmergancyContactName != null)
                        {
                            if (shipment.LTL.SpecialServices.HazMat.EmergancyContactName.Length > 0)
                            {
                                webShipment.FreightShipmentDetail.HazardousMaterialsOfferor = shipment.LTL.SpecialServices.HazMat.EmergancyContactName;
                            }
                        }
                    }
                }

                ///
                /// Handle liability Pieces
                /// 
                webShipment.FreightShipmentDetail.LiabilityCoverageDetail = new WS.LiabilityCoverageDetail();
                // Coverage amount is added only for a positive excess liability and is always
                // labelled USD. The LiabilityCoverageDetail object itself is attached even when
                // neither amount nor type is set.
                if (shipment.LTL.ExcessLiabilityAmount > decimal.Zero)
                {
                    webShipment.FreightShipmentDetail.LiabilityCoverageDetail.CoverageAmount = new WS.Money();
                    webShipment.FreightShipmentDetail.LiabilityCoverageDetail.CoverageAmount.Amount = shipment.LTL.ExcessLiabilityAmount;
                    webShipment.FreightShipmentDetail.LiabilityCoverageDetail.CoverageAmount.Currency = "USD";
                }
                // NONE means no goods type was chosen, so coverage type and its Specified flag
                // stay unset; otherwise the extension method maps the business enum to the web
                // coverage type.
                if (shipment.LTL.GoodsType != FBOs.LTLArticleType.NONE)
                {
                    webShipment.FreightShipmentDetail.LiabilityCoverageDetail.CoverageType = shipment.LTL.GoodsType.ToWebCoverageType();
                    webShipment.FreightShipmentDetail.LiabilityCoverageDetail.CoverageTypeSpecified = true;
                }

                if (shipment.LTL.PayorRoleType != FBOs.FreightPayorRoleType.NONE)
                {
                    // The payor role is sent only when it is not NONE, with RoleSpecified set so
                    // the mapped value is included.
                    webShipment.FreightShipmentDetail.Role = shipment.LTL.PayorRoleType.ToWebRole();
                    webShipment.FreightShipmentDetail.RoleSpecified = true;
                }

                ///
                /// Handle Shipper terms attached directly to the Shipment object and PayorRole
                /// 
                if (shipment.LTL.ShipmentTerms == FBOs.PaymentTypesLTL.Prepaid)
                {
                    // Prepaid maps to STANDARD and CollectSection7 maps to
                    // NON_RECOURSE_SHIPPER_SIGNED. Any other term leaves CollectTermsType unset
                    // with its Specified flag false.
                    webShipment.FreightShipmentDetail.CollectTermsType = WS.FreightCollectTermsType.STANDARD;
                    webShipment.FreightShipmentDetail.CollectTermsTypeSpecified = true;
                }
                else if (shipment.LTL.ShipmentTerms == FBOs.PaymentTypesLTL.CollectSection7)
                {
                    webShipment.FreightShipmentDetail.CollectTermsType = WS.FreightCollectTermsType.NON_RECOURSE_SHIPPER_SIGNED;
                    webShipment.FreightShipmentDetail.CollectTermsTypeSpecified = true;
                }
                // Handling unit counts are sent as strings, both for the shipment total here and
                // for each line item below.
                webShipment.FreightShipmentDetail.TotalHandlingUnits = shipment.LTL.TotalHandlingUnits.ToString();
            
                // Line Items

                webShipment.FreightShipmentDetail.LineItems = new WS.FreightShipmentLineItem[shipment.LTL.LineItems.Count];
                // One requested package line item stands for the whole freight shipment. Its
                // associated freight line items array has the same length and indexing as the
                // freight line items array.
                webShipment.RequestedPackageLineItems = new WS.RequestedPackageLineItem[1];
                webShipment.RequestedPackageLineItems[0] = new WS.RequestedPackageLineItem();
                webShipment.RequestedPackageLineItems[0].AssociatedFreightLineItems = new WS.AssociatedFreightLineItemDetail[shipment.LTL.LineItems.Count];
                // The package's physical packaging defaults to PALLET when there are no line
                // items; otherwise it ends up as the packaging of the last line item.
                WS.PhysicalPackagingType pkg = WS.PhysicalPackagingType.PALLET;
                for (int cntItem = 0; cntItem < shipment.LTL.LineItems.Count; cntItem++)
                {
                    FBOs.LTLLineItem ltlLineItem = shipment.LTL.LineItems[cntItem];
                    webShipment.FreightShipmentDetail.LineItems[cntItem] = new WS.FreightShipmentLineItem();
                    webShipment.FreightShipmentDetail.LineItems[cntItem].Description = ltlLineItem.Description;
                    // Dimensions are left unset when absent or when the dimension string contains
                    // "0x0x0". Otherwise they are converted with LB passed to the conversion.
                    if (ltlLineItem.Dimensions != null && !ltlLineItem.Dimensions.DimensionString.Contains("0x0x0"))
                    {
                        webShipment.FreightShipmentDetail.LineItems[cntItem].Dimensions = ltlLineItem.Dimensions.ToWebDimensions(WS.WeightUnits.LB);
                    }
                    if (ltlLineItem.NMFCClass != FBOs.LTLNMFCClassType.NONE)
                    {
                        // Freight class is sent only for an NMFC class other than NONE, with
                        // FreightClassSpecified set alongside it.
                        webShipment.FreightShipmentDetail.LineItems[cntItem].FreightClass = ltlLineItem.NMFCClass.ToWebFreightClass();
                        webShipment.FreightShipmentDetail.LineItems[cntItem].FreightClassSpecified = true;
                    }

                    webShipment.FreightShipmentDetail.LineItems[cntItem].HandlingUnits = ltlLineItem.NumberOfHandlingUnits.ToString();
                    if (ltlLineItem.HazMatFlag)
                    {
                        // Each hazardous line item requests the DANGEROUS_GOODS special service on
                        // the shipment and marks itself as hazardous materials, so the request
                        // call repeats once per hazardous item.
                        AddShipmentSpecialServiceRequest("DANGEROUS_GOODS", ref webShipment);
                        webShipment.FreightShipmentDetail.LineItems[cntItem].HazardousMaterials = WS.HazardousCommodityOptionType.HAZARDOUS_MATERIALS;
                        webShipment.FreightShipmentDetail.LineItems[cntItem].HazardousMaterialsSpecified = true;
                    }
                    if (ltlLineItem.NMFCItemNumber.Length > 0)
                    {
                        // NMFC code and purchase order number are copied only when non-empty;
                        // pieces always come from the item's package count.
                        webShipment.FreightShipmentDetail.LineItems[cntItem].NmfcCode = ltlLineItem.NMFCItemNumber;
                    }
                    webShipment.FreightShipmentDetail.LineItems[cntItem].Packaging = ltlLineItem.Packaging.ToLTLWebPackaging();
                    // pkg is overwritten on every pass, which is why the package's packaging
                    // reflects the last line item.
                    pkg = webShipment.FreightShipmentDetail.LineItems[cntItem].Packaging;     
                    webShipment.FreightShipmentDetail.LineItems[cntItem].PackagingSpecified = true;
                    webShipment.FreightShipmentDetail.LineItems[cntItem].Pieces = ltlLineItem.NumberOfPackages.ToString();
                    // Ids are 1-based positions: items at indexes 0, 1 and 2 get "1", "2" and "3".
                    // The associated freight item built below reuses the same Id, which is how the
                    // single package refers to each freight line.
                    webShipment.FreightShipmentDetail.LineItems[cntItem].Id = (cntItem + 1).ToString();
                    if (ltlLineItem.PurchaseOrderNumber.Length > 0)
                    {
                        webShipment.FreightShipmentDetail.LineItems[cntItem].PurchaseOrderNumber = ltlLineItem.PurchaseOrderNumber;
                    }

                    webShipment.FreightShipmentDetail.LineItems[cntItem].Weight = new WS.Weight();
                    webShipment.FreightShipmentDetail.LineItems[cntItem].Weight.Units = ltlLineItem.WeightType.ToWeightUnits();
                    // The item weight is converted to decimal and also added to the running total,
                    // in the item's own units.
                    webShipment.FreightShipmentDetail.LineItems[cntItem].Weight.Value = Convert.ToDecimal(ltlLineItem.Weight);
                    totalWeight += Convert.ToDecimal(ltlLineItem.Weight);
                    // totalUnits keeps only the most recent item's units.
                    totalUnits = ltlLineItem.WeightType.ToWeightUnits();

                    //Construct the associated freight items
                    webShipment.RequestedPackageLineItems[0].AssociatedFreightLineItems[cntItem] = new WS.AssociatedFreightLineItemDetail();
                    webShipment.RequestedPackageLineItems[0].AssociatedFreightLineItems[cntItem].Id = webShipment.FreightShipmentDetail.LineItems[cntItem].Id;
                }
                // The caller's sequenceNumber becomes the single package's sequence number, as a
                // string.
                webShipment.RequestedPackageLineItems[0].SequenceNumber = sequenceNumber.ToString();
                webShipment.RequestedPackageLineItems[0].PhysicalPackaging = pkg;
                webShipment.RequestedPackageLineItems[0].PhysicalPackagingSpecified = true;
                webShipment.RequestedPackageLineItems[0].Weight = new WS.Weight();
                // Package weight and shipment total weight carry the same summed value and
                // last-item units; for example, items of 120 LB and 80 LB give 200 LB on both.
                webShipment.RequestedPackageLineItems[0].Weight.Value = totalWeight;
                webShipment.RequestedPackageLineItems[0].Weight.Units = totalUnits;

                // TotalWeight mirrors the package weight, since the single package holds every
                // freight line item.
                webShipment.TotalWeight = new WS.Weight();
                webShipment.TotalWeight.Value = totalWeight;
                webShipment.TotalWeight.Units = totalUnits;
            }
          }
        #endregion
    }
}
