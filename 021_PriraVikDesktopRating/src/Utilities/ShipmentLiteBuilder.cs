/*
 * Builds a ShipmentLite rating request from the rating screen's selections, the current sender
 * resolved from the Unity container, and the enabled special services, then adds its packages.
 * GetShipment first blanks the LTL line items, billing address and city/state fields, then copies
 * countries, service, date, zips and commodities. It then branches on shipment type: LTL, Multiple
 * and Freight_Box fill the LTL freight block, and other types fill shipment-level services and the
 * OneRate flag. AddPackages appends LTL line items to the same block GetShipment clears, so
 * calling it again without GetShipment in between appends them a second time.
 */
using PriraVik.BusinessObjects.Enums;
using PriraVik.BusinessObjects.Shipping;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.Rating.Models;
using PriraVik.Rating.BusinessObjects.Controls;
using PriraVik.Rating.BusinessObjects.Enums;
using PriraVik.Rating.BusinessObjects.Models;
using Unity;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using ShipmentType = PriraVik.Rating.BusinessObjects.Enums.ShipmentType;
using SignatureTypes = PriraVik.BusinessObjects.Shipping.SignatureTypes;
using ReturnType = PriraVik.BusinessObjects.Shipping.ReturnType;
using HomeDeliveryType = PriraVik.BusinessObjects.Shipping.HomeDeliveryType;
using InternationalCommodityType = PriraVik.BusinessObjects.Shipping.InternationalCommodityType;

namespace PriraVik.Desktop.Rating.Utilities
{
    public class ShipmentLiteBuilder
    {
        /// <summary>
        /// Used only to resolve ICurrentSender, once per GetShipment call, so the request reflects
        /// whichever sender is current at that moment.
        /// </summary>
        private IUnityContainer _Container;

        public ShipmentLiteBuilder(IUnityContainer container)
        {
            _Container = container;
        }

        /// <summary>
        /// Mutates the members of lite in place. isFSMSRate only controls whether the recipient's
        /// stored "City, State" text is split into City and State. When shipmentSpecialServices is
        /// null or empty, the services already on lite are left as they were.
        /// </summary>
        public void GetShipment(ref ShipmentLite lite, RatingScreenInformation screen, SortedObservableCollection<RatingSpecialService> shipmentSpecialServices,bool isFSMSRate)
        {
            // Must run first: City and State are refilled only conditionally below, so without
            // this reset values from an earlier build would remain.
            CleanShipmentObject(ref lite);

            var senderInfo = _Container.Resolve<ICurrentSender>();

            lite.Sender.AccountNumber  = senderInfo.CurrentSender.AccountNumber;
            lite.Sender.USPSMailerID   = senderInfo.CurrentSender.USPSMailerID;

            // The hub ID is copied only when the sender has a non-empty one; otherwise
            // lite.SmartPost.HubID keeps its previous value.
            if (senderInfo.CurrentSender != null && senderInfo.CurrentSender.SmartPostHubID != string.Empty)
            {
                lite.SmartPost.HubID = senderInfo.CurrentSender.SmartPostHubID;
            }
            
            lite.Recipient.Country = screen.SelectedRecipientCountry.Code;
            lite.Sender.Country    = screen.SelectedSenderCountry.Code;
            lite.ServiceType       = screen.SelectedServiceType;
            lite.ShipDate          = screen.SelectedShipDate;
            lite.PackageType       = screen.SelectedPackageType;
            lite.Recipient.Zip     = screen.RecipientZip;
            lite.Sender.Zip        = screen.SenderZip;

            // For a domestic rate the customs currency follows the declared value currency; for
            // international rates it is left untouched.
            if (screen.SelectedRecipientCountry.Code == screen.SelectedSenderCountry.Code)
            {
                lite.CustomsValueCurrency = lite.DeclaredValueCurrency;
            }
            
            // Reads LTLCityState already on lite, which the reset above does not clear. "Austin,
            // TX" gives City "Austin" and State "TX"; only the first two comma segments are used,
            // so "A, B, C" gives City "A" and State "B".
            if(isFSMSRate && !string.IsNullOrWhiteSpace(lite.Recipient.LTLCityState) && lite.Recipient.LTLCityState.Contains(","))
            { 
                lite.Recipient.City = lite.Recipient.LTLCityState.Split(Convert.ToChar(","))[0].Trim();
                lite.Recipient.State = lite.Recipient.LTLCityState.Split(Convert.ToChar(","))[1].Trim();
            }          

            // The list is replaced, not merged, and each added entry is the result of CloneObject
            // rather than the screen's own item.
            lite.CommodityList.Clear();
            foreach (var comm in screen.Items.CommoditiesInRequest)
            {
                lite.CommodityList.Add(comm.CloneObject());
            }

            // Commodities wins when both flags are set; when neither is set, CommodityType keeps
            // its previous value.
            if (screen.InternationalCommodities)
            {
                lite.CommodityType = InternationalCommodityType.Commodities;
            }
            else if (screen.InternationalDocuments)
            {
                lite.CommodityType = InternationalCommodityType.Document;
            }
            // LTL, Multiple and freight box shipments fill the LTL freight block and its special services.
            // Every other type fills the shipment-level services and the OneRate flag instead.
            if (screen.SelectedShipmentType == ShipmentType.LTL || screen.SelectedShipmentType == ShipmentType.Multiple || screen.SelectedShipmentType == ShipmentType.Freight_Box)
            {
                // Defaults the sender city to the account's city, which the screen's "City, State"
                // text overrides below when it contains a comma.
                lite.Sender.City = senderInfo.CurrentSender.City;

                if(!string.IsNullOrWhiteSpace(screen.SenderLTLCityState) && screen.SenderLTLCityState.Contains(","))
                {
                    // Re-joins the parts with a single ", " so " Austin ,TX" is stored as "Austin,
                    // TX" in LTLCityState.
                    lite.Sender.City = screen.SenderLTLCityState.Split(Convert.ToChar(","))[0].Trim();
                    lite.Sender.State = screen.SenderLTLCityState.Split(Convert.ToChar(","))[1].Trim();
                    lite.Sender.LTLCityState = lite.Sender.City + ", " + lite.Sender.State;
                }
                // For LTL-style shipments this overrides any recipient City and State taken from
                // the FSMS split above.
                if (!string.IsNullOrWhiteSpace(screen.RecipientLTLCityState) && screen.RecipientLTLCityState.Contains(","))
                {
                    lite.Recipient.City = screen.RecipientLTLCityState.Split(Convert.ToChar(","))[0].Trim();
                    lite.Recipient.State = screen.RecipientLTLCityState.Split(Convert.ToChar(","))[1].Trim();
                    lite.Recipient.LTLCityState = lite.Recipient.City + ", " +lite.Recipient.State;
                }

                // Replaces the empty billing address set in CleanShipmentObject with one built
                // from the sender information.
                lite.LTLFreight.BillingAddress             = MapLTLBillingAddress.LTLBillingAddress(senderInfo);
                lite.LTLFreight.LTLFreightPayorRoleType    = screen.SelectedFreightPayorRoleType;
                lite.LTLFreight.LTLPaymentType             = screen.SelectedLTLPaymentType;
                if (shipmentSpecialServices != null && shipmentSpecialServices.Count > 0)
                {
                    lite.LTLFreight.SpecialServices        = GetShipmentSpecialServicesLTL(shipmentSpecialServices);
                }       
            }
            else
            {
                if (shipmentSpecialServices != null && shipmentSpecialServices.Count > 0)
                {
                    // A fresh services object is built, so only services enabled on the screen
                    // appear; the broker clearance type is then set on it from the screen.
                    lite.ShipmentSpecialServices = GetShipmentSpecialServices(shipmentSpecialServices);
                    lite.ShipmentSpecialServices.BrokerClearanceBrokerageType = screen.BrokerClearanceBrokerageType;
                    // When hold-at-location applies, its ZIP is taken from the recipient ZIP and
                    // it is marked enabled.
                    if (lite.ShipmentSpecialServices.HoldAtLocation.HALFlag )
                    {
                        lite.ShipmentSpecialServices.HoldAtLocation.Zip = screen.RecipientZip;
                        lite.ShipmentSpecialServices.HoldAtLocation.IsEnabled = true;
                    }                 
                }
                lite.IsOneRateEnabled = screen.IsOneRateEnabled;
            }
        }

        /// <summary>
        /// Resets only the fields GetShipment refills conditionally; everything else on lite is
        /// overwritten or kept as is.
        /// </summary>
        private void CleanShipmentObject(ref ShipmentLite lite)
        {
            lite.LTLFreight.LTLLineItems.Clear();
            lite.LTLFreight.BillingAddress = new LTLBillingAddressLite();
            lite.Recipient.State = string.Empty;
            lite.Sender.State = string.Empty;
            lite.Recipient.City = string.Empty;
            lite.Sender.City = string.Empty;
        }


        #region Shipment Special Services

        /// <summary>
        /// Starts from a new object, so flags from earlier builds never carry over.
        /// </summary>
        private ShipmentLevelSpecialServicesLite GetShipmentSpecialServices(SortedObservableCollection<RatingSpecialService> shipmentSpecialServices)
        {
            ShipmentLevelSpecialServicesLite ssl = new ShipmentLevelSpecialServicesLite();
            PopulateShipmentSpecialServices(ref ssl, shipmentSpecialServices);
            return ssl;
        }


        private void PopulateShipmentSpecialServices(ref ShipmentLevelSpecialServicesLite s, SortedObservableCollection<RatingSpecialService> shipmentSpecialServices)
        {

            // Only shipment-level services that are enabled are applied; ToList takes a snapshot
            // before iterating.
            foreach (RatingSpecialService rate in shipmentSpecialServices.Where(k => k.SpecialServiceLevel == Desktop.Rating.Enums.SpecialServiceLevelType.Shipment).Where(k => k.IsEnabled).ToList())
            {
                EnableShipmentSpecialService(ref s, rate);

                // The combo value is applied after the on/off flag, so a service can get both a
                // flag and a selected option.
                if(rate.IsComboBox)
                {
                    SetShipmentSpecialServiceComboBoxValue(ref s, rate);
                }                      
            }
        }

        /// <summary>
        /// Blank selections are skipped. Only PriorityAlert, SignatureOptions, Returns and
        /// HomeDeliveryOptions take a combo value here; any other type's selection is ignored.
        /// </summary>
        private void SetShipmentSpecialServiceComboBoxValue(ref ShipmentLevelSpecialServicesLite s, RatingSpecialService rate)
        {
            if (!string.IsNullOrWhiteSpace(rate.SelectedComboBoxValue.ToString()))
            {
                switch (rate.SpecialServiceType)
                {
                    case Desktop.Rating.Enums.SpecialServiceTypes.PriorityAlert:
                        s.PAType = (PriorityAlertType)rate.SelectedComboBoxValue;
                        break;
                    case Desktop.Rating.Enums.SpecialServiceTypes.SignatureOptions:
                        s.SignatureOptions = (SignatureTypes)rate.SelectedComboBoxValue;
                        break;
                    case Desktop.Rating.Enums.SpecialServiceTypes.Returns:
                        s.Returns = (ReturnType)rate.SelectedComboBoxValue;
                        break;
                    case Desktop.Rating.Enums.SpecialServiceTypes.HomeDeliveryOptions:
                        s.HomeDeliveryOptions = (HomeDeliveryType)rate.SelectedComboBoxValue;
                        break;
                }
            }
        }

        private void EnableShipmentSpecialService(ref ShipmentLevelSpecialServicesLite s, RatingSpecialService rate)
        {
            // EmailAlerts and SignatureOptions set no flag at shipment level; SignatureOptions is
            // carried only by its combo value. Types not listed are ignored.
            switch (rate.SpecialServiceType)
            {
                case Desktop.Rating.Enums.SpecialServiceTypes.Alcohol:
                    s.Alcohol = true;
                    break;
                case Desktop.Rating.Enums.SpecialServiceTypes.COD:
                    s.COD = true;
                    break;
                case Desktop.Rating.Enums.SpecialServiceTypes.PriorityAlert:
                    s.PriorityAlert = true;
                    break;
                case Desktop.Rating.Enums.SpecialServiceTypes.EmailAlerts:
                    break;
                case Desktop.Rating.Enums.SpecialServiceTypes.SaturdayDelivery:
                    s.SaturdayDelivery = true;
                    break;
                case Desktop.Rating.Enums.SpecialServiceTypes.BrokerSelect:
                    s.BrokerSelect = true;
                    break;
                case Desktop.Rating.Enums.SpecialServiceTypes.SignatureOptions:
                    break;
                case Desktop.Rating.Enums.SpecialServiceTypes.InsideDelivery:
                    s.InsideDelivery = true;
                    break;
                case Desktop.Rating.Enums.SpecialServiceTypes.InsidePickup:
                    s.InsidePickup = true;
                    break;
                // Only marks it enabled; the ZIP is filled in GetShipment when HALFlag is set.
                case Desktop.Rating.Enums.SpecialServiceTypes.HoldAtLocation:
                    s.HoldAtLocation.IsEnabled = true;
                    break;
            }
        }

        #endregion


        #region LTL FreightSpecialServices

        /// <summary>
        /// Same pattern as the shipment-level version but targets the LTL freight services object.
        /// </summary>
        private LTLSpecialServicesLite GetShipmentSpecialServicesLTL(SortedObservableCollection<RatingSpecialService> shipmentSpecialServices)
        {
            LTLSpecialServicesLite ssl = new LTLSpecialServicesLite();
            PopulateShipmentSpecialServicesLTL(ref ssl, shipmentSpecialServices);
            return ssl;
        }

        private void PopulateShipmentSpecialServicesLTL(ref LTLSpecialServicesLite s, SortedObservableCollection<RatingSpecialService> shipmentSpecialServices)
        {           
            // Uses the same filter as the shipment-level path: enabled services at Shipment level
            // only.
            foreach (RatingSpecialService rate in shipmentSpecialServices.Where(k => k.SpecialServiceLevel == Desktop.Rating.Enums.SpecialServiceLevelType.Shipment).Where(k => k.IsEnabled).ToList())
            {
                EnableShipmentSpecialServiceLTL(ref s, rate);

                if (rate.IsComboBox)
                {
                    SetShipmentSpecialServiceLTLComboBoxValue(ref s, rate);
                }
            }            
        }

        private void SetShipmentSpecialServiceLTLComboBoxValue(ref LTLSpecialServicesLite s, RatingSpecialService rate)
        {
            // FreightDirectOptions is the only LTL service whose combo selection is applied.
            if (!string.IsNullOrWhiteSpace(rate.SelectedComboBoxValue.ToString()) && rate.SpecialServiceType == Desktop.Rating.Enums.SpecialServiceTypes.FreightDirectOptions)
            {
                s.FreightDirectOptions = (FreightDirectType)rate.SelectedComboBoxValue;
            }    
        }

        private void EnableShipmentSpecialServiceLTL(ref LTLSpecialServicesLite s, RatingSpecialService r)
        {
            switch (r.SpecialServiceType)
            {
                case Desktop.Rating.Enums.SpecialServiceTypes.COD:
                    // An empty amount is written back as "0" on the screen's service object, so
                    // Convert.ToDecimal yields 0. "12.50" yields 12.50, and non-numeric text
                    // throws FormatException.
                    if (r.SelectedValue == string.Empty)
                    {
                        r.SelectedValue = "0";
                    }
                    s.CODAmount = Convert.ToDecimal(r.SelectedValue);
                    break;
                case Desktop.Rating.Enums.SpecialServiceTypes.CallBeforeDelivery:
                    s.CallBeforeDelivery = true;
                    break;
                case Desktop.Rating.Enums.SpecialServiceTypes.EmailAlerts:
                    s.EmailAlerts = true;
                    break;
                case Desktop.Rating.Enums.SpecialServiceTypes.FreezableProtection:
                    s.FreezableProtection = true;
                    break;
                case Desktop.Rating.Enums.SpecialServiceTypes.GuaranteedPlus:
                    s.GuaranteedPlus = true;
                    break;
                case Desktop.Rating.Enums.SpecialServiceTypes.InsideDelivery:
                    s.InsideDelivery = true;
                    break;
                case Desktop.Rating.Enums.SpecialServiceTypes.InsidePickup:
                    s.InsidePickup = true;
                    break;
                case Desktop.Rating.Enums.SpecialServiceTypes.LiftGateRequired:
                    s.LiftGateRequired = true;
                    break;
                case Desktop.Rating.Enums.SpecialServiceTypes.LiftgateAtDelivery:
                    s.LiftgateAtDelivery = true;
                    break;
                case Desktop.Rating.Enums.SpecialServiceTypes.LiftgateAtPickup:
                    s.LiftgateAtPickup = true;
                    break;
                case Desktop.Rating.Enums.SpecialServiceTypes.LimitedAccessDelivery:
                    s.LimitedAccessDelivery = true;
                    break;
                case Desktop.Rating.Enums.SpecialServiceTypes.LimitedAccessPickup:
                    s.LimitedAccessPickup = true;
                    break;
                case Desktop.Rating.Enums.SpecialServiceTypes.OversizeExtremeLength:
                    s.OversizeExtremeLength = true;
                    break;
                case Desktop.Rating.Enums.SpecialServiceTypes.OverLength:
                    s.OverLength = true;
                    break;
                // These types set nothing on the LTL services, the same as the default case.
                case Desktop.Rating.Enums.SpecialServiceTypes.BrokerSelect:
                case Desktop.Rating.Enums.SpecialServiceTypes.SignatureOptions:
                case Desktop.Rating.Enums.SpecialServiceTypes.SaturdayDelivery:
                case Desktop.Rating.Enums.SpecialServiceTypes.NonStandardPackage:
                case Desktop.Rating.Enums.SpecialServiceTypes.Returns:
                case Desktop.Rating.Enums.SpecialServiceTypes.SmartPostNonMachineable:
                case Desktop.Rating.Enums.SpecialServiceTypes.SmartPost:
                case Desktop.Rating.Enums.SpecialServiceTypes.ResidentialDelivery:
                case Desktop.Rating.Enums.SpecialServiceTypes.DoNotBreakDownPallet:
                case Desktop.Rating.Enums.SpecialServiceTypes.TopLoadOnly:
                case Desktop.Rating.Enums.SpecialServiceTypes.HoldAtLocation:

                default:
                    break;
            }

        }

        #endregion

        /// <summary>
        /// A quick quote is rated as one averaged package item. Otherwise a new collection is
        /// built, and packages with a zero count or zero weight are skipped.
        /// </summary>
        public void AddPackages(ref ShipmentLite lite, RatingScreenInformation screen, ObservableCollection<RatingPackage> packages)
        {

            if (screen.SelectedRatingType == RatingType.QuickQuote)
            {                
                BuildQuickQuotePackageItem(ref lite, screen);               
            }
            else
            {
                lite.Packages = new ObservableCollection<PackageLite>();
                if (packages != null && packages.Count > 0)
                {
                    //populate each package and add to the collection                    
                    foreach (RatingPackage pk in packages)
                    {
                        if (pk.NumberOfPackages > 0 && pk.Weight > 0)
                        {
                            lite.Packages.Add(AddPackage(ref lite, screen, pk));
                        }
                    }
                }

            }
            
            
        }

        /// <summary>
        /// Reuses and clears the existing Packages collection. Averages the totals: 30 weight over
        /// 3 packages gives Weight 10, and a declared total of 300 gives 100 per package. This
        /// expects a nonzero TotalNumberOfPackages.
        /// </summary>
        private void BuildQuickQuotePackageItem(ref ShipmentLite shipment, RatingScreenInformation screen)
        {
            shipment.Packages.Clear();
            PackageLite p = new PackageLite();
            p.NumberOfPackages = screen.TotalNumberOfPackages;
            p.Weight = Convert.ToDouble(screen.TotalActualWeight / screen.TotalNumberOfPackages);            
            p.WeightType = shipment.WeightType;
            p.SpecialServices.DeclaredValueAmount = screen.TotalDeclaredValueAmount / screen.TotalNumberOfPackages;           
            shipment.Packages.Add(p);
        }

        /// <summary>
        /// Builds one package and, for LTL-style shipments, appends its line items to lite as a
        /// side effect.
        /// </summary>
        private PackageLite AddPackage(ref ShipmentLite lite, RatingScreenInformation screen, RatingPackage pk)
        {

            PackageLite package = new PackageLite();
            // GroupID is set on the shipment, not the package, so the last package processed
            // decides its value.
            if (pk.NumberOfPackages == 1 && screen.SelectedRatingType == RatingType.QuickQuote)
            {
                lite.GroupID = 1;
            }
            else
            {
                lite.GroupID = -1;
            }
            double l = 0;
            double w = 0;
            double h = 0;
            // Any conversion failure is swallowed and leaves the dimensions at 0.
            try
            {               
                if (pk.Dimensions.DimensionString != null)
                {
                    l = Convert.ToDouble(pk.Dimensions.Length);
                    w = Convert.ToDouble(pk.Dimensions.Width);
                    h = Convert.ToDouble(pk.Dimensions.Height);
                }               
            }
            catch (Exception)
            {
            }

            // Dimensions are sent only for YourPackaging with all three sides positive. Each is
            // rounded up, so 10.2 becomes 11; otherwise the package keeps default dimensions.
            if (lite.PackageType == PackageTypes.YourPackaging && pk.Dimensions.Height > decimal.Zero && pk.Dimensions.Width > decimal.Zero && pk.Dimensions.Length > decimal.Zero)
            {
                //round up the int or the response comes back in weird values
                package.Dimensions.Length = (decimal)Math.Ceiling(l);
                package.Dimensions.Width = (decimal)Math.Ceiling(w);
                package.Dimensions.Height = (decimal)Math.Ceiling(h);
                package.Dimensions.MeasurementType = pk.Dimensions.MeasurementType;

            }
            
            package.WeightType = lite.WeightType;
            // Non-positive weights become 0, although AddPackages only passes packages with
            // positive weight.
            if (pk.Weight > decimal.Zero)
            {
                package.Weight = Convert.ToDouble(pk.Weight);
            }
            else
            {
                package.Weight = 0;
            }
            package.NumberOfPackages = pk.NumberOfPackages;

            // A declared value is sent only when above 100; 100 or less leaves the package
            // default.
            if (pk.DeclaredValueAmount > 100)
            {
                package.SpecialServices.DeclaredValueAmount = pk.DeclaredValueAmount;
            }
            
            package.SpecialServices.IsDryIce = pk.IsDryIce;
            package.SpecialServices.IsNonStandardPackaging = pk.IsNonStandardPackaging;

            // Matched case-insensitively through ToUpper; any other text leaves DangerousGoodsType
            // at its default.
            if (pk.SelectedDangerousGoods != null)
            {
                switch (pk.SelectedDangerousGoods.ToUpper())
                {
                    case "HAZMAT":
                        package.SpecialServices.DangerousGoodsType = PriraVik.Rating.BusinessObjects.Enums.DangerousGoodsType.Hazmat;
                        break;
                    case "INACCESSIBLE DANGEROUS GOODS":
                        package.SpecialServices.DangerousGoodsType = PriraVik.Rating.BusinessObjects.Enums.DangerousGoodsType.Inaccessible_Dangerous_Goods;
                        break;
                    case "ACCESSIBLE DANGEROUS GOODS":
                        package.SpecialServices.DangerousGoodsType = PriraVik.Rating.BusinessObjects.Enums.DangerousGoodsType.Accessible_Dangerous_Goods;
                        break;
                    default:
                        break;
                }
            }


            // One line item per physical package: NumberOfPackages 3 adds three identical line
            // items.
            if (screen.SelectedShipmentType == ShipmentType.LTL || screen.SelectedShipmentType == ShipmentType.Multiple || screen.SelectedShipmentType == ShipmentType.Freight_Box)
            {               
                for (int x = 0; x < pk.NumberOfPackages; x++)
                {
                    lite.LTLFreight.LTLLineItems.Add(AddLTLLineItems(pk));
                }
            }

            return package;
        }



        /// <summary>
        /// Each line item carries the package row's full weight and its Dimensions object as given;
        /// the weight is not divided by the number of packages.
        /// </summary>
        private LTLLineItem AddLTLLineItems(RatingPackage p)
        {
            LTLLineItem l = new LTLLineItem()
            {
                Packaging = p.SelectedLTLFreightPackageType,
                NMFCClass = p.SelectedFreightClass,
                Weight = Convert.ToDouble(p.Weight),
                WeightType = p.SelectedWeightType,
                Dimensions = p.Dimensions,
                NumberOfHandlingUnits = p.NumberOfHandlingUnits

            };
            return l;
        }
        
    }
}
