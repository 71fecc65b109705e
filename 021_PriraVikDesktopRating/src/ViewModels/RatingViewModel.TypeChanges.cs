/*
 * Reacts to changes of rating type, shipment type and freight payor role on the rating screen by
 * switching visibility flags, reshaping package settings and rebuilding option lists.
 * RatingTypeChanged resets the screen for the chosen rating type, then replaces the packages with
 * a single fresh one. For Detailed and SmartPost it first goes through
 * DetermineShipmentTypeSettings, and every path of that method ends in ShipmentTypeChanged.
 * ShipmentTypeChanged sets visibility, package dimensions and packaging, service types,
 * profile-driven defaults, dangerous-goods lists and handling charges, in that order.
 * FreightPayorRoleTypeChanged moves addresses between sender and recipient and rebuilds the LTL
 * payment types; RecipientChanged then picks a matching recipient city/state on the UI dispatcher.
 */
using PriraVik.BusinessObjects.Shipping;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Desktop.Rating.Models;
using PriraVik.Rating.BusinessObjects.Enums;
using PriraVik.Rating.BusinessObjects.Models;
using PriraVik.Rating.BusinessObjects.Profiles;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Message = PriraVik.Client.Infrastructure.Message;
using ShipmentType = PriraVik.Rating.BusinessObjects.Enums.ShipmentType;

namespace PriraVik.Desktop.Rating.ViewModels
{
    public partial class RatingViewModel : ViewModelBase, IRatingViewModel
    {
        #region Private Methods

        /// <summary>
        /// Matches case-sensitively against the listed upper-case two-letter codes, so "de" returns
        /// false; a null code falls through to default and also returns false.
        /// </summary>
        private bool IsPostalAware(string countrycode)
        {
            switch (countrycode)
            {
                case "DE":
                case "US":
                case "AT":
                case "BR":
                case "AU":
                case "CA":
                case "CN":
                case "CO":
                case "BE":
                case "DK":
                case "FI":
                case "FR":
                case "GR":
                case "ID":
                case "IT":
                case "JP":
                case "KR":
                case "LU":
                case "MY":
                case "MX":
                case "NL":
                case "NO":
                case "PH":
                case "PL":
                case "PT":
                case "RU":
                case "SG":
                case "ZA":
                case "ES":
                case "SE":
                case "CH":
                case "TH":
                case "TR":
                case "GB":
                case "IN":
                case "HU":
                case "CZ":
                case "PR":
                    return true;
                default:
                    return false;
            }
        }

        private void ShipmentTypeChanged()
        {
            try
            {
                //We need the packaging already set on the packages to correctly rebuild well set up the
                //set up the packaging types later, so cache this item to work its magic in LTL and in
                //detailed rating pallet land
                var packagingcache = new ObservableCollection<RatingPackage>();
                // Items edited below through packagingcache are the ones the Packages getter
                // returned, and the same collection is assigned back to Packages near the end.
                packagingcache = Packages;

                // Priority and Express hide the LTL fields and show drop-off type; Freight and
                // GroundPallet do the reverse; any other shipment type leaves all three flags as
                // they were.
                if (ScreenInformation.SelectedShipmentType == ShipmentType.Priority)
                {
                    LTLFreightVisible = false;
                    LTLFreightClassVisible = false;
                    DropOffTypeVisible = true;
                }
                else if (ScreenInformation.SelectedShipmentType == ShipmentType.Express)
                {
                    LTLFreightVisible = false;
                    LTLFreightClassVisible = false;
                    DropOffTypeVisible = true;
                }
                else if (ScreenInformation.SelectedShipmentType == ShipmentType.Freight)
                {
                    LTLFreightVisible = true;
                    LTLFreightClassVisible = true;
                    DropOffTypeVisible = false;

                    // The city/state lookup runs only when both the sender country code and zip
                    // are non-blank, and the zip is trimmed first; a null SelectedSenderCountry
                    // throws and lands in the catch below.
                    if (!String.IsNullOrWhiteSpace(ScreenInformation.SelectedSenderCountry.Code)
                        && !String.IsNullOrWhiteSpace(ScreenInformation.SenderZip))
                    {
                        LookupCityState(ScreenInformation.SelectedSenderCountry.Code, ScreenInformation.SenderZip.Trim(), true);
                    }
                    // Drop-off type is hidden for freight, so it is forced to REGULAR_PICKUP; the
                    // check skips the assignment when it already holds that value.
                    if (Shipment.DropOffType != DropOffTypes.REGULAR_PICKUP)
                        Shipment.DropOffType = DropOffTypes.REGULAR_PICKUP;
                }
                else if (ScreenInformation.SelectedShipmentType == ShipmentType.GroundPallet)
                {
                    LTLFreightVisible = true;
                    LTLFreightClassVisible = false;
                    DropOffTypeVisible = false;

                    if (!String.IsNullOrWhiteSpace(ScreenInformation.SelectedSenderCountry.Code)
                        && !String.IsNullOrWhiteSpace(ScreenInformation.SenderZip))
                    {
                        LookupCityState(ScreenInformation.SelectedSenderCountry.Code, ScreenInformation.SenderZip.Trim(), true);
                    }

                    // Choosing GroundPallet overwrites every package's dimensions with 48x40x38
                    // and sets freight-box packaging, discarding whatever sizes the user had
                    // entered.
                    if (packagingcache != null)
                    {
                        foreach (var item in packagingcache)
                        {
                            //default the freight box
                            item.Dimensions.Length = 48;
                            item.Dimensions.Width = 40;
                            item.Dimensions.Height = 38;
                            item.SelectedLTLFreightPackageType = LTLPackaging.PRIRAVIK_FREIGHT_BOX;
                        }
                    }
                    if (Shipment.DropOffType != DropOffTypes.REGULAR_PICKUP)
                        Shipment.DropOffType = DropOffTypes.REGULAR_PICKUP;
                }

                // GroundPallet is excluded because its packages were just set to the freight box
                // above; matching them here would immediately undo that.
                if (ScreenInformation.SelectedRatingType == RatingType.Detailed
                    && ScreenInformation.SelectedShipmentType != ShipmentType.GroundPallet)
                {
                    IsDetailedAndNotFreightBox = true;

                    if (packagingcache != null)
                    {
                        bool packagingmatch = false;
                        foreach (var item in packagingcache)
                        {
                            item.LTLPackagingEnabled = true;
                            // packagingmatch is reassigned, not OR-ed, for each package, so one
                            // match does not carry over to the next. Example: after a GroundPallet
                            // pass left 48x40x38, choosing Freight in Detailed mode matches and
                            // resets that package to the first database box, class 050 and
                            // your-packaging.
                            packagingmatch = item.Dimensions.DimensionString.Contains("48x40x38");
                            if (!packagingmatch)
                                packagingmatch = item.Dimensions.DimensionString.Contains("48x40x28");
                            if (packagingmatch)
                            {
                                // With no database boxes loaded, a matching package keeps its
                                // freight-box dimensions and packaging unchanged.
                                if (RatingPackageList != null && RatingPackageList.Count > 0)
                                {
                                    item.SelectedBoxItem = RatingPackageList[0];
                                    item.SelectedFreightClass = LTLNMFCClassType.CLASS_050;
                                    item.SelectedLTLFreightPackageType = LTLPackaging.YOUR_PACKAGING;
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Totals and SmartPost ratings, and GroundPallet in any rating type, turn LTL
                    // packaging off on every package.
                    IsDetailedAndNotFreightBox = false;

                    if (packagingcache != null)
                    {
                        foreach (var item in packagingcache)
                        {
                            item.LTLPackagingEnabled = false;
                        }
                    }
                }

                // The brief empty collection makes the next line a change from a different
                // instance rather than setting the same instance again.
                Packages = new ObservableCollection<RatingPackage>();
                Packages = packagingcache;
                // Allowed service types are rebuilt before the default service is chosen below, so
                // ServiceTypes[0] reflects the new shipment type.
                SetAllowedServiceTypes();
                ServiceChanged();

                //check profiles
                if (!_Parser.ProfileItemEnabled(_RatingProfileItems, "General-DefaultServiceType-20150910"))
                {
                    //set the default service type to the only one
                    if (ScreenCollections.ServiceTypes.Count > 0)
                    {
                        // This runs when the default-service profile item is not enabled; an empty
                        // allowed list falls back to NextDayEarlyMorning.
                        ScreenInformation.SelectedServiceType = ScreenCollections.ServiceTypes[0];
                    }
                    else
                    {
                        ScreenInformation.SelectedServiceType = ServiceType.NextDayEarlyMorning;
                    }
                }

                if (_Parser.ProfileItemEnabled(_RatingProfileItems, "Pkg-IsOneRateEnabled-20150910"))
                {
                    // The OneRate flag follows the profile only when that item is enabled;
                    // otherwise the current value is kept.
                    ScreenInformation.IsOneRateEnabled = _Parser.ProfileGetBool(_RatingProfileItems, "Pkg-IsOneRateEnabled-20150910");
                }

                if (Packages != null)
                {
                    // Rebuilds each package's dangerous-goods choices from the shipment type just
                    // selected.
                    LoadDangerousGoodsToPackageItem();
                }
                // The handler must be initialized with the current shipment and profile before its
                // settings are determined; the shipment it returns replaces Shipment.
                _Handling.InitializeHandler(Shipment, _RatingProfileItems);
                Shipment = _Handling.DetermineHandlingChargeSettings();
            }
            catch (Exception ex)
            {
                // Errors are shown to the user and logged as critical, not rethrown, so any
                // settings applied before the failure stay in effect.
                var message = new Message()
                {
                    Title = "Error-" + MethodBase.GetCurrentMethod().Name,
                    MessageContents = ex.Message
                };
                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(message);
                _Logger.Log(ex.ToString(), "Rates", Priority.High, 0, TraceEventType.Critical);
            }
        }

        private void RatingTypeChanged()
        {
            try
            {
                if (ScreenInformation.SelectedRatingType == RatingType.Detailed)
                {
                    // Totals are recalculated before the shipment settings run, and editing of
                    // totals is then locked for detailed rating.
                    CalculateTotals();
                    DetermineShipmentTypeSettings();
                    //if we are doing detailed rating, totals cannot be edited
                    ShipmentTypeTotalsEnabled = false;
                    if (_Parser.ProfileItemEnabled(_RatingProfileItems, "Pkg-IsOneRateEnabled-20150910"))
                    {
                        ScreenInformation.IsOneRateEnabled = _Parser.ProfileGetBool(_RatingProfileItems, "Pkg-IsOneRateEnabled-20150910");
                    }
                    // Package types are set before the shipment type list is rebuilt, after the
                    // shipment type was already settled by DetermineShipmentTypeSettings.
                    SetAllowedPackageTypes();
                    RebuildShipmentTypeCollection();
                }
                else if (ScreenInformation.SelectedRatingType == RatingType.Totals)
                {
                    // Totals rating resets to Priority without calling ShipmentTypeChanged. If the
                    // profile's default service string does not parse as a ServiceType, the
                    // selected service is left unchanged.
                    ScreenInformation.SelectedShipmentType = ShipmentType.Priority;
                    ServiceType defaultService = ServiceType.PriraVikInternationalPriority;
                    if (Enum.TryParse<ServiceType>(_Parser.ProfileGetString(_RatingProfileItems, "General-DefaultServiceType-20150910"), out defaultService))
                    {
                        ScreenInformation.SelectedServiceType = defaultService;
                    }
                    ShipmentTypeTotalsEnabled = true;
                    DropOffTypeVisible = true;
                }
                else if (ScreenInformation.SelectedRatingType == RatingType.SmartPost)
                {
                    // ShipmentTypeChanged runs here and again inside
                    // DetermineShipmentTypeSettings, where an enabled shipment-type profile item
                    // can move the selection off Priority, for example to Express.
                    TotalRatePropertiesVisible = false;
                    //smart post rates can be priority or express
                    ScreenInformation.SelectedShipmentType = ShipmentType.Priority;
                    ShipmentTypeChanged();
                    DetermineShipmentTypeSettings();
                    DropOffTypeVisible = false;
                }

                SetCustomValueVisibility();

                // Whatever rating type was chosen, the packages are cleared and replaced by one
                // package; a null Packages throws and is caught below.
                Packages.Clear();

                var package = new RatingPackage();
                package.DatabaseBoxes.Clear();
                // With no database boxes loaded, the package keeps its own box list, which was
                // just cleared.
                if (RatingPackageList != null)
                {
                    package.DatabaseBoxes = RatingPackageList;
                }
                package.NumberOfPackages = 1;
                // Example: a default-weight profile value of 5 sets both the screen weight and the
                // new package's weight to 5; without the item the package weighs 0 and the screen
                // weight is untouched.
                if (_Parser.ProfileItemEnabled(_RatingProfileItems, "General-DefaultWeight-20201125"))
                {
                    ScreenInformation.Weight = _Parser.ProfileGetDecimal(_RatingProfileItems, "General-DefaultWeight-20201125");
                    package.Weight = ScreenInformation.Weight;
                }
                else
                {
                    package.Weight = 0;
                }
                Packages.Add(package);
            }
            catch (Exception ex)
            {
                var message = new Message()
                {
                    Title = "Error-" + MethodBase.GetCurrentMethod().Name,
                    MessageContents = ex.Message
                };
                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(message);
                _Logger.Log(ex.ToString(), "Rates", Priority.High, 0, TraceEventType.Critical);
            }
        }

        private void FreightPayorRoleTypeChanged()
        {
            // A shipper payor with a sender zip and sender LTL city/state copies both to the
            // recipient, warns the user, then clears the sender zip, city/state and city/state
            // choices.
            if (ScreenInformation.SelectedFreightPayorRoleType == FreightPayorRoleType.Shipper
                && !String.IsNullOrWhiteSpace(ScreenInformation.SenderZip)
                && !String.IsNullOrWhiteSpace((Shipment.Sender as AddressLite).LTLCityState))
            {
                this.ScreenInformation.SelectedLTLPaymentType = PriraVik.BusinessObjects.Shipping.PaymentTypesLTL.BILL_CONSIGNOR;
                this.ScreenInformation.RecipientZip = ScreenInformation.SenderZip;
                (Shipment.Recipient as AddressLite).LTLCityState = (Shipment.Sender as AddressLite).LTLCityState;
                var recipientMessage = new Message() { Title = "Toolbox Rating - LTL Address Change", MessageContents = "Changing the payment options has resulted in the recipient\naddress being changed; please verify the address before rating." };
                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(recipientMessage);

                ScreenCollections.SenderCityState.Clear();
                ScreenInformation.SenderZip = string.Empty;
                ScreenInformation.SenderLTLCityState = string.Empty;
                // Called after the sender fields are cleared; RecipientChanged only posts its work
                // to the dispatcher, so the recipient city/state is picked after this method
                // returns.
                RecipientChanged((Shipment.Sender as AddressLite).LTLCityState);
            }

            if (ScreenInformation.SelectedFreightPayorRoleType == FreightPayorRoleType.Consignee)
            {
                // Moving a consignee payor off BILL_CONSIGNOR resets the sender with
                // SenderChanged(0) and clears the recipient zip, city/state and city/state
                // choices.
                if (ScreenInformation.SelectedLTLPaymentType == PaymentTypesLTL.BILL_CONSIGNOR)
                {
                    this.ScreenInformation.SelectedLTLPaymentType = PaymentTypesLTL.BILL_RECIPIENT;
                    SenderChanged(0);
                    var senderMessage = new Message() { Title = "Toolbox Rating - LTL Address Change", MessageContents = "Changing the payment options has resulted in the sender\naddress being changed; please verify the address before rating." };
                    _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(senderMessage);

                    ScreenCollections.RecipientCityState.Clear();
                    ScreenInformation.RecipientZip = string.Empty;
                    ScreenInformation.RecipientLTLCityState = string.Empty;

                }
                else if (ScreenInformation.SelectedLTLPaymentType == PaymentTypesLTL.BILL_RECIPIENT)
                {
                    // Under BILL_RECIPIENT the sender is reset only when its zip or city/state is
                    // missing and a recipient city/state exists; in this case the recipient
                    // city/state is kept.
                    if (String.IsNullOrWhiteSpace(ScreenInformation.SenderZip) || String.IsNullOrWhiteSpace(ScreenInformation.SenderLTLCityState))
                    {
                        if (!String.IsNullOrWhiteSpace(ScreenInformation.RecipientLTLCityState))
                        {
                            this.ScreenInformation.SelectedLTLPaymentType = PaymentTypesLTL.BILL_RECIPIENT;
                            SenderChanged(0);
                            var senderMessage = new Message() { Title = "Toolbox Rating - LTL Address Change", MessageContents = "Changing the payment options has resulted in the sender\naddress being changed; please verify the address before rating." };
                            _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(senderMessage);

                            ScreenCollections.RecipientCityState.Clear();
                            ScreenInformation.RecipientZip = string.Empty;
                        }
                    }
                }
            }

            // The payment list is rebuilt after the address handling and the selection is forced
            // again, so each listed role ends on its fixed payment type whatever the blocks above
            // set; an unlisted role leaves list and selection alone.
            switch (ScreenInformation.SelectedFreightPayorRoleType)
            {
                case FreightPayorRoleType.Consignee:
                    ScreenCollections.LTLPaymentTypes.Clear();
                    foreach (PaymentTypesLTL type in Enum.GetValues(typeof(PaymentTypesLTL)))
                    {
                        // NONE is never offered, and the Contains check stops enum members that
                        // share a value from being added twice.
                        if (type != PaymentTypesLTL.NONE && !ScreenCollections.LTLPaymentTypes.Contains(type))
                            ScreenCollections.LTLPaymentTypes.Add(type);
                    }
                    ScreenInformation.SelectedLTLPaymentType = PaymentTypesLTL.BILL_RECIPIENT;
                    break;
                case FreightPayorRoleType.Shipper:
                    ScreenCollections.LTLPaymentTypes.Clear();
                    ScreenCollections.LTLPaymentTypes.Add(PaymentTypesLTL.BILL_CONSIGNOR);
                    ScreenCollections.LTLPaymentTypes.Add(PaymentTypesLTL.BILL_CONSIGNOR_NO_MILEAGE);
                    ScreenInformation.SelectedLTLPaymentType = PaymentTypesLTL.BILL_CONSIGNOR;
                    break;
                case FreightPayorRoleType.ThirdParty:
                    ScreenCollections.LTLPaymentTypes.Clear();
                    ScreenCollections.LTLPaymentTypes.Add(PaymentTypesLTL.BILL_RECIPIENT);
                    ScreenInformation.SelectedLTLPaymentType = PaymentTypesLTL.BILL_RECIPIENT;
                    break;
            }
        }

        private async void RecipientChanged(string recLTLCityState)
        {
            try
            {
                // The task only posts the work to the UI dispatcher, and the await finishes once
                // it is posted; code in the posted action runs later, outside this try/catch.
                await Task.Factory.StartNew(() =>
                {
                    _Container.Resolve<Utilities.IDispatcher>().BeginInvoke(new Action(() =>
                    {
                        if (ScreenCollections != null)
                        {
                            //now need to set LTLCityState to recipientCityState, rather than zip
                            var zipCityStates = recLTLCityState.Split(new string[] { ", " }, System.StringSplitOptions.RemoveEmptyEntries);
                            foreach (var item in ScreenCollections.RecipientCityState)
                            {
                                var combovalues = item.Split(new string[] { ", " }, System.StringSplitOptions.RemoveEmptyEntries);
                                if (zipCityStates.Length == 2)
                                {
                                    if (combovalues.Length == 2 && combovalues[0].ToUpper().Trim() == zipCityStates[0].ToUpper().Trim())
                                    {
                                        (Shipment.Recipient as AddressLite).LTLCityState = item;
                                        ScreenInformation.RecipientLTLCityState = item;
                                    }
                                }
                                else if (zipCityStates.Length == 1)
                                {
                                    (Shipment.Recipient as AddressLite).LTLCityState = zipCityStates[0].ToUpper();
                                    ScreenInformation.RecipientLTLCityState = zipCityStates[0].ToUpper();
                                }
                            }
                        }
                    }));
                });
            }
            catch (Exception ex)
            {
                var message = new Message()
                {
                    Title = "Error- RecipientChanged",
                    MessageContents = ex.Message
                };
                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(message);
                _Logger.Log(ex.ToString(), "Rates", Priority.High, 0, TraceEventType.Critical);
            }
        }


        private void LoadDangerousGoodsToPackageItem()
        {
            // Each package's list is rebuilt from scratch. Example: Express gets NONE plus the two
            // dangerous-goods entries; Freight and GroundPallet get NONE and Hazmat; Priority gets
            // all four.
            foreach (var item in Packages)
            {
                item.DangerousGoods.Clear();
                item.DangerousGoods.Add("NONE");
                if (ScreenInformation.SelectedShipmentType != ShipmentType.Freight
                    && ScreenInformation.SelectedShipmentType != ShipmentType.GroundPallet)
                {
                    item.DangerousGoods.Add("Inaccessible dangerous goods");
                    item.DangerousGoods.Add("Accessible dangerous goods");
                }
                if (ScreenInformation.SelectedShipmentType != ShipmentType.Express)
                {
                    item.DangerousGoods.Add("Hazmat");
                }
            }
        }
        private void DetermineShipmentTypeSettings()
        {
            // A GroundPallet selection is kept as is and the profile's shipment type is ignored.
            if (ScreenInformation.SelectedShipmentType == ShipmentType.GroundPallet)
            {
                ShipmentTypeChanged();
            }
            else
            {
                if (_Parser.ProfileItemEnabled(_RatingProfileItems, "General-SelectedShipmentType-20150924"))
                {
                    ShipmentType shiptype = ShipmentType.Priority;
                    // When the profile string parses as a ShipmentType it replaces the selection;
                    // when it does not, ShipmentTypeChanged still runs with the current selection.
                    if (Enum.TryParse<ShipmentType>(_Parser.ProfileGetString(_RatingProfileItems, "General-SelectedShipmentType-20150924"), out shiptype))
                    {
                        ScreenInformation.SelectedShipmentType = shiptype;
                        ShipmentTypeChanged();
                    }
                    else
                    {
                        ShipmentTypeChanged();
                    }
                }
                else
                {
                    ShipmentTypeChanged();
                }
            }
        }
        #endregion
    }
}
