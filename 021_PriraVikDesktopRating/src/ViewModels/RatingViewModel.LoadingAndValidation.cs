/*
 * Builds the choices and checks for a shipment rating screen in one part of a partial view model.
 * SetAllowedPackageTypes works out the package list from the sender and recipient countries, the
 * shipment and service types and the One Rate flag, then restores the earlier selection or picks a
 * default. ServiceChanged runs that again, then the special-service filter, then the
 * handling-charge settings, each time the service changes. LoadComboBoxes fills the screen's
 * lists; commodities and boxes load asynchronously through operations resolved from the container,
 * and LoadUserSettings sets the commodity permissions once a background worker completes.
 * ValidateShipment cleans the postal codes, checks input for the active tab and rating type, and
 * sets some freight fields on the way; it returns the collected error text, which is empty when
 * every check passes.
 */
using PriraVik.BusinessObjects;
using PriraVik.BusinessObjects.Shipping;
using PriraVik.BusinessObjects.UserProfile;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Authentication;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Security;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Desktop.Rating.AsyncOperations;
using PriraVik.Desktop.Rating.Enums;
using PriraVik.Desktop.Rating.Models;
using PriraVik.Desktop.Rating.Utilities;
using PriraVik.Rating.BusinessObjects.Controls;
using PriraVik.Rating.BusinessObjects.Models;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using RatingEnums = PriraVik.Rating.BusinessObjects.Enums;
using Message = PriraVik.Client.Infrastructure.Message;
using BusinessLogic = PriraVik.BusinessObjects.Shipping.BusinessLogic;

namespace PriraVik.Desktop.Rating.ViewModels
{
    public partial class RatingViewModel : ViewModelBase, IRatingViewModel
    {
        #region Private Methods

        /// <summary>
        /// Rebuilds ScreenCollections.PackageTypes for the current route and service. Both
        /// countries start as "US", so a missing sender or an empty recipient code is treated as
        /// the US. Only the first matching branch picks the base list. For example, sender "DE" and
        /// recipient "DE" give YourPackaging alone, while sender "MX" and recipient "PR" give the
        /// five standard types.
        /// </summary>
        private void SetAllowedPackageTypes()
        {
            // Both selections are saved before the bound collection is cleared, so the default
            // step at the end can restore whichever one is still offered.
            PackageTypes existing_package = ScreenInformation.SelectedPackageType;
            FreightBoxTypes existing_freight_box_type = ScreenInformation.SelectedFBPackageType;
            string sender_country = "US";
            string recipient_country = "US";

            //get the sender country
            ICurrentSender sender = _Container.Resolve<ICurrentSender>();
            // The sender country is replaced only when both the resolved service and its current
            // sender exist; otherwise the "US" default stays.
            if (sender != null && sender.CurrentSender != null)
            {
                sender_country = sender.CurrentSender.Country;
            }
            if (!string.IsNullOrWhiteSpace(ScreenInformation.SelectedRecipientCountry.Code))
            {
                recipient_country = ScreenInformation.SelectedRecipientCountry.Code;
            }
            // The list is typed as Enum because the pallet branch adds FreightBoxTypes values
            // beside the PackageTypes values used elsewhere.
            List<Enum> _packages = new List<Enum>();
            // A domestic lane outside the US and Canada offers only the customer's own packaging.
            if (sender_country == recipient_country && sender_country != "US" && sender_country != "CA")
            {
                _packages.Add(PackageTypes.YourPackaging);
            }
            else if (recipient_country == "CA" || ((sender_country == "CA" || sender_country == "MX") && (recipient_country == "US" || recipient_country == "PR")))
            {
                // Any lane into Canada, and any lane from Canada or Mexico into "US" or "PR", gets
                // the five standard types. Because this branch comes before the shipment-type
                // checks, freight and pallet requests on these lanes get the same five types.
                _packages.Add(PackageTypes.YourPackaging);
                _packages.Add(PackageTypes.Tube);
                _packages.Add(PackageTypes.Pak);
                _packages.Add(PackageTypes.Box);
                _packages.Add(PackageTypes.Envelope);
            }
            else if (ScreenInformation.SelectedShipmentType == RatingEnums.ShipmentType.FreightRatingRequest || ScreenInformation.SelectedShipmentType == RatingEnums.ShipmentType.FreightUnspecifiedRequest)
            {
                // Freight rating and unspecified freight requests on other lanes offer only
                // YourPackaging.
                _packages.Add(PackageTypes.YourPackaging);
            }
            else if (ScreenInformation.SelectedShipmentType == RatingEnums.ShipmentType.PalletRatingRequest)
            {
                // Pallet requests list the two pallet kinds. These are FreightBoxTypes values, so
                // a restored choice goes to SelectedFBPackageType in the default step below.
                _packages.Add(FreightBoxTypes.IntegratedPallet);
                _packages.Add(FreightBoxTypes.RegularPallet);
            }
            else
            {
                // All other cases take their list from the business logic, keyed on the selected
                // service and the two countries.
                _packages = BusinessLogic.GetPackageTypes(ScreenInformation.SelectedServiceType, sender_country, recipient_country);
                if (recipient_country != "US" || sender_country != "US")
                {
                    // On any lane that is not US to US, these two services get a fixed list of
                    // seven entries in place of the computed one. Unspecified in that list is
                    // removed again below, because the list has more than one entry.
                    if (ScreenInformation.SelectedServiceType == ServiceType.IATAFreightRatingRequest || ScreenInformation.SelectedServiceType == ServiceType.GroundHoldAtLocationRatingRequest)
                    {
                        _packages.Clear();
                        _packages.Add(PackageTypes.YourPackaging);
                        _packages.Add(PackageTypes.Tube);
                        _packages.Add(PackageTypes.Pak);
                        _packages.Add(PackageTypes.Box);
                        _packages.Add(PackageTypes.Envelope);
                        _packages.Add(PackageTypes.Unspecified);
                        _packages.Add(PackageTypes.OutsidePackaging);
                    }
                }
                else
                {
                    // On a US-to-US lane, a computed list that has Pak but no Box is widened to
                    // the five standard types.
                    if (!_packages.Contains(PackageTypes.Box) && _packages.Contains(PackageTypes.Pak))
                    {
                        _packages.Clear();
                        _packages.Add(PackageTypes.YourPackaging);
                        _packages.Add(PackageTypes.Tube);
                        _packages.Add(PackageTypes.Pak);
                        _packages.Add(PackageTypes.Box);
                        _packages.Add(PackageTypes.Envelope);
                    }
                }
            }
            //remove the unspecifieds
            if (_packages.Count > 1)
            {
                // Unspecified and FreightBoxTypes.None are dropped only when the list has other
                // entries. A list that holds only one of them keeps it.
                if (_packages.Contains(PackageTypes.Unspecified))
                {
                    _packages.Remove(PackageTypes.Unspecified);
                }
                if (_packages.Contains(FreightBoxTypes.None))
                {
                    _packages.Remove(FreightBoxTypes.None);
                }
            }
            //check one rate
            this.ScreenCollections.PackageTypes.Clear();
            // Copies the list into the bound collection. Box is the only entry that can be
            // filtered out here.
            foreach (Enum item in _packages)
            {
                // The test uses the value's name in upper case, so a value of either enum type
                // named "Box" in any casing goes through the One Rate filter.
                if (item.ToString().ToUpper() == "BOX")
                {
                    // Box stays unless One Rate is on and the service is one of these six; for
                    // those services the four sized boxes added below take its place. For example,
                    // One Rate with PriorityOvernight drops Box and adds Small, Medium, Large and
                    // ExtraLarge.
                    if (ScreenInformation.IsOneRateEnabled == false ||
                        (ScreenInformation.IsOneRateEnabled && ((ScreenInformation.SelectedServiceType != ServiceType.FirstOvernight &&
                        ScreenInformation.SelectedServiceType != ServiceType.PriorityOvernight &&
                        ScreenInformation.SelectedServiceType != ServiceType.StandardOvernight &&
                        ScreenInformation.SelectedServiceType != ServiceType.TwoDay &&
                        ScreenInformation.SelectedServiceType != ServiceType.TwoDayAM &&
                        ScreenInformation.SelectedServiceType != ServiceType.ExpressSaver))))
                    {
                        this.ScreenCollections.PackageTypes.Add(item);
                    }
                }
                else
                {
                    this.ScreenCollections.PackageTypes.Add(item);
                }
            }
            //add the oneRateBoxes
            if (ScreenInformation.IsOneRateEnabled)
            {
                // IATAFreightRatingRequest also gets the sized boxes when the shipment type is an
                // express request, although Box itself is not filtered out for that service.
                if (ScreenInformation.SelectedServiceType == ServiceType.FirstOvernight ||
                    ScreenInformation.SelectedServiceType == ServiceType.PriorityOvernight ||
                    ScreenInformation.SelectedServiceType == ServiceType.StandardOvernight ||
                    ScreenInformation.SelectedServiceType == ServiceType.TwoDay ||
                    ScreenInformation.SelectedServiceType == ServiceType.TwoDayAM ||
                    ScreenInformation.SelectedServiceType == ServiceType.ExpressSaver ||
                        (ScreenInformation.SelectedServiceType == ServiceType.IATAFreightRatingRequest &&
                            ScreenInformation.SelectedShipmentType == RatingEnums.ShipmentType.ExpressRatingRequest))
                {
                    // The One Rate boxes are added after the filtered list, so they appear last in
                    // the bound collection.
                    this.ScreenCollections.PackageTypes.Add(PackageTypes.SmallBox);
                    this.ScreenCollections.PackageTypes.Add(PackageTypes.MediumBox);
                    this.ScreenCollections.PackageTypes.Add(PackageTypes.LargeBox);
                    this.ScreenCollections.PackageTypes.Add(PackageTypes.ExtraLargeBox);

                }
            }
            //set the defaults
            if (this.ScreenCollections.PackageTypes.Count == 1)
            {
                // When only one type is offered, it is cast to PackageTypes and selected, whatever
                // the earlier selection was.
                ScreenInformation.SelectedPackageType = (PackageTypes)this.ScreenCollections.PackageTypes.First();
            }
            else if (this.ScreenCollections.PackageTypes.Contains(existing_package))
            {
                // An earlier package selection that is still offered is kept.
                ScreenInformation.SelectedPackageType = existing_package;
            }
            else if (_packages.Contains(existing_freight_box_type))
            {
                // The pallet choice is checked against the working list rather than the bound
                // collection. The two lists differ only in Box and the One Rate boxes, so pallet
                // entries appear in both or in neither.
                ScreenInformation.SelectedFBPackageType = existing_freight_box_type;
            }
            else
            {
                // The fallback sets YourPackaging even when the list does not contain it, for
                // example a pallet list where neither saved selection matches.
                ScreenInformation.SelectedPackageType = PackageTypes.YourPackaging;
            }
            // The own-packaging panel is shown only for YourPackaging, and never for pallet
            // requests.
            if (ScreenInformation.SelectedPackageType == PackageTypes.YourPackaging && ScreenInformation.SelectedShipmentType != RatingEnums.ShipmentType.PalletRatingRequest)
            {
                this.YourPackagingVisible = true;
            }
            else
            {
                this.YourPackagingVisible = false;
            }
        }
        private void SetAllowedSpecialServices()
        {
            // A new handler is created on each call, and SmartPostRateLimitVisible is both passed
            // in and replaced by the handler's return value.
            ShipmentSpecialServicesHandler _ShipmentSpecialServicesHandler = new ShipmentSpecialServicesHandler();
            SortedObservableCollection<RatingSpecialService> shipment_special_services = ShipmentSpecialServices;
            SmartPostRateLimitVisible = _ShipmentSpecialServicesHandler.SetAllowedSpecialServices(ref shipment_special_services, ScreenInformation, SmartPostRateLimitVisible);
            // The collection goes to the handler by reference, so the handler can replace it.
            // Writing the local back through the property setter passes on any new instance.
            ShipmentSpecialServices = shipment_special_services;
        }
        private void ServiceChanged()
        {
            try
            {
                // Package types are set before special services, so the special-service handler
                // receives ScreenInformation with the package selection already updated for the
                // new service.
                this.SetAllowedPackageTypes();
                this.SetAllowedSpecialServices();
                if (ScreenInformation.SelectedServiceType == ServiceType.HomeDelivery)
                {
                    // HomeDelivery switches the recipient to residential. This matches the
                    // ValidateShipment check that rejects HomeDelivery when the recipient is not
                    // residential.
                    this.Shipment.Recipient.IsResidential = true;
                }
                // The handling handler has to be initialised with the current shipment and profile
                // items before the settings are worked out. The shipment it returns then replaces
                // Shipment.
                _Handling.InitializeHandler(Shipment, _RatingProfileItems);
                Shipment = _Handling.DetermineHandlingChargeSettings();
            }
            catch (Exception ex)
            {
                // A failure is shown through DisplayMessageEvent and logged, and the method then
                // returns. Steps after the failing one do not run; for example, an error in
                // package types leaves special services and handling unchanged.
                Message _message = new Message() { Title = "Error-" + MethodBase.GetCurrentMethod().Name, MessageContents = ex.Message };
                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(_message);
                _Logger.Log(ex.ToString(), "Rates", PriraVik.Client.Infrastructure.Adapters.Logging.Priority.High, 0, PriraVik.Client.Infrastructure.Adapters.Logging.TraceEventType.Information);
                return;
            }
        }
        private void LoadComboBoxes()
        {
            // The address book is rebound with an empty filter text.
            this.RebindAddressBook("");
            this.LoadCountryList();
            this.LoadFSQCountryList();
            this.SetAllowedServiceTypes();
            // Package types are built after the country lists and service types have been loaded.
            this.SetAllowedPackageTypes();
            // LoadCommodities is async void, so this call returns at its first await and the
            // commodity list arrives after LoadComboBoxes has finished.
            this.LoadCommodities();
            this.LoadUnitsOfMeasureTypes();
        }
        private void LoadUserSettings()
        {
            // Both services are resolved before the worker starts, and the permissions object is
            // captured by the completion handler.
            IUserSecurityPermissions _Permissions = _Container.Resolve<IUserSecurityPermissions>();
            ISettingsContext _settingsContext = _Container.Resolve<ISettingsContext>();
            if (_settingsContext != null)
            {
                if (_settingsContext.ImplementationLevel == SettingsImplementationLevel.Computer)
                {
                    var machine = _settingsContext.MachineName;
                }
                else if (_settingsContext.ImplementationLevel == SettingsImplementationLevel.User)
                {
                    var user = _settingsContext.UserName;
                }
            }
            // BackgroundWorker raises RunWorkerCompleted through the synchronization context that
            // was current when RunWorkerAsync was called. The permission checks below therefore
            // run on the thread that started the worker, if that thread has a context.
            BackgroundWorker worker = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true };
            var uid = Guid.NewGuid().ToString();
            worker.DoWork += (s, args) =>
            {
            };
            worker.RunWorkerCompleted += (s, args) =>
            {
                if (_Permissions != null)
                {
                    // The first secured item with the commodity database key decides whether
                    // commodities are inserted at user level: that is true when the item is not
                    // disabled. If no item matches, _InsertCommoditesAtUserLevel keeps its earlier
                    // value.
                    var commodity_secured_items = _Permissions.SecuredItems.Where(k => k.KeyName == DatabaseSecurity.CommodityDatabase.Key).ToList();
                    if (commodity_secured_items != null)
                    {
                        if (commodity_secured_items.Count > 0)
                        {
                            _InsertCommoditesAtUserLevel = !commodity_secured_items[0].IsDiabled;
                        }
                    }
                    // The add button's permission is looked up by this fixed key name, and only
                    // the first match is used.
                    var add_button_secured_items = _Permissions.SecuredItems.Where(k => k.KeyName == "CommodityAdmin_EB755DAFFD30_").ToList();
                    var user = base.Container.Resolve<IUser>();
                    if (add_button_secured_items != null)
                    {
                        if (add_button_secured_items.Count > 0)
                        {
                            // At user level, adding is blocked when the denied items include
                            // "User". Otherwise it is blocked when they include the name of the
                            // current user's parent group.
                            if (_InsertCommoditesAtUserLevel == true)
                            {
                                if (add_button_secured_items[0].DeniedItems.Contains("User"))
                                {
                                    // This handler only ever sets _CanAddCommodity to false; any
                                    // value of true comes from elsewhere.
                                    this._CanAddCommodity = false;
                                    return;
                                }
                            }
                            else if (user != null && add_button_secured_items[0].DeniedItems.Contains(user.ParentGroup.GroupName))
                            {
                                this._CanAddCommodity = false;
                            }
                        }
                    }
                }
            };
            worker.RunWorkerAsync();
        }
        private async void LoadCommodities()
        {
            try
            {
                // A fresh operation is resolved from the container on each call, and its
                // Commodities property is read once the load has been awaited.
                ILoadCommoditiesAsyncOperation LoadCommodities = this._Container.Resolve<ILoadCommoditiesAsyncOperation>();
                await LoadCommodities.LoadCommodities();
                this.Commodities = LoadCommodities.Commodities;
            }
            catch (Exception ex)
            {
                // Because the method is async void, errors are caught here and shown through the
                // Message property, not through the event aggregator.
                this.Message = new Message() { Title = "Error-" + MethodBase.GetCurrentMethod().Name, MessageContents = ex.Message };
            }
        }
        private void LoadUnitsOfMeasureTypes()
        {
            // Each call builds a new collection and assigns it through the property, holding every
            // UnitOfMeasure value in order of its underlying number.
            UnitsOfMeasureTypes = new ObservableCollection<UnitOfMeasure>();
            foreach (var enumValue in Enum.GetValues(typeof(UnitOfMeasure)))
            {
                UnitsOfMeasureTypes.Add((UnitOfMeasure)enumValue);
            }
        }
        private async void LoadBoxes()
        {
            try
            {
                // Follows the same pattern as LoadCommodities: a new operation is resolved and
                // awaited, and then its package list is assigned.
                IAsyncLoadBoxes LoadBoxes = this._Container.Resolve<IAsyncLoadBoxes>();
                await LoadBoxes.LoadBoxes();
                this.RatingPackageList = LoadBoxes._RatingPackageList;
            }
            catch (Exception ex)
            {
                this.Message = new Message() { Title = "Error-" + MethodBase.GetCurrentMethod().Name, MessageContents = ex.Message };
            }

        }
        private void ClearRatingScreen()
        {
            // The shipment is reset on every clear. Packages, totals, special services,
            // commodities and the integration ID are reset only when the freight spot quote tab is
            // not selected.
            this.Shipment = new ShipmentLite();
            if (TabFSQSelected == false)
            {
                Packages.Clear();
                CalculateTotals();
                ShipmentSpecialServices = new SortedObservableCollection<RatingSpecialService>();
                SelectedSpecialService = new RatingSpecialService();
                CurrentCommodity = new Models.Commodity();
                if (ScreenInformation.Items != null && ScreenInformation.Items.CommoditiesInRequest != null)
                {
                    ScreenInformation.Items.CommoditiesInRequest.Clear();
                }
                this.CommodityScreenFocusManager.Clear();
                this.CommodityScreenFocusManager.CommodityID = true;
                // The backing field is set directly, so the IntegrationID change is raised by hand
                // for the bindings.
                _IntegrationID = "";
                OnPropertyChanged("IntegrationID");
            }
            if (FreightSpotQuoteOptionalServices != null && FreightSpotQuoteOptionalServices.Count > 0)
            {
                // Only optional services that are currently enabled are turned off.
                foreach (var service in FreightSpotQuoteOptionalServices.Where(k => k.IsEnabled == true).ToList()) { service.IsEnabled = false; }
            }
            // SetRatingScreen(true) runs last, after all the resets above.
            SetRatingScreen(true);
        }
        private string ValidateShipment()
        {
            // Each message ends in a newline, and an empty result means the shipment passed. Some
            // checks also change the shipment: postal codes, handling units, oversize flags,
            // pallet dimensions and the payor settings.
            string validation_errors = "";
            try
            {
                string recip_zip = "";
                if (Shipment.Recipient.Zip == null)
                {
                    validation_errors += "Recipient postal code is missing.\n";
                }
                else
                {
                    // Hyphens and spaces are removed; for example, "12345-6789" becomes
                    // "123456789". For the US and Canada, a cleaned code of four characters or
                    // fewer is rejected: "1234" fails and "12345" passes. The cleaned code is
                    // written back even when it is rejected.
                    recip_zip = Shipment.Recipient.Zip.Replace("-", "").Replace(" ", "").Trim();
                    if (Shipment.Recipient.Country == "US" || Shipment.Recipient.Country == "CA")
                    {
                        if (recip_zip.Length <= 4)
                        {
                            validation_errors += "Recipient postal code is missing or invalid.\n";
                        }
                    }
                    Shipment.Recipient.Zip = recip_zip;
                }
                string sender_zip = "";
                if (Shipment.Sender.Zip == null)
                {
                    validation_errors += "Sender postal code is missing.\n";
                }
                else
                {
                    // The sender's code is cleaned and checked by the same rules as the
                    // recipient's.
                    sender_zip = Shipment.Sender.Zip.Replace("-", "").Replace(" ", "").Trim();
                    if (Shipment.Sender.Country == "US" || Shipment.Sender.Country == "CA")
                    {
                        if (sender_zip.Length <= 4)
                        {
                            validation_errors += "Sender postal code is missing or invalid.\n";
                        }
                    }
                    Shipment.Sender.Zip = sender_zip;
                }
                // The recipient country is checked only when a sender country is set. The
                // postal-aware checks run only when both countries are set; they see the cleaned
                // codes, so a code made only of spaces counts as empty here.
                if (string.IsNullOrWhiteSpace(Shipment.Sender.Country))
                {
                    validation_errors += "Sender country must be selected.\n";
                }
                else if (string.IsNullOrWhiteSpace(Shipment.Recipient.Country))
                {
                    validation_errors += "Recipient county must be selected.\n";
                }
                else
                {
                    if (IsPostalAware(Shipment.Sender.Country) && string.IsNullOrWhiteSpace(Shipment.Sender.Zip))
                    {
                        validation_errors += "Sender postal code is required.\n";
                    }
                    if (IsPostalAware(Shipment.Recipient.Country) && string.IsNullOrWhiteSpace(Shipment.Recipient.Zip))
                    {
                        validation_errors += "Recipient postal code is required.\n";
                    }
                }
                // On the freight spot quote tab, only length and weight are checked, and each must
                // be at least 0.1 once converted to double. For example, 0.05 fails.
                if (TabFSQSelected == true)
                {
                    if (Convert.ToDouble(ScreenInformation.Length) < .1) { validation_errors += "length of space needed is required \n"; }
                    if (Convert.ToDouble(ScreenInformation.Weight) < .1) { validation_errors += "weight of shipment must be greater than 0\n"; }
                }
                else
                {
                    if (Shipment.ServiceType == ServiceType.HomeDelivery && Shipment.Recipient.IsResidential == false)
                    {
                        validation_errors += "Residential must be selected when PriraVik Home Delivery is selected.\n";
                    }
                    // For package rating, at least one package is needed and the total actual
                    // weight must be at least 0.1.
                    if (ScreenInformation.SelectedRatingType == RatingEnums.RatingType.PackageRating)
                    {
                        if (ScreenInformation.TotalNumberOfPackages < 1)
                        {
                            validation_errors += "Package count must be greater than 0\n";
                        }
                        if (Convert.ToDouble(ScreenInformation.TotalActualWeight) < .1)
                        {
                            validation_errors += "Total weight must be greater than 0\n";
                        }
                    }
                    if (Shipment.ServiceType == ServiceType.NONE)
                    {
                        validation_errors += "Please select a Service Type. \n";
                    }
                    if (ScreenInformation.SelectedPackageType == PackageTypes.Unspecified)
                    {
                        validation_errors += "Please select a Package Type. \n";
                    }
                    if (ScreenInformation.SelectedRatingType == RatingEnums.RatingType.FreightRating)
                    {
                        if (ScreenInformation.SelectedShipmentType == RatingEnums.ShipmentType.FreightRatingRequest)
                        {
                            // Each row lacking a class or a packaging type adds its own message,
                            // so three rows without a class give three lines. The handling-unit
                            // count is copied from the package count for every row.
                            foreach (var p in Packages)
                            {
                                if (p.SelectedFreightClass == LTLNMFCClassType.NONE)
                                {
                                    validation_errors += "Please select a LTL Freight Class." + Environment.NewLine;
                                }
                                if (p.SelectedLTLFreightPackageType == LTLPackaging.Unspecified)
                                {
                                    validation_errors += "Please select a LTL Freight Package Type." + Environment.NewLine;
                                }
                                p.NumberOfHandlingUnits = p.NumberOfPackages;
                                // Oversize flags are skipped only for Mexico-to-Mexico lanes. In
                                // inches, any side from 96 up to but not including 144 sets
                                // OverLength; otherwise any side of 144 or more sets
                                // OversizeExtremeLength. For example, 100×150×40 sets only
                                // OverLength, because the first branch wins. In centimetres the
                                // limits are 243 and 365. The flags are only ever set here, never
                                // cleared.
                                if (!(ScreenInformation.SelectedSenderCountry.Code == "MX" && ScreenInformation.SelectedRecipientCountry.Code == "MX"))
                                {
                                    if (p.Dimensions.MeasurementType == DimensionMeasurementType.IN)
                                    {
                                        if ((p.Dimensions.Length >= 96 && p.Dimensions.Length < 144) || (p.Dimensions.Width >= 96 && p.Dimensions.Width < 144) || (p.Dimensions.Height >= 96 && p.Dimensions.Height < 144))
                                        {
                                            Shipment.LTLFreight.SpecialServices.OverLength = true;
                                        }
                                        else if (p.Dimensions.Length >= 144 || p.Dimensions.Width >= 144 || p.Dimensions.Height >= 144)
                                        {
                                            Shipment.LTLFreight.SpecialServices.OversizeExtremeLength = true;
                                        }
                                    }
                                    else if (p.Dimensions.MeasurementType == DimensionMeasurementType.CM)
                                    {
                                        if ((p.Dimensions.Length >= 243 && p.Dimensions.Length < 365) || (p.Dimensions.Width >= 243 && p.Dimensions.Width < 365) || (p.Dimensions.Height >= 243 && p.Dimensions.Height < 365))
                                        {
                                            Shipment.LTLFreight.SpecialServices.OverLength = true;
                                        }
                                        else if (p.Dimensions.Length >= 365 || p.Dimensions.Width >= 365 || p.Dimensions.Height >= 365)
                                        {
                                            Shipment.LTLFreight.SpecialServices.OversizeExtremeLength = true;
                                        }
                                    }
                                }
                            }
                        }
                        else if (ScreenInformation.SelectedShipmentType == RatingEnums.ShipmentType.PalletRatingRequest)
                        {
                            foreach (var freight in Packages)
                            {
                                // Every pallet row is given class 125, PAL packaging and one
                                // handling unit. The dimensions are set to a 48×40 footprint, 28
                                // high for an integrated pallet and 38 high for a regular one; any
                                // other pallet type keeps the row's own dimensions.
                                freight.SelectedFreightClass = LTLNMFCClassType.CLASS_125;
                                freight.SelectedLTLFreightPackageType = LTLPackaging.PAL;
                                freight.NumberOfHandlingUnits = 1;
                                if (ScreenInformation.SelectedFBPackageType == FreightBoxTypes.IntegratedPallet)
                                {
                                    freight.Dimensions.Length = 48;
                                    freight.Dimensions.Width = 40;
                                    freight.Dimensions.Height = 28;
                                }
                                else if (ScreenInformation.SelectedFBPackageType == FreightBoxTypes.RegularPallet)
                                {
                                    freight.Dimensions.Length = 48;
                                    freight.Dimensions.Width = 40;
                                    freight.Dimensions.Height = 38;
                                }
                                // A new Dimensions is announced by the row, so the grid shows the sides quoted.
                                freight.Dimensions = freight.Dimensions.CloneObject();
                                // Each row over 1,200 adds its own message, and the row's
                                // dimensions are still changed.
                                if (freight.Weight > 1200)
                                {
                                    validation_errors += "To qualify for new flat-rate box option max weight is 1,200 lbs." + Environment.NewLine;
                                }
                            }
                            // Pallet requests are set to shipper payor and collect payment,
                            // whatever was selected before.
                            ScreenInformation.SelectedFreightPayorRoleType = FreightPayorRoleType.Shipper;
                            ScreenInformation.SelectedLTLPaymentType = PaymentTypesLTL.Collect;
                        }
                    }
                    if (ScreenInformation.SelectedRatingType == RatingEnums.RatingType.FreightRating)
                    {
                        // Freight rating needs at least one row, and only the first row's weight
                        // is checked.
                        if (Packages.Count == 0 || Packages[0].Weight <= 0)
                        {
                            validation_errors += "Please enter weight for the package." + Environment.NewLine;
                        }
                    }
                    // The dimension check runs only when no error has been found so far,
                    // dimensions are required, and the request is not package rating, unspecified
                    // freight or a pallet request.
                    if (validation_errors.Length == 0 && ScreenInformation.RateRequireDimensions == true &&
                        ScreenInformation.SelectedRatingType != RatingEnums.RatingType.PackageRating
                        && ScreenInformation.SelectedRatingType != RatingEnums.RatingType.FreightUnspecified
                        && ScreenInformation.SelectedShipmentType != RatingEnums.ShipmentType.PalletRatingRequest)
                    {
                        // Matching on the name means both YourPackaging and OutsidePackaging
                        // count. Each row with any side under 1 adds its own message.
                        if (ScreenInformation.SelectedPackageType.ToString().ToUpper().Contains("PACKAGING"))
                        {
                            foreach (RatingPackage _Package in Packages)
                            {
                                if (_Package.Dimensions.Length < 1 || _Package.Dimensions.Width < 1 || _Package.Dimensions.Height < 1)
                                {
                                    validation_errors += "Dimensions are required." + Environment.NewLine;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception adds a general line after any messages already collected, and the
                // checks after it do not run.
                validation_errors += "General validation error. " + ex.Message + "\n";
            }
            return validation_errors;
        }
        #endregion Private Methods
    }
}
