/*
 * Part of the rating screen's view model: it loads rating profiles and applies the selected one,
 * fills addresses from the address book or from other modules, and sets the country lists and
 * their default selections. UpdateProfile fetches profile items on a worker task, then resets
 * screen defaults and lays the profile over them through _ProfileSettings. Address lookups go from
 * a typed code to a book ID, then to a background fetch, and finally to SendAddressToRateEvent,
 * which fills the recipient fields. SetRatingScreen and LoadRatingScreen run the start-up and
 * clear sequences. Errors are caught and shown as messages rather than thrown.
 */
namespace PriraVik.Desktop.Rating.ViewModels
{
    using PriraVik.BusinessObjects;
    using PriraVik.BusinessObjects.Shipping;
    using PriraVik.BusinessObjects.UserProfile;
    using PriraVik.Client.Infrastructure;
    using PriraVik.Client.Infrastructure.Authentication;
    using PriraVik.Client.Infrastructure.DataProviders;
    using PriraVik.Client.Infrastructure.Events;
    using PriraVik.Client.Infrastructure.Region;
    using PriraVik.Client.Infrastructure.Resources;
    using PriraVik.Client.Infrastructure.Services;
    using PriraVik.Client.Infrastructure.ViewModels;
    using PriraVik.Desktop.Integration.Wizard.RatingInteraction.Inquiry;
    using PriraVik.Desktop.Integration.Wizard.RatingInteraction.ModuleData;
    using PriraVik.Desktop.Rating.AsyncOperations;
    using PriraVik.Desktop.Rating.Events;
    using PriraVik.Desktop.Rating.Models;
    using PriraVik.Desktop.Rating.Services;
    using PriraVik.Desktop.Rating.Utilities;
    using PriraVik.Rating.BusinessObjects.Enums;
    using PriraVik.Rating.BusinessObjects.Models;
    using PriraVik.Rating.BusinessObjects.Profiles;
    using Microsoft.Practices.Prism.Commands;
    using Microsoft.Practices.Prism.Events;
    using Unity;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Reflection;
    using System.Threading.Tasks;
    using Message = PriraVik.Client.Infrastructure.Message;
    using ShipmentType = PriraVik.Rating.BusinessObjects.Enums.ShipmentType;

    /// <summary>
    /// This is the view model for the rating screen
    /// </summary>
    public partial class RatingViewModel : ViewModelBase, IRatingViewModel
    {
        #region methods

        /// <summary>
        /// Gets the PROFILE SETTINGS based on the ID you PASS IN.
        /// </summary>
        /// <param name="id"></param>
        private async void UpdateProfile(int id = -1)
        {
            // The field is replaced before the null check, so with no selected profile the method
            // leaves an empty item list and does nothing else.
            _RatingProfileItems = new List<ProfileItem>();
            if (_SelectedRatingProfile != null)
            {
                IUser TCUser = _Container.Resolve<IUser>();

                string invocationId = Guid.NewGuid().ToString();

                string error = "";

                _RatingProfileItems.Clear();

                await Task.Factory.StartNew(() =>
                {
                    try
                    {
                        // The chosen profile is saved as the user's default only when it is a
                        // stored one (DatabaseID 0 or more) and the change does not come from
                        // LoadProfiles being in progress.
                        if (!_LoadingProfiles)
                        {
                            if (_SelectedRatingProfile.DatabaseID != null && _SelectedRatingProfile.DatabaseID > -1)
                            {
                                var provider = _Container.Resolve<IDefaultUserProfileProvider>();
                                DefaultProfile defaultProfile = new DefaultProfile();
                                defaultProfile.ProfileID = _SelectedRatingProfile.DatabaseID.Value;
                                defaultProfile.UserName = TCUser.UserName;
                                provider.AddUpdate(defaultProfile);
                            }
                        }
                        // The default id of -1, or an id that differs from the selected profile,
                        // gives the clean profile; only a matching id loads saved items. For
                        // example, id 7 with DatabaseID 7 calls LoadedProfile(7), while id -1 gets
                        // CleanProfile.
                        if (id < 0 || !(_SelectedRatingProfile.DatabaseID.Value == id))
                        {
                            var loadProfile = _Container.Resolve<ILoadUserProfile>();
                            _RatingProfileItems = loadProfile.CleanProfile;
                        }
                        else
                        {
                            var loadProfile = _Container.Resolve<ILoadUserProfile>();
                            _RatingProfileItems = loadProfile.LoadedProfile(_SelectedRatingProfile.DatabaseID.Value);
                        }
                        if (_SelectedRatingProfile.DatabaseID != null)
                        {
                            // Publishes the selected profile's database ID so that batch-provider
                            // subscribers follow the same profile.
                            _EventAggregator.GetEvent<UpdateSelectedProfileForBatchProviderEvent>().Publish((int)_SelectedRatingProfile.DatabaseID);
                        }
                    }
                    catch (Exception ex)
                    {
                        // A failure is only recorded here; the message below reports it, and the
                        // steps after it still run with whatever items were loaded.
                        error = ex.Message.ToString();
                    }

                    if (error != null && error.Length > 0)
                    {
                        Message message = new Message()
                        {
                            Title = "Rating Profile Error",
                            MessageContents = "Error loading profile:\n " + error,
                        };
                        _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(message);
                    }
                    // If the profile value is missing or does not parse, TryParse leaves scl at
                    // the enum's zero value, so that member decides the lookup mode.
                    ScreenLookupStateType scl;
                    Enum.TryParse(_Parser.ProfileGetString(_RatingProfileItems, "General-DefaultSearchFieldType-20160427"), out scl);

                    AddressBookVisible = false;
                    IntegrationVisible = true;

                    // If scl matches neither case, both flags keep the integration defaults set
                    // just above and the name stays "ERROR".
                    CurrentAddressIntegrationName = "ERROR";

                    switch (scl)
                    {
                        case ScreenLookupStateType.AddressBook:
                            IntegrationVisible = false;
                            AddressBookVisible = true;
                            CurrentAddressIntegrationName = _AddressBookName;
                            break;
                        case ScreenLookupStateType.Integration:
                            AddressBookVisible = false;
                            IntegrationVisible = true;
                            CurrentAddressIntegrationName = _IntegrationName;
                            break;
                    }
                });

                // Runs after the await, once the items are loaded. Defaults are reset first so
                // that ApplyProfileSettings and the handling settings lay the new profile over a
                // clean screen rather than over the previous profile's values.
                SetScreenDefaultValues();

                ApplyProfileSettings();

                ApplyHandlingAndShipmentTypeSettings();
            }
        }

        /// <summary>
        /// This function sets the profile to search for it - also the clear and refresh functionality
        /// Loads the ratings profiles in the Profiles area.
        /// </summary>
        private async void LoadProfiles(bool IsClearButtonPressed)
        {
            try
            {
                // The async operation does the loading and the choice of selection; the clear flag
                // is passed in before LoadProfiles is awaited.
                ILoadProfilesAsyncOperation profiles = _Container.Resolve<ILoadProfilesAsyncOperation>();
                profiles.IsClearButtonPressed = IsClearButtonPressed;
                await profiles.LoadProfiles();
                RatingProfiles = profiles.RatingProfiles; //  IRatingViewModel.RatingProfiles
                // An empty profile list leaves nothing selected, whatever the operation reports as
                // its selection.
                SelectedRatingProfile = (RatingProfiles.Count == 0) ? null : profiles.SelectedRatingProfile;
            }
            catch (Exception ex)
            {
                // Failures go to the Message property instead of the DisplayMessageEvent publish
                // used elsewhere in this file.
                Message = new Message()
                {
                    MessageContents = ex.Message
                };
            }
        }

        /// <summary>
        /// Called when the VSA is denied
        /// </summary>
        /// <param name="obj"></param>
        private void CollapseSpotQuoteTab(string obj)
        {
            // Only the "Cancelled" payload shows the notice; any other string is ignored.
            if (obj == "Cancelled")
            {
                Message message = new Message()
                {
                    Title = "Freight Spot Quote Cancelled",
                    MessageContents = "The Volume Services Agreement must be accepted before rating can continue request"
                };
                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(message);
            }
        }

        /// <summary>
        /// Determines which object is being used as the engine for rates
        /// </summary>
        private void DetermineRateEngine()
        {
            var x = _Container.Resolve<ITransactionStore>();
            if (x != null)
            {
                IRate RateService = (IRate)x.ResolveTransacationProvider(typeof(IRate));
                // The engine is identified by namespace text in the concrete type's full name, not
                // by an interface. If the transaction store cannot be resolved, IsFSMSRateEngine
                // keeps its earlier value.
                if (RateService.GetType().FullName.Contains("PriraVik.Shipping.LormeVik"))
                {
                    IsFSMSRateEngine = true;
                }
                else
                {
                    IsFSMSRateEngine = false;
                }
            }
        }

        /// <summary>
        /// lookup BY ADDRESS CODE
        /// </summary>
        /// <param name="code"> the code that was typed in</param>
        public void LoadAddress(string code, bool returns = false)
        {
            int? id = null;
            // Matching is case-insensitive and ignores surrounding spaces, so " ab1 " finds the
            // entry coded "AB1". Exactly one match is required for a lookup.
            if (_AddressBook.Count(k => k.Code.ToUpper() == code.Trim().ToUpper()) == 1)
            {
                id = _AddressBook.Single(k => k.Code.ToUpper() == code.Trim().ToUpper()).ID;
            }
            else if (_AddressBook.Count(k => k.Code.ToUpper() == code.Trim().ToUpper()) > 1)
            {
                Message message = new Message();
                message.Title = "Look up error";
                message.MessageContents = "Multiple addresses have been found with the address code of `" + code + "` please use the address lookup button instead.";
                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(message);
            }
            else
            {
                // With no match, the address book is flagged for update unless this is a return
                // lookup; the method ends either way.
                if (!returns)
                {
                    UpdateAddressBook = true;
                }

                return;
            }

            if (id != null)
            {
                // The nullable ID is converted to a plain int to pick the ID overload; after the
                // ambiguous-match message, id is still null, so no lookup is made.
                LoadAddress(int.Parse(id.ToString()), returns);
            }
        }

        /// <summary>
        /// lookup BY ADDRESS BOOK ID
        /// </summary>
        public void LoadAddress(int id, bool returns)
        {
            // The fetch runs on a worker thread. RunWorkerCompleted is raised on the
            // synchronization context captured by RunWorkerAsync, so the screen fields are set
            // from the completion handler rather than from DoWork.
            BackgroundWorker bwAddress = new BackgroundWorker();
            bwAddress.WorkerReportsProgress = true;
            bwAddress.WorkerSupportsCancellation = false;

            // This placeholder item has no DatabaseID, so if the provider cannot be resolved the
            // completion check skips it.
            PriraVik.BusinessObjects.AddressBookItem item = new PriraVik.BusinessObjects.AddressBookItem();

            bwAddress.DoWork += new DoWorkEventHandler((object s, DoWorkEventArgs args) =>
            {
                var provider = _Container.Resolve<IAddressBookProvider>();
                if (provider != null)
                {
                    item = provider.Get(id);
                }
            });

            bwAddress.RunWorkerCompleted += new RunWorkerCompletedEventHandler((object s, RunWorkerCompletedEventArgs args) =>
            {
                if (item != null)
                {
                    // Only an item with a database ID is applied to the screen; a null result or
                    // an unsaved item leaves the fields unchanged.
                    if (item.DatabaseID.HasValue)
                    {
                        SendAddressToRateEvent(item);
                    }
                }
            });

            bwAddress.RunWorkerAsync();
        }

        /// <summary>
        /// Fills the recipient side from an address-book entry: country from the full country list
        /// (not the FSQ list), postal code, residential flag, the city and state display text, and
        /// finally the selected address code.
        /// </summary>
        private void SendAddressToRateEvent(PriraVik.BusinessObjects.AddressBookItem item)
        {
            AddressBookORIntegrationCityState = string.Empty;

            SetRecipientCountry(item.Address.Country, false);

            ScreenInformation.RecipientZip = item.Address.PostalCode;

            Shipment.Recipient.IsResidential = item.Address.Residential;

            // US, CA and MX always show "CITY, STATE". Other countries drop the state when it is
            // empty, so Country "DE" with City "Berlin" and State "" shows "BERLIN".
            if (item.Address.Country == "US" || item.Address.Country == "CA" || item.Address.Country == "MX")
            {
                AddressBookORIntegrationCityState = item.Address.City.ToUpper() + ", " + item.Address.State.ToUpper();
            }
            else if (item.Address.State == string.Empty)
            {
                AddressBookORIntegrationCityState = item.Address.City.ToUpper();
            }
            else
            {
                AddressBookORIntegrationCityState = item.Address.City.ToUpper() + ", " + item.Address.State.ToUpper();
            }
            SelectedAddressCode = item.ID;
        }

        /// <summary>
        /// The sender counterpart of SendAddressToRateEvent, with the same city and state rules; it
        /// sets neither a residential flag nor an address code.
        /// </summary>
        private void SendSenderAddressToRateEvent(PriraVik.BusinessObjects.AddressBookItem item)
        {
            AddressBookORIntegrationCityState_Sender = string.Empty;

            SetSenderCountry(item.Address.Country,false);

            ScreenInformation.SenderZip = item.Address.PostalCode;
            if (item.Address.Country == "US" || item.Address.Country == "CA" || item.Address.Country == "MX")
            {
                AddressBookORIntegrationCityState_Sender = item.Address.City.ToUpper() + ", " + item.Address.State.ToUpper();
            }
            else if (item.Address.State == string.Empty)
            {
                AddressBookORIntegrationCityState_Sender = item.Address.City.ToUpper();
            }
            else
            {
                AddressBookORIntegrationCityState_Sender = item.Address.City.ToUpper() + ", " + item.Address.State.ToUpper();
            }
        }

        private async void RebindAddressBook(string s)
        {
            try
            {
                IAsyncRebindAddressBook address = _Container.Resolve<IAsyncRebindAddressBook>();
                await address.RebindAddressBook(s);

                // Both collections are replaced together after the await. Change notices are
                // raised for each by name once both are set.
                AddressBookIDs = address.AddressBookIDs;
                AddressBook = address.AddressBook;
                OnPropertyChanged("AddressBook");
                OnPropertyChanged("AddressBookIDs");
            }
            catch (Exception ex)
            {
                Message = new Message()
                {
                    Title = "Error-" + MethodBase.GetCurrentMethod().Name,
                    MessageContents = ex.Message
                };
            }
        }

        /// <summary>
        /// Load address(s) when they are sent to the rating screen from another module
        /// </summary>
        /// <param name="payload"></param>
        private void AddressSendToScreen(AddressBookSearchSendToScreenPayload payload)
        {
            if (payload != null)
            {
                // A payload is applied only when it targets this module, and then only to the
                // recipient or the sender screen ID; anything else is ignored.
                if (payload.ModuleGUID == _ModuleGUID)
                {
                    if (payload.ScreenID == _RatingScreenGUID)
                    {
                        SendAddressToRateEvent(payload.Address);
                    }
                    else if (payload.ScreenID == _RatingSenderScreenGUID)
                    {
                        SendSenderAddressToRateEvent(payload.Address);
                    }
                }
            }
        }

        /// <summary>
        /// Combo boxes, boxes and the sender list are loaded before SetRatingScreen applies
        /// defaults and profile settings; the FSQ optional services are added last.
        /// </summary>
        private void LoadRatingScreen()
        {
            LoadComboBoxes();
            LoadBoxes();
            LoadSenderList();
            SetRatingScreen(false);
            LoadFSQOptionalServices();
        }

        /// <summary>
        /// Loads the SenderAccountList
        /// </summary>
        private async void LoadSenderList()
        {
            try
            {
                ILoadSenderListAsyncOperation senderlist = _Container.Resolve<ILoadSenderListAsyncOperation>();
                // The list is cleared before the await, so it stays empty while loading, and is
                // then replaced by the operation's list rather than filled.
                SenderAccountList.Clear();
                await senderlist.LoadSenderList();
                SenderAccountList = senderlist.SenderAccountList;
            }
            catch (Exception ex)
            {
                Message = new Message()
                {
                    Title = "Error-" + MethodBase.GetCurrentMethod().Name,
                    MessageContents = ex.Message
                };
            }
        }

        private void LoadFSQOptionalServices()
        {
            // Adds one entry per enum value, named by its ToString text, to whatever the
            // collection already holds; the two branches differ only in the hyperlink flag.
            foreach (LORLEBEXOptionalServiceTypes serviceType in Enum.GetValues(typeof(LORLEBEXOptionalServiceTypes)))
            {
                FSQOptionalService service = new FSQOptionalService();
                service.SpecialServiceType = serviceType;
                service.SpecialServiceName = serviceType.ToString();
                if (service.SpecialServiceName == "US/Canada Cross-Border")
                {
                    service.IsHyperLink = true;
                    FreightSpotQuoteOptionalServices.Add(service);
                }
                else
                {
                    FreightSpotQuoteOptionalServices.Add(service);
                }
            }
        }

        private void SetRatingScreen(bool IsCalledFromClearRatingScreen)
        {
            // Both focus flags are turned off first and set again at the end, so the final focus
            // follows the layout checked below.
            IDFocused = false;
            SenderZipFocused = false;
            DropOffTypeVisible = true;
            SetScreenDefaultValues();
            if (!IsCalledFromClearRatingScreen)
            {
                // LoadProfiles is async void and is not awaited, so the steps below run with the
                // profile items already in memory while loading goes on. A clear skips reloading
                // profiles altogether.
                LoadProfiles(false);
            }
            ApplyProfileSettings();
            ApplyHandlingAndShipmentTypeSettings();
            SenderChanged(0);
            IDFocused = true;
            // On the FSQ tab with the recipient on the bottom, focus moves to the sender ZIP
            // instead of the ID field.
            if (TabFSQSelected && ScreenInformation.IsRecipientOnBottomFSQ)
            {
                SenderZipFocused = true;
                IDFocused = false;
            }
        }

        private void ApplyProfileSettings()
        {
            // The handler works on the current shipment, screen information, items and
            // collections. Its results are read back and replace all three properties, so later
            // code sees the profile-adjusted objects.
            _ProfileSettings.InitializeHandler(Shipment, ScreenInformation, _RatingProfileItems, ScreenCollections);
            _ProfileSettings.ApplyProfileToRatingScreen(Packages);
            Shipment = _ProfileSettings.GetShipment();
            ScreenInformation = _ProfileSettings.GetScreenInformation();
            ScreenCollections = _ProfileSettings.GetCollections();

            // A selection that the profile removed falls back to the first entry. For example, if
            // the rating types become [A, B] while C is selected, A is chosen; an empty list keeps
            // the old value.
            if (!ScreenCollections.RatingTypes.Contains(ScreenInformation.SelectedRatingType) && ScreenCollections.RatingTypes.Count > 0)
            {
                ScreenInformation.SelectedRatingType = ScreenCollections.RatingTypes[0];
            }

            if (!ScreenCollections.ShipmentTypes.Contains(ScreenInformation.SelectedShipmentType) && ScreenCollections.ShipmentTypes.Count > 0)
            {
                ScreenInformation.SelectedShipmentType = ScreenCollections.ShipmentTypes[0];
            }

            ScreenInformation.RecipientZip = "";

            // Visibility is held as the strings "Visible" and "Collapsed". A hidden tab is also
            // deselected so that it does not stay the current one.
            if (ScreenInformation.IsFSQTabVisible)
            {
                FSQTabVisible = "Visible";
            }
            else
            {
                FSQTabVisible = "Collapsed";
                TabFSQSelected = false;
            }

            if (ScreenInformation.IsCommoditiesTabVisible)
            {
                CommoditiesTabVisible = "Visible";
            }
            else
            {
                CommoditiesTabVisible = "Collapsed";
                TabCommoditesSelected = false;
            }


        }

        private bool GetEULAStatus()
        {
            string machineName = Environment.MachineName;
            LORLEBEXEulaAcceptedSettings lorlebexEULASettings = _Container.Resolve<LORLEBEXEulaAcceptedSettings>();
            // EULA acceptance is stored in machine-level settings keyed by the machine name, so it
            // applies to every user on that computer.
            lorlebexEULASettings.Load(PriraVik.Client.Infrastructure.Settings.SettingsImplementationLevel.Machine, machineName);
            return lorlebexEULASettings.EULAAccepted;
        }

        private void SetScreenDefaultValues()
        {
            // The FSQ branch clears only the recipient inputs, and the sender inputs as well when
            // the recipient is on the bottom; it does not reset the package rating choices handled
            // in the else branch.
            if (TabFSQSelected)   // FreightSpotQuote Spreadsheet
            {
                ScreenCollections.RecipientCityState.Clear();
                ScreenInformation.RecipientZip = string.Empty;
                ScreenInformation.Length = 0;
                ScreenInformation.Weight = decimal.Zero;
                RecipientCityStateVisible = true;
                SenderCityStateVisible = true;
                if (ScreenInformation.IsRecipientOnBottomFSQ)
                {
                    ScreenCollections.SenderCityState.Clear();
                    ScreenInformation.SenderZip = string.Empty;
                }
            }
            else
            {
                // Resets the package rating screen to fixed starting values: payor list rating,
                // package shipment, undetermined service, your packaging, USD currencies, and no
                // LTL class with collect payment and shipper as payor.
                ScreenInformation.SelectedRatingType = RatingType.PayorList;
                IsProfileHandlingchargeModified = false;
                TotalRatePropertiesVisible = true;
                IncludeExpressFreightEnabled = false;
                IncludeLTLFreightEnabled = false;
                YourPackagingVisible = true;
                SetCustomValueVisibility();
                ScreenInformation.SelectedShipmentType = ShipmentType.Package;
                ScreenInformation.IsOneRateEnabled = false;
                SmartPostDetailIsChecked = false;
                SmartPostRateLimitVisible = false;
                Shipment.ServiceType = ServiceType.INDETERMINATE;
                ScreenInformation.SelectedServiceType = ServiceType.INDETERMINATE;
                ScreenInformation.SelectedPackageType = PackageTypes.YourPackaging;
                Shipment.DeclaredValueCurrency = CurrencyOptions.USD;
                Shipment.CustomsValueCurrency = CurrencyOptions.USD;
                ScreenCollections.RecipientCityState.Clear();
                ScreenInformation.RecipientZip = string.Empty;
                ScreenInformation.RecipientLTLCityState = string.Empty;
                ScreenInformation.SelectedLTLQuickQuoteFreightClass = LTLNMFCClassType.NONE;
                ScreenInformation.SelectedLTLPaymentType = PaymentTypesLTL.Collect;
                ScreenInformation.SelectedFreightPayorRoleType = FreightPayorRoleType.Shipper;
                SelectedAddressCode = string.Empty;
                IntlSenderCityVisible = false;
            }
        }

        /// <summary>
        /// This Loads all the country list
        /// </summary>
        private void LoadCountryList()
        {
            try
            {
                var x = _Container.Resolve<ILocationProvider>();
                ScreenCollections.Countries = x.Country_Get();
                // The countries are sorted by code before the defaults are chosen. Both sides
                // default to "US", which is selected only if exactly one entry has that code.
                ScreenCollections.Countries = ScreenCollections.Countries.OrderBy(k => k.Code).ToList();
                SetSenderCountry("US",false); //Sets default value for Sender Country
                SetRecipientCountry("US", false); //Sets default value for Recipient Country
            }
            catch (Exception ex)
            {
                Message message = new Message()
                {
                    Title = "Error-" + MethodBase.GetCurrentMethod().Name,
                    MessageContents = ex.Message
                };

                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(message);
                // Errors are shown to the user and also logged at high priority with the full
                // exception text.
                _Logger.Log(ex.ToString(), "Rates", PriraVik.Client.Infrastructure.Adapters.Logging.Priority.High, 0, PriraVik.Client.Infrastructure.Adapters.Logging.TraceEventType.Error);
            }
        }

        private void LoadFSQCountryList()
        {
            try
            {
                var x = _Container.Resolve<ILocationProvider>();
                List<Country> new_countries = x.Country_Get();
                // The FSQ list is cleared and filled with only US, CA and MX, then replaced by a
                // list sorted by code, giving CA, MX, US.
                ScreenCollections.FSQCountries.Clear();
                foreach (var country in new_countries)
                {
                    if (country.Code == "US" || country.Code == "CA" || country.Code == "MX")
                    {
                        ScreenCollections.FSQCountries.Add(country);
                    }
                }
                ScreenCollections.FSQCountries = ScreenCollections.FSQCountries.OrderBy(k => k.Code).ToList();
                SetSenderCountry("US",true);
                SetRecipientCountry("US", true);
            }
            catch (Exception ex)
            {
                Message message = new Message()
                {
                    Title = "Error-" + MethodBase.GetCurrentMethod().Name,
                    MessageContents = ex.Message
                };

                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(message);
                _Logger.Log(ex.ToString(), "Rates", PriraVik.Client.Infrastructure.Adapters.Logging.Priority.High, 0, PriraVik.Client.Infrastructure.Adapters.Logging.TraceEventType.Error);
            }
        }

        /// <param name="code"></param>
        /// <param name="IsFreightSpotQuote"></param>
        private void SetRecipientCountry(string code, bool IsFreightSpotQuote)
        {
            // The flag chooses between the FSQ and the full country list. The selection changes
            // only when exactly one country has the code, so an unknown or duplicated code leaves
            // the current country in place.
            if (IsFreightSpotQuote)
            {
                if (ScreenCollections.FSQCountries.Count(k => k.Code == code) == 1)
                {
                    ScreenInformation.SelectedFSQRecipientCountry = ScreenCollections.FSQCountries.Single(k => k.Code == code);
                }
            }
            else
            {
                if (ScreenCollections.Countries.Count(k => k.Code == code) == 1)
                {
                    ScreenInformation.SelectedRecipientCountry = ScreenCollections.Countries.Single(k => k.Code == code);
                }
            }
        }

        /// <param name="code"></param>
        /// <param name="IsFreightSpotQuote"></param>
        private void SetSenderCountry(string code, bool IsFreightSpotQuote)
        {
            // Same rule as SetRecipientCountry, applied to the sender selections: one exact match
            // is needed, otherwise the current value stays.
            if (IsFreightSpotQuote)
            {
                if (ScreenCollections.FSQCountries.Count(k => k.Code == code) == 1)
                {
                    ScreenInformation.SelectedFSQSenderCountry = ScreenCollections.FSQCountries.Single(k => k.Code == code);
                }
            }
            else
            {
                if (ScreenCollections.Countries.Count(k => k.Code == code) == 1)
                {
                    ScreenInformation.SelectedSenderCountry = ScreenCollections.Countries.Single(k => k.Code == code);
                }
            }
        }
        #endregion
    }
}
