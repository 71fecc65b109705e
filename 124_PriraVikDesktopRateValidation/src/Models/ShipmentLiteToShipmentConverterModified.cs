/*
 * Builds a full Shipment rating model from a lighter ShipmentLite input.
 * ConvertShipmentLiteToShipment starts from an empty Shipment and fills it in a fixed order:
 * shipment-level fields, recipient, sender, one Package per input package, shipment special
 * services, and last the LTL freight data, but only when LTL line items exist. The order matters,
 * because the LTL step can override the payment type set earlier. Some helpers also write back
 * into the input: a zero COD amount becomes 1500, and the PriorityAlert flag is reset from PAType.
 */
using System;
using PriraVik.BusinessObjects.Shipping;
using PriraVik.Rating.BusinessObjects.Models;


using HazardousItem = PriraVik.BusinessObjects.HazardousItem;
namespace PriraVik.Desktop.RateValidation.Models
{
    public class ShipmentLiteToShipmentConverterModified
    {
        /// <summary>
        /// Compared with the integer value of ServiceType. A match enters the SmartPostServiceTypes
        /// mapping and is mapped to SmartPostParcelPost.
        /// </summary>
        private const int InterEuroMailServiceTypeId = 999;

        /// <summary>
        /// lite.Recipient, Sender, Packages, ShipmentSpecialServices, LTLFreight and its
        /// LTLLineItems are all dereferenced without null checks, so each must be present.
        /// isFSMSRate only affects the SmartPost branch of ConvertShipment.
        /// </summary>
        public Shipment ConvertShipmentLiteToShipment(ShipmentLite lite, bool isFSMSRate)
        {
            var s = new Shipment();

            ConvertShipment(ref s, lite, isFSMSRate);
            ConvertRecipient(ref s, lite.Recipient);
            ConvertSender(ref s, lite.Sender);
            // The index is passed rather than the package so that the helpers can read both the
            // matching input package and the shipment-level special services.
            for (int i = 0; i < lite.Packages.Count; i++)
            {
                ConvertPackage(ref s, lite, i);
            }

            ConvertShipmentSpecialServices(ref s, lite.ShipmentSpecialServices);

            // An empty line-item list skips all LTL data, including billing addresses and LTL
            // special services.
            if (lite.LTLFreight.LTLLineItems.Count > 0)
                ConvertLTL(ref s, lite);
            return s;
        }

        /// <summary>
        /// Runs after ConvertShipment, so a Shipper payor overrides the payment type that was
        /// copied earlier from lite.PaymentType.
        /// </summary>
        private void ConvertLTL(ref Shipment s, ShipmentLite lite)
        {
            ConvertLTLBillingAddress(ref s, lite.LTLFreight.BillingAddress);
            ConvertLTLAlternateBillingAddress(ref s, lite.LTLFreight.AlternateBillingAddress);
            s.LTL.PayorRoleType = lite.LTLFreight.LTLFreightPayorRoleType;
            if (s.LTL.PayorRoleType == FreightPayorRoleType.Shipper)
                s.Payment.PaymentType = PaymentTypes.Sender;
            s.LTL.ShipmentTerms = lite.LTLFreight.LTLPaymentType;
            ConvertLTLSpecialServices(ref s, lite.LTLFreight.SpecialServices);
            // Line items are added as the same objects the input holds.
            foreach (var lineItem in lite.LTLFreight.LTLLineItems)
            {

                s.LTL.LineItems.Add(lineItem);
            }
        }

        /// <summary>
        /// Copies seven address fields. Unlike the alternate address, this one is used without a
        /// null check.
        /// </summary>
        private void ConvertLTLBillingAddress(ref Shipment s, LTLBillingAddressLite address)
        {
            s.LTL.BillingAddress.AccountNumber = address.AccountNumber;
            s.LTL.BillingAddress.CompanyName = address.CompanyName;
            s.LTL.BillingAddress.Address1 = address.Address1;
            s.LTL.BillingAddress.City = address.City;
            s.LTL.BillingAddress.State = address.State;
            s.LTL.BillingAddress.Zip = address.Zip;
            s.LTL.BillingAddress.Country = address.Country;
        }

        private void ConvertLTLAlternateBillingAddress(ref Shipment s, LTLAlternateBillingAddressLite address)
        {
            // A null alternate address leaves the shipment's alternate billing address at its
            // defaults.
            if (address != null)
            {
                s.LTL.AlternateBillingAddress.AccountNumber = address.AccountNumber;
                s.LTL.AlternateBillingAddress.CompanyName = address.CompanyName;
                s.LTL.AlternateBillingAddress.Address1 = address.Address1;
                s.LTL.AlternateBillingAddress.City = address.City;
                s.LTL.AlternateBillingAddress.State = address.State;
                s.LTL.AlternateBillingAddress.Zip = address.Zip;
                s.LTL.AlternateBillingAddress.Country = address.Country;
            }
        }

        /// <summary>
        /// Each flag can only be switched on. A false input leaves the target at whatever the
        /// Shipment already holds.
        /// </summary>
        private void ConvertLTLSpecialServices(ref Shipment s, LTLSpecialServicesLite special)
        {
            // Only a positive amount enables COD, so zero or a negative amount leaves COD off.
            if (special.CODAmount > 0)
            {
                s.LTL.SpecialServices.COD.IsEnabled = true;
                s.LTL.SpecialServices.COD.Amount = special.CODAmount;
            }
            if (special.CallBeforeDelivery)
            {
                s.LTL.SpecialServices.CallBeforeDelivery = true;
            }
            if (special.EmailAlerts)
            {
                // Only the enabled flag is set, and no other email alert data is copied.
                s.LTL.SpecialServices.EmailAlerts.IsEnabled = true;
            }
            if (special.FreezableProtection)
            {
                s.LTL.SpecialServices.FreezableProtection = true;
            }
            if (special.GuaranteedPlus)
            {
                s.LTL.SpecialServices.GuaranteedPlus = true;
            }
            if (special.InsideDelivery)
            {
                s.LTL.SpecialServices.InsideDelivery = true;
            }
            if (special.InsidePickup)
            {
                s.LTL.SpecialServices.InsidePickup = true;
            }
            if (special.LiftgateAtDelivery)
            {
                s.LTL.SpecialServices.LiftgateAtDelivery = true;
            }
            if (special.LiftgateAtPickup)
            {
                s.LTL.SpecialServices.LiftgateAtPickup = true;
            }
            if (special.LiftGateRequired)
            {
                s.LTL.SpecialServices.LiftGateRequired = true;
            }
            if (special.LimitedAccessDelivery)
            {
                s.LTL.SpecialServices.LimitedAccessDelivery = true;
            }
            if (special.LimitedAccessPickup)
            {
                s.LTL.SpecialServices.LimitedAccessPickup = true;
            }
            if (special.OversizeExtremeLength)
            {
                s.LTL.SpecialServices.OversizeExtremeLength = true;
            }
            if (special.OverLength)
            {
                s.LTL.SpecialServices.OverLength = true;
            }
        }

        /// <summary>
        /// Copies service, packaging, payment, date and customs data, and applies the SmartPost
        /// rules when a hub ID is present.
        /// </summary>
        private void ConvertShipment(ref Shipment s, ShipmentLite lite, bool isFSMSRate)
        {
            s.Service = lite.ServiceType;
            s.PackageType = lite.PackageType;
            s.AdmissibilityPackageType = lite.AdmissibilityPackageType;
            s.GroupID = lite.GroupID;
            // OneRate is copied only when both the sender and the recipient country are "US".
            // Otherwise it keeps its default.
            if (lite.Sender.Country == "US" && lite.Recipient.Country == "US")
                s.SpecialService.OneRate.IsEnabled = lite.IsOneRateEnabled;
            s.Sender.AccountNumber = lite.Sender.AccountNumber;
            s.Sender.USPSMailerID = lite.Sender.USPSMailerID;
            // The SmartPost setup runs only when HubID is not blank and the service is either the
            // 999 ID or a ServiceType whose name contains "SmartPost".
            if (!string.IsNullOrWhiteSpace(lite.SmartPost.HubID))
            {
                if ((int)lite.ServiceType == InterEuroMailServiceTypeId || lite.ServiceType.ToString().Contains("SmartPost"))
                {
                    // In the FSMS case the service type comes from the first package's weight, and
                    // the recipient gets fixed company and address line values.
                    if (isFSMSRate)
                    {
                        SmartPostServiceTypes serviceType = SmartPostServiceTypes.NONE;
                        // With no packages, serviceType stays NONE.
                        if (lite.Packages != null && lite.Packages.Count > 0)
                        {
                            serviceType = ConvertSmartPostServiceToFSMS(lite.ServiceType, lite.Packages[0].Weight);
                        }
                        s.SmartPost.IsEnabled = true;
                        s.SmartPost.ServiceType = serviceType;
                        s.Recipient.CompanyName = "Company";
                        s.Recipient.Address1 = "Address Line 1";
                    }

                    s.SmartPost.SmartPostCustomerID = lite.Sender.USPSMailerID;
                    s.SmartPost.EndorsementType = lite.SmartPost.EndorsementType;
                    // Only the text before the first hyphen is kept, trimmed: "1234 - ABC" becomes
                    // "1234". A hub ID with no hyphen is copied as it is.
                    if (lite.SmartPost.HubID.Contains("-"))
                    {
                        s.SmartPost.HubID = lite.SmartPost.HubID.Split(Convert.ToChar("-"))[0].Trim();
                    }
                    else
                    {
                        s.SmartPost.HubID = lite.SmartPost.HubID;
                    }
                    // The 999 ID maps to SmartPostParcelPost. Any other service is parsed by its
                    // name into SmartPostServiceTypes, and Enum.Parse throws an ArgumentException
                    // if no member has that name.
                    if ((int)lite.ServiceType == InterEuroMailServiceTypeId)
                    {
                        s.SmartPost.ServiceType = SmartPostServiceTypes.SmartPostParcelPost;
                    }
                    else
                    {
                        s.SmartPost.ServiceType =
                            (SmartPostServiceTypes)Enum.Parse(typeof(SmartPostServiceTypes), lite.ServiceType.ToString());
                    }
                    
                }
            }
            s.Payment.PaymentType = lite.PaymentType;
            s.DropOffType = lite.DropOffType;
            s.ShipDate = lite.ShipDate;
            // The currency is set in every case, even when no customs amount is copied below.
            s.International.TotalCustomsValue.Currency = lite.CustomsValueCurrency;
            // The amount is copied for a cross-border shipment with a positive customs value, or
            // for a shipment within one country other than US or CA. For example, DE to DE copies
            // even a zero value, while US to CA with a value of 0 copies nothing.
            if ((lite.Sender.Country != lite.Recipient.Country && lite.CustomsValue > 0) || (lite.Sender.Country == lite.Recipient.Country && lite.Sender.Country != "US" && lite.Sender.Country != "CA"))
            {
                s.International.TotalCustomsValue.Amount = lite.CustomsValue;
                s.International.TotalCustomsValue.Currency = lite.CustomsValueCurrency;
            }

            s.BatchGUID = lite.UniqueBatchID;
            // Each commodity is cloned rather than shared with the input.
            foreach (var commodity in lite.CommodityList)
            {
                s.International.Commodities.Add(commodity.CloneObject());
            }
            // For documents, the cloned commodities are discarded and an empty Commodities
            // collection is put in their place.
            if (lite.CommodityType == InternationalCommodityType.Document)
            {
                s.International.Commodities = new Commodities();
            }
            s.International.DocumentOrCommodity = lite.CommodityType;
        }

        /// <summary>
        /// Maps a ServiceType to a SmartPostServiceTypes value and then adjusts the result by
        /// weight. Any unlisted service, including the 999 ID, maps to SmartPostParcelSelect.
        /// </summary>
        private SmartPostServiceTypes ConvertSmartPostServiceToFSMS(ServiceType serviceType, double wgt)
        {
            var retVal = SmartPostServiceTypes.NONE;

            switch (serviceType)
            {
                case BusinessObjects.Shipping.ServiceType.SmartPostParcelPost:
                    retVal = SmartPostServiceTypes.SmartPostParcelPost;
                    break;
                case BusinessObjects.Shipping.ServiceType.SmartPostMedia:
                    retVal = SmartPostServiceTypes.SmartPostMedia;
                    break;
                case BusinessObjects.Shipping.ServiceType.SmartPostParcelSelect:
                    retVal = SmartPostServiceTypes.SmartPostParcelSelect;
                    break;
                case BusinessObjects.Shipping.ServiceType.SmartPostBoundPrintedMatter:
                    retVal = SmartPostServiceTypes.SmartPostBoundPrintedMatter;
                    break;
                case BusinessObjects.Shipping.ServiceType.SmartPostReturns:
                    retVal = SmartPostServiceTypes.SmartPostReturns;
                    break;
                default:
                    retVal = SmartPostServiceTypes.SmartPostParcelSelect;
                    break;
            }

            // A weight of 1 is the boundary: SmartPostParcelPost at 2 becomes
            // SmartPostParcelSelect, and SmartPostParcelSelect at 0.4 becomes SmartPostParcelPost.
            // Media, BoundPrintedMatter and Returns are never changed by weight.
            if (retVal == SmartPostServiceTypes.SmartPostParcelPost && wgt >= 1)
            {
                retVal = SmartPostServiceTypes.SmartPostParcelSelect;
            }
            else if (retVal == SmartPostServiceTypes.SmartPostParcelSelect && wgt < 1)
            {
                retVal = SmartPostServiceTypes.SmartPostParcelPost;
            }
            return retVal;
        }

        /// <summary>
        /// Switches on shipment-level services from the input flags. Services that are off in the
        /// input are left untouched.
        /// </summary>
        private void ConvertShipmentSpecialServices(ref Shipment s, ShipmentLevelSpecialServicesLite special)
        {
            if (special.Alcohol)
            {
                s.SpecialService.Alcohol.IsEnabled = true;
            }
            if (special.COD)
            {
                s.SpecialService.COD.IsEnabled = true;
                // A zero amount is replaced with 1500 in the input object as well, so converting
                // the same input again sees 1500. A negative amount passes through unchanged.
                if (special.CODAmount == 0)
                {
                    special.CODAmount = 1500;
                    s.SpecialService.COD.Amount = special.CODAmount;
                }
                else
                {
                    s.SpecialService.COD.Amount = special.CODAmount;
                }

            }
            if (special.HomeDeliveryOptions != HomeDeliveryType.None)
            {
                s.SpecialService.HomeDeliveryOptions.IsEnabled = true;
                // Any option other than None enables home delivery, but DeliveryType is set only
                // for the three listed values. Any other value keeps its default.
                switch (special.HomeDeliveryOptions)
                {
                    case HomeDeliveryType.Appointment:
                        s.SpecialService.HomeDeliveryOptions.DeliveryType = HomeDeliveryType.Appointment;
                        break;
                    case HomeDeliveryType.Evening:
                        s.SpecialService.HomeDeliveryOptions.DeliveryType = HomeDeliveryType.Evening;
                        break;
                    case HomeDeliveryType.DateCertain:
                        s.SpecialService.HomeDeliveryOptions.DeliveryType = HomeDeliveryType.DateCertain;
                        break;
                }
            }
            if (special.Returns != ReturnType.None)
            {
                s.SpecialService.Returns.IsEnabled = true;
                // Returns is enabled for any value other than None, and only the three listed
                // values also enable a label option.
                switch (special.Returns)
                {
                    case ReturnType.EmailLabel:
                        s.Returns.EmailLabels.IsEnabled = true;
                        break;
                    case ReturnType.Print:
                        s.Returns.PrintedLabel.IsEnabled = true;
                        break;
                    case ReturnType.ReturnTag:
                        s.Returns.ReturnTags.IsEnabled = true;
                        break;
                }
            }
            if (special.SaturdayDelivery)
            {
                s.SpecialService.SaturdayDelivery.IsEnabled = true;
            }
            if (special.BrokerSelect)
            {

                s.SpecialService.BrokerSelect.IsEnabled = true;
                // BrokerID receives the enum member's name as text.
                s.SpecialService.BrokerSelect.BrokerID = special.BrokerClearanceBrokerageType.ToString();
            }
            if (special.InsideDelivery)
            {
                s.SpecialService.ExpressFreight.InsideDelivery = true;
            }
            if (special.InsidePickup)
            {
                s.SpecialService.ExpressFreight.InsidePickup = true;
            }
            // Hold-at-location data is copied only when HALFlag is set. IsEnabled is taken from
            // the input, so it can still be false.
            if (special.HoldAtLocation.HALFlag)
            {
                s.SpecialService.HoldAtLocation.Zip = special.HoldAtLocation.Zip;
                s.SpecialService.HoldAtLocation.IsEnabled = special.HoldAtLocation.IsEnabled;
            }
    
        }

        /// <summary>
        /// Copies only location fields. The account number and mailer ID are set earlier by
        /// ConvertShipment.
        /// </summary>
        private void ConvertSender(ref Shipment s, SenderLite sender)
        {
            s.Sender.City = sender.City;
            s.Sender.State = sender.State;
            s.Sender.Zip = sender.Zip;
            s.Sender.Country = sender.Country;
        }

        private void ConvertRecipient(ref Shipment s, RecipientLite recipient)
        {
            s.Recipient.City = recipient.City;
            s.Recipient.State = recipient.State;
            s.Recipient.Zip = recipient.Zip;
            s.Recipient.Country = recipient.Country;
            s.Recipient.Residential = recipient.IsResidential;
            // Outside US, CA, MX and BR, a non-blank CityName replaces City. For example, country
            // "GB" with City "x" and CityName "London" ends with City "London".
            if (recipient.Country != "US" && recipient.Country != "CA" && recipient.Country != "MX" && recipient.Country != "BR" && (!string.IsNullOrWhiteSpace(recipient.CityName)))
            {
                s.Recipient.City = recipient.CityName;
            }
        }

        /// <summary>
        /// Copies weight and dimension data, then applies the special services before the package
        /// is added to the shipment.
        /// </summary>
        private void ConvertPackage(ref Shipment s, ShipmentLite shipment, int i)
        {
            var p = new Package();

            p.NumberOfPackages = shipment.Packages[i].NumberOfPackages;
            p.Weight = shipment.Packages[i].Weight;
            p.WeightType = shipment.Packages[i].WeightType;
            p.Dimensions = shipment.Packages[i].Dimensions;
            ConvertPackageSpecialServices(ref s, ref p, shipment, i);
            s.Packages.Add(p);
        }

        private void ConvertPackageSpecialServices(ref Shipment s, ref Package p, ShipmentLite shipment, int i)
        {
            // This is an assignment, not a comparison. It sets the input's PriorityAlert to
            // whether PAType is not None, then tests that result, so the input flag is overwritten
            // on every package.
            if (shipment.ShipmentSpecialServices.PriorityAlert = shipment.ShipmentSpecialServices.PAType != PriraVik.Rating.BusinessObjects.Enums.PriorityAlertType.None)
            {
                p.SpecialServices.PriorityAlert.IsEnabled = true;
                switch (shipment.ShipmentSpecialServices.PAType)
                {
                    case PriraVik.Rating.BusinessObjects.Enums.PriorityAlertType.PriorityAlertPlus:
                        p.SpecialServices.PriorityAlert.PriorityAlertFlag = false;
                        p.SpecialServices.PriorityAlert.PriorityAlertPlusFlag = true;
                        break;
                    case PriraVik.Rating.BusinessObjects.Enums.PriorityAlertType.PriorityAlert:
                        p.SpecialServices.PriorityAlert.PriorityAlertPlusFlag = false;
                        p.SpecialServices.PriorityAlert.PriorityAlertFlag = true;
                        break;
                    // Reached only for a PAType other than None and the two listed values. Both
                    // flags are cleared, but the priority alert stays enabled.
                    default:
                        p.SpecialServices.PriorityAlert.PriorityAlertFlag = false;
                        p.SpecialServices.PriorityAlert.PriorityAlertPlusFlag = false;
                        break;
                }
            }

            // The shipment-level signature option is applied to each package.
            if (shipment.ShipmentSpecialServices.SignatureOptions != SignatureTypes.None)
            {
                p.SpecialServices.SignatureOptions.IsEnabled = true;
                p.SpecialServices.SignatureOptions.SignatureType = shipment.ShipmentSpecialServices.SignatureOptions;
            }
            // Zero counts here, so a zero amount is copied with the shipment-level currency. Only
            // a negative amount is skipped.
            if (shipment.Packages[i].SpecialServices.DeclaredValueAmount >= 0)
            {
                p.SpecialServices.DeclaredValue.Amount = shipment.Packages[i].SpecialServices.DeclaredValueAmount;
                p.SpecialServices.DeclaredValue.Currency = shipment.DeclaredValueCurrency;
            }
            if (shipment.Packages[i].SpecialServices.IsDryIce)
            {
                p.SpecialServices.DryIce.IsEnabled = true;
                // The dry ice weight is always set to 1, whatever the package weight.
                p.SpecialServices.DryIce.Weight = 1;
            }
            if (shipment.Packages[i].SpecialServices.IsNonStandardPackaging)
            {
                p.SpecialServices.NonStandardPackage.IsEnabled = true;
            }
            // Accessible and inaccessible types set shipment-level dangerous goods, so with mixed
            // packages the last package's type wins. Hazmat enables the shipment flag and adds one
            // fixed item to this package each time.
            if (shipment.Packages[i].SpecialServices.DangerousGoodsType != PriraVik.Rating.BusinessObjects.Enums.DangerousGoodsType.None)
            {
                switch (shipment.Packages[i].SpecialServices.DangerousGoodsType)
                {
                    case PriraVik.Rating.BusinessObjects.Enums.DangerousGoodsType.Inaccessible_Dangerous_Goods:
                        s.SpecialService.DangerousGoods.DGType = DangerousGoodsType.Inaccessible;
                        s.SpecialService.DangerousGoods.IsEnabled = true;
                        break;
                    case PriraVik.Rating.BusinessObjects.Enums.DangerousGoodsType.Accessible_Dangerous_Goods:
                        s.SpecialService.DangerousGoods.DGType = DangerousGoodsType.Accessible;
                        s.SpecialService.DangerousGoods.IsEnabled = true;

                        break;
                    case PriraVik.Rating.BusinessObjects.Enums.DangerousGoodsType.Hazmat:
                        s.SpecialService.HazardousMaterials.IsEnabled = true;
                        var hazmatItem = new HazardousItem();
                        hazmatItem.HazardousClass = "Test";
                        hazmatItem.ID = "Test";
                        p.SpecialServices.HazardousMaterials.HazmatItems.Add(hazmatItem);
                        break;
                    default:
                        break;
                }

            }

        }
    }
}
