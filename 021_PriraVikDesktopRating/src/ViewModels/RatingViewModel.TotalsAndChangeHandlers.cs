/*
 * Keeps the rating screen's totals and fields in step with package, sender, settings and database
 * events. The three total calculators rebuild package count, weight and declared value from the
 * Packages collection; the package-count calculator also runs the other two. An integration-wizard
 * payload is handled on the dispatcher and passed to SetRate, which fills recipient, sender,
 * service, packages, special services and handling charge from a mapped ShipmentLite. The
 * remaining handlers react to sender, broker, SmartPost, handling-charge, database, settings and
 * profile changes by updating ScreenInformation and Shipment, or by reloading lists. Most of them
 * catch exceptions, publish a DisplayMessageEvent and log the error.
 */
using PriraVik.BusinessObjects;
using PriraVik.BusinessObjects.Shipping;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Desktop.Rating.Components;
using PriraVik.Desktop.Rating.Models;
using PriraVik.Desktop.Rating.Utilities;
using PriraVik.Rating.BusinessObjects;
using PriraVik.Rating.BusinessObjects.Controls;
using PriraVik.Rating.BusinessObjects.Dictionaries;
using PriraVik.Rating.BusinessObjects.Enums;
using PriraVik.Rating.BusinessObjects.Models;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;

using HandlingCharge = PriraVik.Rating.BusinessObjects.Models.HandlingCharge;
using Message = PriraVik.Client.Infrastructure.Message;
using ShipmentType = PriraVik.Rating.BusinessObjects.Enums.ShipmentType;
using IDispatcher = PriraVik.Desktop.Rating.Utilities.IDispatcher;
namespace PriraVik.Desktop.Rating.ViewModels
{
    public partial class RatingViewModel : ViewModelBase, IRatingViewModel, IViewModel, IDisposable
    {
        #region Totals

        /// <summary>
        /// Rebuilds ScreenInformation.TotalDeclaredValueAmount as the sum of declared value times
        /// package count. With an empty Packages collection nothing is written, so the previous
        /// total stays.
        /// </summary>
        private void CalculateTotaDeclaredValue()
        {
            if (Packages.Count > 0)
            {
                // The total is reset before summing, so running this again recomputes the value
                // instead of adding to the old one.
                ScreenInformation.TotalDeclaredValueAmount = 0;
                foreach (var package in Packages)
                {
                    if (package.DeclaredValueAmount > 0)
                    {
                        // Only positive declared values count. For example, 12.50 with 3 packages
                        // adds 37.50. Convert.ToInt16 throws OverflowException for a package count
                        // above 32767.
                        ScreenInformation.TotalDeclaredValueAmount += Convert.ToDecimal(package.DeclaredValueAmount) * Convert.ToInt16(package.NumberOfPackages);
                    }
                }
                // Math.Round on a decimal with two places rounds midpoints to even by default, so
                // a sum of 12.345 becomes 12.34.
                ScreenInformation.TotalDeclaredValueAmount = Math.Round(ScreenInformation.TotalDeclaredValueAmount, 2);
            }
        }

        /// <summary>
        /// Sums the positive NumberOfPackages values, then recomputes weight and declared value, so
        /// all three totals change together. Counts of 2, 0 and 3 give a total of 5.
        /// </summary>
        private void CalculateTotalNumberOfPackages()
        {
            if (Packages.Count > 0)
            {
                ScreenInformation.TotalNumberOfPackages = 0;
                foreach (var package in Packages)
                {
                    if (package.NumberOfPackages > 0)
                    {
                        ScreenInformation.TotalNumberOfPackages += package.NumberOfPackages;
                    }
                }
                // Convert.ToInt16 throws OverflowException if the summed count is above 32767.
                ScreenInformation.TotalNumberOfPackages = Convert.ToInt16(ScreenInformation.TotalNumberOfPackages);
                // Both of these calculations multiply by each package's count, which is why they
                // run after the count total is rebuilt.
                CalculateTotalWeight();
                CalculateTotaDeclaredValue();
            }
        }

        /// <summary>
        /// Rebuilds ScreenInformation.TotalActualWeight as weight times count, summed over packages
        /// with positive weight. Unlike the declared value, the result is not rounded, and an empty
        /// Packages collection leaves the old total as it was.
        /// </summary>
        private void CalculateTotalWeight()
        {
            if (Packages.Count > 0)
            {
                ScreenInformation.TotalActualWeight = 0;
                foreach (var package in Packages)
                {
                    if (package.Weight > 0)
                    {
                        // A weight of 1.5 on 4 packages adds 6.0. A package with positive weight
                        // but a count of 0 adds nothing.
                        ScreenInformation.TotalActualWeight += Convert.ToDecimal(package.Weight) * Convert.ToInt16(package.NumberOfPackages);
                    }
                }
            }
        }

        #endregion Totals

        #region IntegrationWizard

        /// <summary>
        /// Handles a wizard payload only when it is non-null and has at least one mapped item. The
        /// work is queued on the dispatcher, so SetRate and the property notifications run there
        /// and not on the publisher's thread.
        /// </summary>
        private void LoadIntegrationWizardObject(IntegrationWizardObjectLoadedEventPayload payload)
        {
            if (payload != null && payload.MappedItems != null && payload.MappedItems.Count > 0)
            {
                _Container.Resolve<IDispatcher>().BeginInvoke(new Action(() =>
                {
                    // Only a payload carrying this exact integration identifier is applied.
                    // Payloads with any other identifier are ignored, and nothing is republished
                    // for them.
                    if (payload.IntegrationGUID == "RatingCreate-46D4-BB38-415EFC6D4828")
                    {
                        ShipmentLite rate = new ShipmentLite();

                        if (payload.MappedItems.Count > 0)
                        {
                            // The first mapped item is cast directly, so an item of any other type
                            // throws InvalidCastException. Items after the first are ignored.
                            rate = (ShipmentLite)payload.MappedItems[0];
                        }

                        SetRate(rate);

                        // Raises a change notification for IntegrationID after the rate has been
                        // applied, then pauses the dispatcher thread for 100 milliseconds before
                        // the payload is published again.
                        OnPropertyChanged("IntegrationID");
                        System.Threading.Thread.Sleep(100);
                        // Republishes the same payload as an
                        // IntegrationWizardObjectPublishedEvent, so subscribers hear about it only
                        // after this view model has applied the mapping.
                        _EventAggregator.GetEvent<IntegrationWizardObjectPublishedEvent>().Publish(payload);
                    }
                }));
            }
        }

        /// <summary>
        /// Copies a mapped ShipmentLite onto the screen in a fixed order: recipient, sender,
        /// service fields, then packages, special services and handling charge. Each of the last
        /// three runs only when the mapping has at least one package. Single rating also returns
        /// before special services.
        /// </summary>
        private void SetRate(ShipmentLite value)
        {
            // Shipment is created if missing because the recipient, packaging and customs
            // assignments below write through it.
            if (Shipment == null)
            {
                Shipment = new ShipmentLite();
            }

            // The city-state text is cleared before the recipient country changes, and the new
            // value is written only after the country and zip are set.
            AddressBookORIntegrationCityState = string.Empty;

            #region Recipient

            SetRecipientCountry(value.Recipient.Country, false);

            ScreenInformation.RecipientZip = value.Recipient.Zip;
            Shipment.Recipient.IsResidential = value.Recipient.IsResidential;
            // City and state are upper-cased and joined with a comma, so a city of Memphis and a
            // state of tn give "MEMPHIS, TN". A null City or State throws here.
            AddressBookORIntegrationCityState = value.Recipient.City.ToUpper() + ", " + value.Recipient.State.ToUpper();
            #endregion Recipient

            #region Sender
            var currentSender = _Container.Resolve<ICurrentSender>();
            var senderService = _Container.Resolve<IIntegrationInteractionService>();
            bool isIntegratedMappingContainsSenderId = false;
            var payload = new NotificationAreaPayload();
            // A non-blank sender account number in the mapping takes priority. The current sender
            // is switched only if that number differs from it and appears in the list returned by
            // GetSenders.
            if (value.Sender.AccountNumber != null && value.Sender.AccountNumber.Trim() != string.Empty)
            {
                isIntegratedMappingContainsSenderId = true;
                if (currentSender.CurrentSender.AccountNumber != value.Sender.AccountNumber)
                {
                    // When the number is not in the sender list, no sender is selected, and the
                    // failure text is shown later through the notification area.
                    if (senderService.GetSenders().Count(k => k.AccountNumber == value.Sender.AccountNumber) > 0)
                    {
                        senderService.SelectSenderByAccount(value.Sender.AccountNumber);
                    }
                    else
                    {
                        payload.Text = "The Sender Account number could not be mapped. Please verify mapped account number.";
                    }
                }
            }
            // Sender address fields are only looked at when the mapping has a sender zip.
            if (!string.IsNullOrWhiteSpace(value.Sender.Zip))
            {
                // The override note is written only when an account number was mapped and Text
                // still equals the empty string. In every other case the mapped sender country,
                // zip and upper-cased city-state are applied.
                if (isIntegratedMappingContainsSenderId && payload.Text == string.Empty)
                {
                    payload.Text = "Unable to map Sender fields. Sender Account number overrides mapping.";
                }
                else
                {
                    AddressBookORIntegrationCityState_Sender = string.Empty;
                    SetSenderCountry(value.Sender.Country, false);
                    ScreenInformation.SenderZip = value.Sender.Zip;
                    AddressBookORIntegrationCityState_Sender = value.Sender.City.ToUpper() + ", " + value.Sender.State.ToUpper();
                }
            }
            // Any text collected above is published once as a notification titled "Link Mapping
            // Failure". The notification is queued on the dispatcher.
            if (payload.Text != null && payload.Text != string.Empty)
            {
                payload.ReadMoreTextTitle = "Link Mapping Failure";
                _Container.Resolve<IDispatcher>().BeginInvoke(new Action(() =>
                {
                    _EventAggregator.GetEvent<NotificationAreaEvent>().Publish(payload);
                }));
            }
            #endregion Sender

            // A mapping can switch OneRate on but never off. A false value leaves the current
            // screen setting untouched.
            if (value.IsOneRateEnabled)
            {
                ScreenInformation.IsOneRateEnabled = true;
            }

            ScreenInformation.SelectedServiceType = value.ServiceType;
            ScreenInformation.SelectedPackageType = value.PackageType;
            Shipment.CustomsValue = value.CustomsValue;
            Shipment.CustomsValueCurrency = value.CustomsValueCurrency;
            Shipment.DeclaredValueCurrency = value.DeclaredValueCurrency;
            ScreenInformation.SelectedShipDate = value.ShipDate;
            Shipment.DropOffType = value.DropOffType;
            // The package, special-service and handling-charge sections run only when the mapping
            // has at least one package. Otherwise the method ends after the service fields.
            if (value.Packages != null && value.Packages.Count > 0)
            {
                // Shipment.Packages is emptied here, while the Packages collection shown on screen
                // is rebuilt separately in the multiple-rating branches.
                Shipment.Packages.Clear();

                // In single rating only the first mapped package is used, and its values are
                // written straight into the totals. The return means special services and the
                // handling charge below are not applied in this mode.
                if (ScreenInformation.SelectedRatingType == RatingType.Single)
                {
                    ScreenInformation.TotalNumberOfPackages = value.Packages[0].NumberOfPackages;
                    ScreenInformation.TotalActualWeight = Convert.ToDecimal(value.Packages[0].Weight);
                    Shipment.WeightType = value.Packages[0].WeightType;
                    ScreenInformation.TotalDeclaredValueAmount = value.Packages[0].SpecialServices.DeclaredValueAmount;
                    return;
                }
                else
                {
                    // For LTL, multiple rating builds exactly one RatingPackage. Each pass of the
                    // LTL loop below overwrites it, so the last mapped line wins.
                    RatingPackage package = new RatingPackage();
                    // LTL freight reads its line items from value.LTLFreight and not from
                    // value.Packages. The shared package is recreated with the constructor that
                    // takes true.
                    if (ScreenInformation.SelectedShipmentType == ShipmentType.LTL_Freight)
                    {
                        package = new RatingPackage(true);
                        foreach (var primaryLTLPackage in value.LTLFreight.LTLLineItems)
                        {
                            package.NumberOfPackages = primaryLTLPackage.NumberOfPackages;
                            package.NumberOfHandlingUnits = primaryLTLPackage.NumberOfHandlingUnits;
                            package.Weight = Convert.ToDecimal(primaryLTLPackage.Weight);
                            package.SelectedWeightType = primaryLTLPackage.WeightType;
                            //If we are re-edit the Package record only then we need to take
                            //the shipment level bes guess as the selectedFreightClass for the package.
                            foreach (var existingPackage in Packages)
                            {
                                // Class and packaging come from the mapped line only while an
                                // existing package has NONE. Otherwise the existing package's
                                // choice is kept, and each existing package in turn overwrites the
                                // previous result.
                                if (existingPackage.SelectedFreightClass == LTLNMFCClassType.NONE)
                                {
                                    package.SelectedFreightClass = primaryLTLPackage.NMFCClass;
                                }
                                else
                                {
                                    package.SelectedFreightClass = existingPackage.SelectedFreightClass;
                                }
                                if (existingPackage.SelectedLTLFreightPackageType == LTLPackaging.NONE)
                                {
                                    package.SelectedLTLFreightPackageType = primaryLTLPackage.Packaging;
                                }
                                else
                                {
                                    package.SelectedLTLFreightPackageType = existingPackage.SelectedLTLFreightPackageType;
                                }
                                // Mapped dimensions are copied only when all three sides are
                                // positive, so a line with a zero height keeps the package's
                                // current dimensions.
                                if (primaryLTLPackage.Dimensions != null && primaryLTLPackage.Dimensions.Length > 0 && primaryLTLPackage.Dimensions.Width > 0 && primaryLTLPackage.Dimensions.Height > 0)
                                {
                                    package.Dimensions.Length = primaryLTLPackage.Dimensions.Length;
                                    package.Dimensions.Width = primaryLTLPackage.Dimensions.Width;
                                    package.Dimensions.Height = primaryLTLPackage.Dimensions.Height;
                                    package.Dimensions.MeasurementType = primaryLTLPackage.Dimensions.MeasurementType;
                                }
                            }
                        }

                        // Delete if we added any package earlier before loading this profile.
                        Packages.Clear();

                        //Set the payor role type and payment type at the shipment level.
                        if (value.LTLFreight != null)
                        {
                            // A zero payor role type or payment type is treated as not set, and
                            // the current screen selection is kept.
                            if (value.LTLFreight.LTLFreightPayorRoleType != 0)
                            {
                                ScreenInformation.SelectedFreightPayorRoleType = value.LTLFreight.LTLFreightPayorRoleType;
                            }
                            if (value.LTLFreight.LTLPaymentType != 0)
                            {
                                ScreenInformation.SelectedLTLPaymentType = value.LTLFreight.LTLPaymentType;
                            }
                        }
                    }
                    else
                    {
                        // Delete if we added any package earlier before loading this profile.
                        Packages.Clear();
                        // Each mapped package is added as its own package.
                        var isFirstItem = true;
                        // The current package is added only when the next item starts, and the
                        // final one is added after the branch. For three mapped items, adds happen
                        // on the second and third passes plus once after the loop, giving three
                        // packages.
                        foreach (var item in value.Packages)
                        {
                            if (!isFirstItem)
                            {
                                Packages.Add(package);
                                package = new RatingPackage();
                            }
                            isFirstItem = false;
                            package.NumberOfPackages = item.NumberOfPackages;
                            package.Weight = Convert.ToDecimal(item.Weight);
                            package.SelectedWeightType = item.WeightType;

                            package.DeclaredValueAmount = item.SpecialServices.DeclaredValueAmount;
                            package.IsDryIce = item.SpecialServices.IsDryIce;
                            package.IsNonStandardPackaging = item.SpecialServices.IsNonStandardPackaging;
                            package.SelectedDangerousGoods = PriraVik.BusinessObjects.EnumNames.MemberName(item.SpecialServices.DangerousGoodsType).Replace("_", " ");

                            // Dimensions are skipped for car rental returns, and they are skipped
                            // unless the selected package type's upper-cased name contains
                            // "PACKAGING". Even then, all three sides must be positive.
                            if (item.Dimensions != null && ScreenInformation.SelectedShipmentType != ShipmentType.CarRentalReturn)
                            {
                                if (ScreenInformation.SelectedPackageType.ToString().ToUpper().Contains("PACKAGING"))
                                {
                                    if (item.Dimensions.Length > 0 && item.Dimensions.Width > 0 && item.Dimensions.Height > 0)
                                {
                                        package.Dimensions.Length = item.Dimensions.Length;
                                        package.Dimensions.Width = item.Dimensions.Width;
                                        package.Dimensions.Height = item.Dimensions.Height;
                                        package.Dimensions.MeasurementType = item.Dimensions.MeasurementType;
                                    }
                                }
                            }
                        }
                    }
                    // The last package of either multiple-rating branch is added here, and then
                    // the totals are recomputed.
                    Packages.Add(package);
                    // Totals are recomputed only after every mapped package has been added to
                    // Packages.
                    CalculateTotals();

                    #region SpecialServices

                    // Counts the special services switched on by the mapping. The counter only
                    // decides whether SetAllowedSpecialServices runs.
                    var specialServicesEnabled = 0;

                    if (value.ShipmentSpecialServices.COD)
                    {
                        ScreenInformation.IsCODEnabled = true;

                        specialServicesEnabled += 1;

                        // The COD amount is copied only for LTL freight and only when it is
                        // positive. For other shipment types, COD is just switched on.
                        if (ScreenInformation.SelectedShipmentType == ShipmentType.LTL_Freight && value.ShipmentSpecialServices.CODAmount > 0)
                        {
                            ScreenInformation.CODAmount = value.ShipmentSpecialServices.CODAmount;
                        }
                    }
                    if (value.ShipmentSpecialServices.Alcohol)
                    {
                        ScreenInformation.IsAlcoholEnabled = true;
                        specialServicesEnabled += 1;
                    }

                    if (value.ShipmentSpecialServices.HomeDeliveryOptions != HomeDeliveryType.None)
                    {
                        ScreenInformation.SelectedHomeDeliveryType = value.ShipmentSpecialServices.HomeDeliveryOptions;
                        specialServicesEnabled += 1;
                    }

                    if (value.ShipmentSpecialServices.SignatureOptions != SignatureTypes.None)
                    {
                        ScreenInformation.SelectedSignatureType = value.ShipmentSpecialServices.SignatureOptions;
                        specialServicesEnabled += 1;
                    }

                    // A broker choice is applied only when broker select is on and the type is not
                    // USE_SHIPPERS_BROKER. That value alone does not count as an enabled service.
                    if (value.ShipmentSpecialServices.BrokerSelect && value.ShipmentSpecialServices.BrokerClearanceBrokerageType != BrokerType.USE_SHIPPERS_BROKER)
                    {
                        ScreenInformation.BrokerClearanceBrokerageType = value.ShipmentSpecialServices.BrokerClearanceBrokerageType;
                        specialServicesEnabled += 1;
                    }

                    // Priority alert needs both the flag and a type other than None. The flag with
                    // a None type is ignored.
                    if (value.ShipmentSpecialServices.PriorityAlert && value.ShipmentSpecialServices.PAType != PriorityAlertType.None)
                    {
                        ScreenInformation.PriorityAlertType = value.ShipmentSpecialServices.PAType;
                        specialServicesEnabled += 1;
                    }

                    if (value.ShipmentSpecialServices.Returns != ReturnType.None)
                    {
                        ScreenInformation.SelectedReturnType = value.ShipmentSpecialServices.Returns;
                        specialServicesEnabled += 1;
                    }

                    // SetAllowedSpecialServices runs only when at least one service was turned on
                    // above, so a mapping with no services leaves the allowed set as it was.
                    if (value.ShipmentSpecialServices != null && specialServicesEnabled > 0)
                    {
                        SetAllowedSpecialServices();
                    }

                    #endregion SpecialServices

                    //To check if rating profile has HandlingCharge Fee. If yes, then display it.
                    try
                    {
                        // A handling-charge type other than NONE opens the handling-charge popup
                        // with the result of CloneObject and not with the profile's own object.
                        if (value.HandlingCharge.HandlingChargeType1 != HandlingChargeType.NONE)
                        {
                            var viewModel = _Container.Resolve<HandlingChargePopupViewModel>();
                            viewModel.HandlingCharge = value.HandlingCharge.CloneObject();
                            _EventAggregator.GetEvent<OpenPopupWindow>().Publish(viewModel);
                        }
                    }
                    catch (Exception) { }//Profile object does not have Handling Charge
                }
            }
        }
        #endregion IntegrationWizard

        #region FSQ
        /// <summary>
        /// Loading the FSQ settings goes through GetFSQSettings. The testSystem argument is not
        /// used.
        /// </summary>
        private void LoadFSQSettings(string testSystem = "")
        {
            GetFSQSettings();
        }
        #region Rates FSQ
        /// <summary>
        /// Reads the FSQ enabled flag and test-environment value from the settings collection
        /// registered under the name "Rates FSQ Test Environment". Nothing changes if that resolve
        /// returns null.
        /// </summary>
        private void GetFSQSettings()
        {
            var implementation = SettingsImplementationLevel.User;
            // The machine name is passed to Load as the user identity, together with the user
            // implementation level.
            var user = Environment.MachineName;
            var settingsCollection = _Container.Resolve<ISettingsCollection>("Rates FSQ Test Environment");
            if (settingsCollection != null)
            {
                settingsCollection.Load(implementation, user);
                // First throws InvalidOperationException if either fixed key is missing from the
                // loaded values, and that exception is not caught here.
                this.FSQSettingsEnabled = settingsCollection.Values.First(k => k.Key == "FSQEnabled-20171110").ValueBool;
                this.FSQTestEnvironment = settingsCollection.Values.First(k => k.Key == "FSQTestEnvironment-20171110").Value;
            }
        }
        #endregion
        #endregion

        #region SubscribeToDatabaseUpdate
        /// <summary>
        /// Reloads only the list that matches the updated database's name. Any other name is
        /// ignored, and exceptions from a reload are caught and dropped without a message.
        /// </summary>
        private void HandleDatabaseUpdate(DatabaseUpdatePayload payload)
        {
            try
            {
                switch (payload.DatabaseName)
                {
                    case "DIMENSIONS":
                        LoadBoxes();
                        break;
                    case "SENDER":
                        LoadSenderList();
                        break;
                     case "ADDRESS_BOOK":
                        // The address book is rebound with an empty string argument.
                        RebindAddressBook("");
                        break;
                    case "COMMODITY":
                        LoadCommodities();
                        break;
                }
            }
            catch (Exception) { }
        }
        #endregion SubscribeToDatabaseUpdate

        #region HandleChange

        /// <summary>
        /// This Method will be called if the value of Priravik Shipment/LTL Sender is modified on the Rating UI.
        /// It will populate Sender Country, Zip, LTL Account Number on Sender.
        /// LTL Account Number will be populated based on the currently selected Payor Role Type.
        /// </summary>
        /// <param name="obj"></param>
        private async void SenderChanged(int? obj)
        {
            try
            {
                // The started task only queues the sender update on the dispatcher. All the reads
                // and writes below run inside that dispatched action.
                await Task.Factory.StartNew(() =>
                {
                    _Container.Resolve<IDispatcher>().BeginInvoke(new Action(() =>
                    {
                        var senderProvider = _Container.Resolve<ICurrentSender>();

                        if (senderProvider != null)
                        {
                            if (senderProvider.CurrentSender != null)
                            {
                                // The two calls differ only in the second argument, which is true
                                // exactly when the FSQ tab is selected.
                                if (this.TabFSQSelected)
                                {
                                    SetSenderCountry(senderProvider.CurrentSender.Country, true);
                                }
                                else
                                {
                                    SetSenderCountry(senderProvider.CurrentSender.Country, false);
                                }
                                // The alternate LTL billing address is reset on every sender
                                // change. It is rebuilt further down only when the first
                                // additional account supplies a shipping address.
                                _AlternateLTLBillingAddress = new LTLAlternateBillingAddressLite();
                                // The sender zip is written several times below, and the last
                                // write wins. The order is the sender postal code, the alternate
                                // mailing address if enabled, then the first additional account's
                                // shipping or billing zip, or the sender postal code again.
                                ScreenInformation.SenderZip = senderProvider.CurrentSender.PostalCode;
                                // Entries are visited until the first match. Each non-matching
                                // entry before it writes the sender's own City, State text.
                                for (int i = 0; i < ScreenCollections.SenderCityState.Count; i++)
                                {
                                    // Entries must split into exactly two non-empty parts on ", "
                                    // to be compared. For the list "AUSTIN, TX", "DALLAS, TX" and
                                    // a sender in Dallas, the first entry writes the sender's own
                                    // text, and the second entry matches and replaces it.
                                    string[] cityState = ScreenCollections.SenderCityState[i].Split(new string[] { ", " }, StringSplitOptions.RemoveEmptyEntries);
                                    if (cityState.Length == 2 && cityState[0].ToUpper().Trim() == senderProvider.CurrentSender.City.ToUpper())
                                    {
                                        Shipment.Sender.LTLCityState = ScreenCollections.SenderCityState[i];
                                        ScreenInformation.SenderLTLCityState = ScreenCollections.SenderCityState[i];
                                        break;
                                    }
                                    else
                                    {
                                        if (senderProvider.CurrentSender.State != string.Empty)
                                        {
                                            Shipment.Sender.LTLCityState = senderProvider.CurrentSender.City.ToUpper() + ", " + senderProvider.CurrentSender.State.ToUpper();
                                            ScreenInformation.SenderLTLCityState = senderProvider.CurrentSender.City.ToUpper() + ", " + senderProvider.CurrentSender.State.ToUpper();
                                        }
                                        else
                                        {
                                            Shipment.Sender.LTLCityState = senderProvider.CurrentSender.City.ToUpper();
                                            ScreenInformation.SenderLTLCityState = senderProvider.CurrentSender.City.ToUpper();
                                        }
                                    }
                                }
                                // Everything from here on, including the LTL account, additional
                                // accounts, rate engine and SmartPost hub, runs only when the FSQ
                                // tab is not selected.
                                if (!this.TabFSQSelected)
                                {//US and Canada and Mexico Only
                                    // LTL account and address handling is done only when the
                                    // sender country code is US, CA or MX.
                                    if (ScreenInformation.SelectedSenderCountry.Code == "US"
                                    || ScreenInformation.SelectedSenderCountry.Code == "CA"
                                     || ScreenInformation.SelectedSenderCountry.Code == "MX"
                                     )
                                    {
                                        ScreenInformation.LTLAccountNumber = senderProvider.CurrentSender.LTLAccountNumber;

                                        if (senderProvider.CurrentSender.AlternateMailingAddress != null && senderProvider.CurrentSender.AlternateMailingAddress.Enabled)
                                        {
                                             ScreenInformation.SenderZip = senderProvider.CurrentSender.AlternateMailingAddress.PostalCode;
                                        }

                                        bool replaceShippingAddress = false;
                                        bool replaceBillingAddress = false;
                                        // Only the first additional account is used. A non-blank
                                        // account number replaces the sender's LTL account number,
                                        // trimmed.
                                        if (senderProvider.CurrentSender.AdditionalAccounts != null && senderProvider.CurrentSender.AdditionalAccounts.Count > 0)
                                        {
                                            if (!string.IsNullOrEmpty(senderProvider.CurrentSender.AdditionalAccounts[0].AccountNumber))
                                            {
                                                ScreenInformation.LTLAccountNumber = senderProvider.CurrentSender.AdditionalAccounts[0].AccountNumber.Trim();
                                            }

                                            //Setup Shipping address of additional Payor to replace with existing default shipper address
                                            if (senderProvider.CurrentSender.AdditionalAccounts[0].ShippingAddress != null && !string.IsNullOrEmpty(senderProvider.CurrentSender.AdditionalAccounts[0].ShippingAddress.PostalCode))
                                            {
                                                // A shipping-address zip is preferred. The billing
                                                // zip is used only when no shipping zip is present,
                                                // so at most one of the two replace flags is set.
                                                ScreenInformation.SenderZip = senderProvider.CurrentSender.AdditionalAccounts[0].ShippingAddress.PostalCode;
                                                replaceShippingAddress = true;
                                            }
                                            //Setup Billing address of additional Payor to replace with existing default shipper address
                                            else if (senderProvider.CurrentSender.AdditionalAccounts[0].BillingAddress != null && !string.IsNullOrEmpty(senderProvider.CurrentSender.AdditionalAccounts[0].BillingAddress.PostalCode))
                                            {
                                                ScreenInformation.SenderZip = senderProvider.CurrentSender.AdditionalAccounts[0].BillingAddress.PostalCode;
                                                replaceBillingAddress = true;
                                            }
                                            // The payor role handler runs only when additional
                                            // accounts exist, after the zip and account number
                                            // have been updated.
                                            FreightPayorRoleTypeChanged();
                                        }
                                        // All other Payor types, we will simply use the selected sender zip.
                                        else
                                        {
                                            // Without additional accounts, a non-empty sender
                                            // postal code is written back as the zip.
                                            if (!string.IsNullOrEmpty(senderProvider.CurrentSender.PostalCode))
                                            {
                                                ScreenInformation.SenderZip = senderProvider.CurrentSender.PostalCode;
                                            }
                                        }
                                        // The country is set before the city and state are
                                        // matched, presumably so SenderCityState reflects that
                                        // country. A similar matching loop applies here.
                                        if (replaceShippingAddress)
                                        {
                                            SetSenderCountry(senderProvider.CurrentSender.AdditionalAccounts[0].ShippingAddress.Country, false);
                                            // This loop must finish before the alternate billing
                                            // address is built, because that object copies
                                            // ScreenInformation.SenderLTLCityState and the current
                                            // LTL account number.
                                            for (int i = 0; i < ScreenCollections.SenderCityState.Count; i++)
                                            {
                                                string[] cityState = ScreenCollections.SenderCityState[i].Split(new string[] { ", " }, StringSplitOptions.RemoveEmptyEntries);
                                                if (cityState.Length == 2 && cityState[0].ToUpper().Trim() == senderProvider.CurrentSender.AdditionalAccounts[0].ShippingAddress.City.ToUpper())
                                                {
                                                    Shipment.Sender.LTLCityState = ScreenCollections.SenderCityState[i];
                                                    ScreenInformation.SenderLTLCityState = ScreenCollections.SenderCityState[i];
                                                    break;
                                                }
                                                else
                                                {
                                                    if (senderProvider.CurrentSender.AdditionalAccounts[0].ShippingAddress.State != string.Empty)
                                                    {
                                                        Shipment.Sender.LTLCityState = senderProvider.CurrentSender.AdditionalAccounts[0].ShippingAddress.City.ToUpper() + ", " + senderProvider.CurrentSender.AdditionalAccounts[0].ShippingAddress.State.ToUpper();
                                                        ScreenInformation.SenderLTLCityState = senderProvider.CurrentSender.AdditionalAccounts[0].ShippingAddress.City.ToUpper() + ", " + senderProvider.CurrentSender.AdditionalAccounts[0].ShippingAddress.State.ToUpper();
                                                    }
                                                    else
                                                    {
                                                        Shipment.Sender.LTLCityState = senderProvider.CurrentSender.AdditionalAccounts[0].ShippingAddress.City.ToUpper();
                                                        ScreenInformation.SenderLTLCityState = senderProvider.CurrentSender.AdditionalAccounts[0].ShippingAddress.City.ToUpper();
                                                    }
                                                }
                                            }
                                            //To Create Alternate BillTo Object
                                            _AlternateLTLBillingAddress = new LTLAlternateBillingAddressLite()
                                            {
                                                AccountNumber = ScreenInformation.LTLAccountNumber,
                                                Address1 = senderProvider.CurrentSender.AdditionalAccounts[0].ShippingAddress.Address1,
                                                City = senderProvider.CurrentSender.AdditionalAccounts[0].ShippingAddress.City,
                                                CityName = "",
                                                CompanyName = senderProvider.CurrentSender.AdditionalAccounts[0].ShippingAddress.Company,
                                                Country = senderProvider.CurrentSender.AdditionalAccounts[0].ShippingAddress.Country,
                                                LTLCityState = ScreenInformation.SenderLTLCityState,
                                                State = senderProvider.CurrentSender.AdditionalAccounts[0].ShippingAddress.State,
                                                Zip = senderProvider.CurrentSender.AdditionalAccounts[0].ShippingAddress.PostalCode,
                                            };
                                        }
                                        if (replaceBillingAddress)
                                        {
                                            // The billing-address case sets the sender country
                                            // from the billing address, then matches its city
                                            // against the refreshed city-state list. It builds no
                                            // alternate billing address object.
                                            SetSenderCountry(senderProvider.CurrentSender.AdditionalAccounts[0].BillingAddress.Country, false);

                                            for (int i = 0; i < ScreenCollections.SenderCityState.Count; i++)
                                            {
                                                string[] cityState = ScreenCollections.SenderCityState[i].Split(new string[] { ", " }, StringSplitOptions.RemoveEmptyEntries);
                                                if (cityState.Length == 2 && cityState[0].ToUpper().Trim() == senderProvider.CurrentSender.AdditionalAccounts[0].BillingAddress.City.ToUpper())
                                                {
                                                    Shipment.Sender.LTLCityState = ScreenCollections.SenderCityState[i];

                                                    ScreenInformation.SenderLTLCityState = ScreenCollections.SenderCityState[i];
                                                }
                                                else
                                                {
                                                    if (senderProvider.CurrentSender.AdditionalAccounts[0].BillingAddress.State != string.Empty)
                                                    {
                                                        Shipment.Sender.LTLCityState = senderProvider.CurrentSender.AdditionalAccounts[0].BillingAddress.City.ToUpper() + ", " + senderProvider.CurrentSender.AdditionalAccounts[0].BillingAddress.State.ToUpper();
                                                        ScreenInformation.SenderLTLCityState = senderProvider.CurrentSender.AdditionalAccounts[0].BillingAddress.City.ToUpper() + ", " + senderProvider.CurrentSender.AdditionalAccounts[0].BillingAddress.State.ToUpper();
                                                    }
                                                    else
                                                    {
                                                        Shipment.Sender.LTLCityState = senderProvider.CurrentSender.AdditionalAccounts[0].BillingAddress.City.ToUpper();
                                                        ScreenInformation.SenderLTLCityState = senderProvider.CurrentSender.AdditionalAccounts[0].BillingAddress.City.ToUpper();
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    // The rate engine is determined after the country, zip and
                                    // account number are final, and only when the FSQ tab is not
                                    // selected.
                                    DetermineRateEngine();
                                    // A SmartPost hub ID is copied only when it differs from the
                                    // empty string, so an empty ID keeps the existing hub.
                                    if (senderProvider.CurrentSender.SmartPostHubID != string.Empty)
                                    {
                                        Shipment.SmartPost.HubID = senderProvider.CurrentSender.SmartPostHubID;
                                    }
                                }
                            }
                        }
                        else
                        {
                            // With no current sender provider registered, a message naming the
                            // missing provider is shown and no sender fields change.
                            DisplayProviderMissingMessage("Current Sender Provider");
                        }
                    }));
                });
            }
            catch (Exception ex)
            {
                // The message title is "Error-" followed by the method name. The full exception
                // text is logged under the "Rates" category.
                var message = new Message()
                {
                    Title = "Error-" + MethodInfo.GetCurrentMethod().Name,
                    MessageContents = ex.Message,
                };
                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(message);
                _Logger.Log(ex.ToString(), "Rates", Priority.None, 0, TraceEventType.Error);
            }
        }

        /// <summary>
        /// Assigns the broker type only when it differs from the current screen value, so an equal
        /// value causes no assignment.
        /// </summary>
        private void UpdateClearanceBrokerage(BrokerType obj)
        {
            if (obj != ScreenInformation.BrokerClearanceBrokerageType)
            {
                ScreenInformation.BrokerClearanceBrokerageType = obj;
            }
        }

        /// <summary>
        /// Method to Update the shipment SmartPostLite object when the value is changed.
        /// </summary>
        /// <param name="sp">SmartPostLite</param>
        private void UpdateSmartPostDetail(SmartPostLite sp)
        {
            try
            {
                // Stores the result of CloneObject and not the passed object. A null argument
                // throws, and the error is shown through the catch below.
                Shipment.SmartPost = sp.CloneObject();
            }
            catch (Exception ex)
            {
                var message = new Message()
                {
                    Title = "Error-" + MethodInfo.GetCurrentMethod().Name,
                    MessageContents = ex.Message,
                };
                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(message);
                _Logger.Log(ex.ToString(), "Rates", Priority.None, 0, TraceEventType.Error);
            }
        }

        //'This region is added for US26097: 4390-US4 - Implement Handling Charge Control
        /// <summary>
        /// Method to Update the shipment HandlingCharge object when the value is changed.
        /// </summary>
        /// <param name="hc">RatingHandlingCharge</param>
        private void UpdateHandlingCharge(HandlingCharge hc)
        {
            try
            {
                // Any difference under Equals sets the modified flag, and nothing in this method
                // sets it back to false. A null current handling charge throws and is reported by
                // the catch below.
                if (!Shipment.HandlingCharge.Equals(hc))
                {
                    IsProfileHandlingchargeModified = true;
                }
                // The clone is assigned whether or not the values differed.
                Shipment.HandlingCharge = hc.CloneObject();
            }
            catch (Exception ex)
            {
                var message = new Message()
                {
                    Title = "Error-" + MethodInfo.GetCurrentMethod().Name,
                    MessageContents = ex.Message,
                };
                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(message);
                _Logger.Log(ex.ToString(), "Rates", Priority.None, 0, TraceEventType.Error);
            }
        }
        //'End code for US26097

        #endregion HandleChange

        #region ReloadSetting

        /// <summary>
        /// Method to reload the settings when the setting changed event is raised.
        /// </summary>
        /// <param name="s"></param>
        private void ReloadSettings(string s)
        {
            // The argument is ignored, and all user settings are reloaded for any settings-changed
            // event.
            LoadUserSettings();
        }

        #endregion ReloadSetting

        #region ReloadRatingProfile

        /// <summary>
        /// Method to reload Rating Profiles when the Rating profile changed event is raised.
        /// </summary>
        /// <param name="s"></param>
        private void ReloadRatingProfile(string s)
        {
            try
            {
                // The profile list is reloaded with false as the argument. Any failure is shown to
                // the user and logged, not rethrown.
                LoadProfiles(false);
            }
            catch (Exception ex)
            {
                var message = new Message()
                {
                    Title = "Error-" + MethodInfo.GetCurrentMethod().Name,
                    MessageContents = ex.Message,
                };
                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(message);
                _Logger.Log(ex.ToString(), "Rates", Priority.None, 0, TraceEventType.Error);
            }
        }

        #endregion ReloadRatingProfile
    }
}
