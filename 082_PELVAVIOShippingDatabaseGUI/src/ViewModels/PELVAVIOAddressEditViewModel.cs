/*
 * Backs a WPF popup for adding or editing one address record in the shipping address book, with
 * one change-notifying property per form field. When WindowState turns Open, the PropertyChanged
 * handler loads the record named by AddressID (or fresh defaults), so AddressID and Clone must be
 * set before the popup opens. Postal-code, country, city and address-verification lookups all
 * follow one pattern: the service call runs on a worker task, results are applied on the
 * dispatcher, and any exception is logged from the continuation. The chosen Country drives the
 * state list, the phone mask and whether State may be typed freely. UpdateCommand builds an item
 * from the fields, validates it, and either updates or inserts it through an address provider
 * resolved from the container.
 */
using PriraVik.Client.Infrastructure.Services.PELVAVIO;
using PriraVik.Languages.Resources;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Interactivity.InteractionRequest;
using Unity;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using PELVAVIO.Shipping.BusinessObjects;
using PELVAVIO.Shipping.BusinessObjects.DataProviders;
using PELVAVIO.Shipping.BusinessObjects.Enums;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Services.Security;
using PriraVik.Client.Infrastructure.Services.PELVAVIO;
using PELVAVIO.Shipping.Database.GUI.Models;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Reflection;
using System.Linq;

namespace PELVAVIO.Shipping.Database.GUI.ViewModels
{
    public class PELVAVIOAddressEditViewModel : PopupViewModelBase,  ITNTAddressEditPopupViewModel, IDisposable
    {
        /// <summary>
        /// Carries all messages out of the popup: error and validation dialogs through
        /// DisplayMessageEvent, the open/close pair of the status dialog during address checks, and
        /// the QuickLinksClosed notice published at construction.
        /// </summary>
        private IEventAggregator _eventaggregator;
        /// <summary>
        /// Most services are resolved from this container at the point of use instead of being held
        /// in fields, so a missing registration shows up only when the command or lookup that needs
        /// it runs.
        /// </summary>
        private IUnityContainer _container;
        private PriraVik.Client.Infrastructure.Adapters.Logging.ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;
        private PELVAVIO.Shipping.BusinessObjects.Providers.ITNTShipmentValidation _ShipmentValidation;

        /// <summary>
        /// Holds the last list passed to StateList exactly as given. The bound States collection is
        /// refilled from the same list and may also gain an inserted placeholder entry, so the two
        /// can differ by that one item.
        /// </summary>
        private List<PriraVik.BusinessObjects.State> _FullStateList;
        private List<PriraVik.BusinessObjects.Country> _Countries;
        private List<PELVAVIO.Shipping.BusinessObjects.Enums.PELVAVIOAddressTypes> _PELVAVIOAddressTypes;
        private PELVAVIOAddressTypes _PELVAVIOAddressType;
        private List<PELVAVIO.Shipping.BusinessObjects.Enums.PELVAVIOAccountType> _PELVAVIOAccountTypes;
        private PELVAVIOAccountType _PELVAVIOAccountType;

        private bool _AddAddress;
        /// <summary>
        /// Database key of the record being edited; null makes AddUpdate insert instead of update.
        /// Clear sets it back to null, so a user who clears the form after opening a record saves a
        /// new record rather than changing the old one.
        /// </summary>
        private int? _AddressID;
        public InteractionRequest<Notification> NotificationRequest { get; private set; }

        /// <summary>
        /// Uses the locale service's country code as the default country. A code that is not in
        /// Countries ends in an empty Country through SetCountry's fallback.
        /// </summary>
        private void SetCountryCode()
        {
            PriraVik.Client.Infrastructure.Services.ILocaleService localeService = _container.Resolve<PriraVik.Client.Infrastructure.Services.ILocaleService>();

            SetCountry(localeService.CountryCode);
        }
        /// <summary>
        /// Copied into PhoneMask only when the selected country code is exactly "US". Every other
        /// country, and a null Country, gets an empty mask.
        /// </summary>
        private string usPhoneMask = "(999) 000-0000";
        private string _PhoneMask;

        /// <summary>
        /// Starts true. LoadAddress turns it off when an existing record is opened for update and
        /// back on when a record is opened as a clone.
        /// </summary>
        private bool _AddButtonEnabled = true;
        public bool AddButtonEnabled
        {
            get { return _AddButtonEnabled; }
            set
            {
                _AddButtonEnabled = value;
                base.OnPropertyChanged("AddButtonEnabled");
            }
        }
        /// <summary>
        /// Only the initial caption. LoadAddress replaces it with the localized Add or Update
        /// resource, depending on whether the loaded record is cloned or edited.
        /// </summary>
        private string _ButtonText = "Add";
        public string ButtonText
        {
            get { return _ButtonText; }
            set
            {
                _ButtonText = value;
                base.OnPropertyChanged("ButtonText");
            }
        }
        public List<PELVAVIO.Shipping.BusinessObjects.Enums.PELVAVIOAddressTypes> PELVAVIOAddressTypes
        {
            get
            {
                return _PELVAVIOAddressTypes;
            }
            set
            {
                _PELVAVIOAddressTypes = value;
                base.OnPropertyChanged("PELVAVIOAddressTypes");
            }
        }
        public PELVAVIOAddressTypes PELVAVIOAddressType
        {
            get
            {
                return _PELVAVIOAddressType;
            }
            set
            {
                // Choosing a sender account asks for a password first. The dialog runs on a worker
                // task, and the result is applied later on the UI thread. The field changes only
                // when the password is accepted. PropertyChanged is raised either way, so a
                // refused choice makes the bound selector fall back to the previous type.
                if (value == BusinessObjects.Enums.PELVAVIOAddressTypes.Sender)
                {
                    // Starts false, so if Show throws, the worker leaves it false and the sender
                    // choice is refused, the same as a wrong password.
                    bool allow = false;
                    ICICPasswordBoxService ciclogin;
                    ciclogin = this._container.Resolve<ICICPasswordBoxService>();

                    // Written on the worker and read in the continuation. The continuation starts
                    // only after the task has finished, so it sees the final value.
                    Exception exOutput = null;

                    Task.Run(() =>
                    {
                        try
                        {
                            allow = ciclogin.Show();
                        }
                        catch (Exception ex)
                        {
                            exOutput = ex;
                        }
                    }).ContinueWith(antecedent =>
                    {
                        // The field and IsSenderAccount change inside this dispatcher call, so a
                        // caller that sets Sender still reads the old type right after the
                        // assignment returns.
                        Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                        {
                            if (allow)
                            {
                                _PELVAVIOAddressType = value;
                                IsSenderAccount = true;
                            }
                            else
                            {
                                IsSenderAccount = false;
                            }
                            base.OnPropertyChanged("PELVAVIOAddressType");
                        }));

                        // The worker lambda catches its own exceptions, so the task ends as
                        // RanToCompletion and this OnlyOnRanToCompletion continuation still runs.
                        // The exception reaches this point only through the captured variable.
                        // Logging happens on the continuation's thread and can run before the
                        // queued UI update.
                        if(exOutput != null)
                        {
                            string MethodName = MethodBase.GetCurrentMethod().Name;
                            _Logger.Log(MethodName + Environment.NewLine + exOutput.Message, "PELVAVIO Database GUI",  Priority.None, 0, TraceEventType.Error);
                        }
                    }, TaskContinuationOptions.OnlyOnRanToCompletion);
                }
                else
                {
                    // Non-sender types apply at once, without any prompt, and always clear
                    // IsSenderAccount.
                    _PELVAVIOAddressType = value;
                    base.OnPropertyChanged("PELVAVIOAddressType");
                    IsSenderAccount = false;
                }
            }
        }

        public List<PELVAVIO.Shipping.BusinessObjects.Enums.PELVAVIOAccountType> PELVAVIOAccountTypes
        {
            get
            {
                return _PELVAVIOAccountTypes;
            }
            set
            {
                _PELVAVIOAccountTypes = value;
                base.OnPropertyChanged("PELVAVIOAccountTypes");
            }
        }
        public PELVAVIOAccountType PELVAVIOAccountType
        {
            get
            {
                return _PELVAVIOAccountType;
            }
            set
            {
                _PELVAVIOAccountType = value;
                base.OnPropertyChanged("PELVAVIOAccountType");
            }
        }


        /// <summary>
        /// Set to true only by Clear when IsNewInstall is true; no other code here changes it.
        /// </summary>
        public bool AddAddress
        {
            get { return _AddAddress; }
            set
            {
                _AddAddress = value;
                base.OnPropertyChanged("AddAddress");
            }
        }
        public int? AddressID
        {
            get { return _AddressID; }
            set
            {
                _AddressID = value;
                base.OnPropertyChanged("AddressID");
            }
        }
        public string PhoneMask
        {
            get { return _PhoneMask; }
            set
            {
                _PhoneMask = value;
                base.OnPropertyChanged("PhoneMask");
            }
        }
 
        private bool _Clone;
        /// <summary>
        /// Read by LoadAddress when the popup opens. When true, the stored record is copied into a
        /// new unsaved entry with a blank ID. When false, the record is edited in place and keeps
        /// its AddressID.
        /// </summary>
        public bool Clone
        {
            get { return _Clone; }
            set
            {
                _Clone = value;
                base.OnPropertyChanged("Clone");
            }
        }


        /// <summary>
        /// Stores the services, puts the popup into its closed state with the localized edit title,
        /// builds the two selector lists, and resets every field through Clear before the
        /// WindowState handler is attached.
        /// </summary>
        public PELVAVIOAddressEditViewModel(
            PELVAVIO.Shipping.Database.GUI.Views.ITNTAddressEditView view,
                          IEventAggregator eventaggregator,
                          IUnityContainer container,
                          PriraVik.Client.Infrastructure.Adapters.Logging.ILogger logger,
                          IUserSecurityPermissions securityRegistry
                                                                              ) :
            base(view, container, PriraVik.Languages.Resources.PELVAVIODatabaseProvider.EditPELVAVIOAddress, "PELVAVIO Database GUI", "EditPELVAVIOAddressItem", PopupWindowState.Closed)
        {
            _eventaggregator = eventaggregator;
            _container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;

            // Assigned to the field directly, so no notification goes out for it during
            // construction.
            _StateEditable = true;
            AddressID = null;
            IsSenderAccount = false;

            // Announces the popup to whatever listens for QuickLinksClosed, once per instance, at
            // construction.
            _eventaggregator.GetEvent<QuickLinksClosed>().Publish("Edit PELVAVIO Address");

            // If the location provider cannot be resolved, city lookups are switched off for the
            // life of this instance, and LookupCitySate then leaves CityNames and City as they
            // are.
            try
            {
                _CityService = container.Resolve<ILocationProvider>();
                _CityServiceEnabled = true;
            }
            catch (Exception)
            {
                _CityServiceEnabled = false;
            }


            // AddUpdate reads SelectedType and ID from this object to decide whether a save is
            // global, group-scoped or user-scoped. A freshly constructed DatabaseType carries
            // whatever defaults that class gives it.
            _DatabaseUserType = new DatabaseType();

            AccountNumbers = new ObservableCollection<string>();

            // Choices for the address type selector: four entries. Picking Sender triggers the
            // password prompt in the PELVAVIOAddressType setter.
            PELVAVIOAddressTypes = new List<BusinessObjects.Enums.PELVAVIOAddressTypes>();
            PELVAVIOAddressTypes.Add(BusinessObjects.Enums.PELVAVIOAddressTypes.Sender);
            PELVAVIOAddressTypes.Add(BusinessObjects.Enums.PELVAVIOAddressTypes.Receiver);
            PELVAVIOAddressTypes.Add(BusinessObjects.Enums.PELVAVIOAddressTypes.Pickup);
            PELVAVIOAddressTypes.Add(BusinessObjects.Enums.PELVAVIOAddressTypes.SenderPickupContact);


            PELVAVIOAccountTypes = new List<BusinessObjects.Enums.PELVAVIOAccountType>();
            PELVAVIOAccountTypes.Add(BusinessObjects.Enums.PELVAVIOAccountType.UK_National);
            PELVAVIOAccountTypes.Add(BusinessObjects.Enums.PELVAVIOAccountType.PELVAVIOClickAccount);

            _ShipmentValidation = container.Resolve<PELVAVIO.Shipping.BusinessObjects.Providers.ITNTShipmentValidation>();


            // Runs while Countries is still unassigned, so Clear skips setting the default country
            // here.
            this.Clear();

            // The handler is the only place LoadAddress() is called, so a record is loaded only
            // when WindowState changes to Open.
            this.PropertyChanged += PELVAVIOAddressEditViewModel_PropertyChanged;

        }
        /// <summary>
        /// Drops the country, city and state lists. Each assignment goes through its setter and
        /// raises PropertyChanged, so bound controls release the lists as well.
        /// </summary>
        public void Dispose()
        {
            this.Countries = null;
            this.CityNames = null;
            this.States = null;
            this.Countries = null;
        }

        private ICommand _PostalCommand;

        public ICommand PostalCommand
        {
            get
            {
                if (_PostalCommand == null)
                {
                    // The command is created once and cached. Its predicate always allows
                    // execution.
                    _PostalCommand = new RelayCommand(new Action<object>(param =>
                    {
                        IPostalCodeService postalService = _container.Resolve<IPostalCodeService>();

                        PostalCodeSelected results = new PostalCodeSelected();
                        PostalCodeLookup lookup = new PostalCodeLookup();
                        lookup.PostalCode = PostalCode;
                        lookup.CountryCode = Country.Code;
                        // State.Code is copied only when it is not null, so the lookup keeps its
                        // own default StateCode when no state is chosen.
                        if(State.Code != null)
                            lookup.StateCode = State.Code;
                        lookup.CityName = City;

                        Exception exOutput = null;

                        // Only the service call runs on the worker. The request fields were read
                        // on the UI thread before this point.
                        Task.Run(() =>
                        {
                            try
                            {
                                results = postalService.Lookup(lookup);
                            }
                            catch (Exception ex)
                            {
                                exOutput = ex;
                            }
                        }).ContinueWith(antecedent =>
                        {
                            // If Lookup threw, results is still the freshly constructed object,
                            // and the Selected flag on that object decides whether anything is
                            // applied.
                            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                            {
                                if (results.Selected)
                                {
                                    SetCountry(results.CountryCode);
                                    // The state is set only for US, CA and MX results. For other
                                    // countries the current State is left alone.
                                    if (results.CountryCode == "US" || results.CountryCode == "CA" || results.CountryCode == "MX")
                                        SetState(results.StateCode);
                                    City = results.CityName;
                                    // Written to the field so that the PostalCode setter's
                                    // automatic city lookup does not fire; the lookup is instead
                                    // run explicitly below with the city chosen in the dialog.
                                    _PostalCode = results.PostalCode;
                                    base.OnPropertyChanged("PostalCode");
                                    // Passing the chosen city makes LookupCitySate end with City
                                    // set to that name in upper case, even after it has filled the
                                    // city list.
                                    LookupCitySate(results.CityName);
                                }
                            }));

                            if(exOutput != null)
                            {
                                string MethodName = MethodBase.GetCurrentMethod().Name;
                                _Logger.Log(MethodName + Environment.NewLine + exOutput.Message, "PELVAVIO Database GUI",  Priority.None, 0, TraceEventType.Error);
                            }
                        }, TaskContinuationOptions.OnlyOnRanToCompletion);
                    }), new Predicate<object>(param => true));
                }
                return _PostalCommand;
            }
        }

        private ICommand _CountryCommand;
        public ICommand CountryCommand
        {
            get
            {
                if (_CountryCommand == null)
                {
                    _CountryCommand = new RelayCommand(new Action<object>(param =>
                    {
                        // Canceled starts true, so if resolving the service or FindCountry throws,
                        // the continuation finds a canceled lookup and leaves the country
                        // unchanged.
                        CountryLookupInformation lookup = new CountryLookupInformation();
                        lookup.Canceled = true;

                        Exception exOutput = null;
                        Task.Run(() =>
                        {
                            try
                            {
                                var countryService = _container.Resolve<ICountryLookupService>();
                                lookup = countryService.FindCountry();
                            }
                            catch (Exception ex)
                            {
                                exOutput = ex;
                            }
                        }).ContinueWith(antecedent =>
                        {
                            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                            {
                                // A null reply and a canceled dialog are both ignored. Only a
                                // completed choice calls SetCountry, which in turn reloads or
                                // clears the state list.
                                if (lookup != null && lookup.Canceled == false)
                                {
                                    SetCountry(lookup.CountryCode);
                                }
                            }));

                            if(exOutput != null)
                            {
                                string MethodName = MethodBase.GetCurrentMethod().Name;
                                _Logger.Log(MethodName + Environment.NewLine + exOutput.Message, "PELVAVIO Database GUI",  Priority.None, 0, TraceEventType.Error);
                            }
                        }, TaskContinuationOptions.OnlyOnRanToCompletion);
                    }), new Predicate<object>(param => true));
                }
                return _CountryCommand;
            }
        }


        /// <summary>
        /// Reacts only to WindowState changing to Open. Setting any other property, or closing the
        /// popup, does nothing here.
        /// </summary>
        private void PELVAVIOAddressEditViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "WindowState")
            {
                if (this.WindowState == PopupWindowState.Open)
                {
                    Exception exOutput = null;
                    // IDFocused goes to false on the worker, and after a 200 ms pause it is set
                    // back to true on the UI thread. The bound value therefore really changes from
                    // false to true each time the popup opens.
                    Task.Run(() =>
                    {
                        try
                        {
                            IDFocused = false;
                            System.Threading.Thread.Sleep(200);
                        }
                        catch (Exception ex)
                        {
                            exOutput = ex;
                        }
                    }).ContinueWith(antecedent =>
                    {
                        Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                        {
                            IDFocused = true;

                            // Loading happens in the same dispatcher call as the focus change,
                            // after the pause.
                            LoadAddress();
                        }));

                        if(exOutput != null)
                        {
                            string MethodName = MethodBase.GetCurrentMethod().Name;
                            _Logger.Log(MethodName + Environment.NewLine + exOutput.Message, "PELVAVIO Database GUI",  Priority.None, 0, TraceEventType.Error);
                        }
                    }, TaskContinuationOptions.OnlyOnRanToCompletion);
                }
            }
        }


        private List<PriraVik.BusinessObjects.City> _CityNames;
        public List<PriraVik.BusinessObjects.City> CityNames
        {
            get
            {
                return _CityNames;
            }
            set
            {
                _CityNames = value;
                base.OnPropertyChanged("CityNames");
            }
        }
        /// <summary>
        /// Fixed in the constructor by whether ILocationProvider could be resolved. It is never
        /// changed afterwards.
        /// </summary>
        private bool _CityServiceEnabled;
        private ILocationProvider _CityService;
        /// <summary>
        /// Fills CityNames from the location service for the current country and postal code, then
        /// picks a city. A non-blank originalCity always wins and is stored in upper case, which
        /// keeps a city the caller already knows. The call returns before the lookup finishes.
        /// Results are applied later on the dispatcher, and any error during setup is swallowed.
        /// </summary>
        public void LookupCitySate(string originalCity = "")
        {
            try
            {
                string country = "";
                string postalCode = PostalCode == null ? "" : PostalCode;

                if (_Country != null && _Country.Code != null) country = _Country.Code;
                // For these four country codes (compared case-insensitively) a lookup without a
                // postal code is skipped: the city list and City are blanked at once,
                // synchronously, and no service call is made.
                if ((country.ToUpper() == "US" || country.ToUpper() == "BR" || country.ToUpper() == "MX" || country.ToUpper() == "CA") && (postalCode == null || postalCode.Length < 1))
                {
                    this.CityNames = new List<PriraVik.BusinessObjects.City>();
                    this.City = "";
                    return;
                }

                // With the service disabled nothing is changed, so the city list from the last
                // lookup stays in place.
                if (_CityServiceEnabled)
                {
                    CitySearchCriteria request = new CitySearchCriteria();
                    request.CountryCode = country;
                    request.PostalCode = postalCode;
                    List<PriraVik.BusinessObjects.City> results = new List<PriraVik.BusinessObjects.City>();
                    PriraVik.BusinessObjects.City defaultCity = null;

                    Exception exOutput = null;

                    Task.Run(() =>
                    {
                        try
                        {
                            try
                            {
                                results = _CityService.GetCities(request);
                                // When several cities share the postal code, a placeholder named
                                // with the localized SelectCity text is put first, carrying the
                                // state of the first real result. City then starts on that prompt.
                                // Example: three matches give a list of four, with the placeholder
                                // at index 0.
                                if (results.Count > 1)
                                {
                                    defaultCity = new PriraVik.BusinessObjects.City { CountryCode = country, StateCode = results[0].StateCode, StateID = results[0].StateID, StateName = results[0].StateName, CityName = PriraVik.Languages.Resources.PELVAVIODatabaseProvider.SelectCity };
                                    results.Insert(0, defaultCity);
                                }
                            }
                            catch (Exception ex)
                            {
                                // A service failure is shown to the user as a message and leaves
                                // results as the empty list, so the continuation clears CityNames.
                                PriraVik.Client.Infrastructure.Message msg = new PriraVik.Client.Infrastructure.Message { Title = PriraVik.Languages.Resources.Resources.CityStateLookupError, MessageContents = ex.Message.ToString() };
                                _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(msg);
                            }
                        }
                        catch (Exception ex)
                        {
                            exOutput = ex;
                        }

                    }).ContinueWith(antecedent =>
                    {
                        Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                        {
                            // The whole list is replaced, and "CityNames" is raised a second time
                            // at the end of this block after City has been chosen.
                            CityNames = results;
                            if (CityNames.Count > 0)
                            {
                                // The state is taken from the first entry only for US and CA. The
                                // country is read at this point, so it is whatever Country holds
                                // when the dispatcher runs, not when the lookup started.
                                if (CityNames[0].StateCode != "" && (Country.Code == "US" || Country.Code == "CA"))
                                {
                                    SetState(CityNames[0].StateCode);
                                }
                                City = CityNames[0].CityName;
                            }
                            // Runs after the list-based choice, so a non-blank original city
                            // overrides both the placeholder and the first result.
                            if (originalCity != null && originalCity.Trim() != "") City = originalCity.ToUpper();
                            base.OnPropertyChanged("CityNames");
                        }));

                        if(exOutput != null)
                        {
                            string MethodName = MethodBase.GetCurrentMethod().Name;
                            _Logger.Log(MethodName + Environment.NewLine + exOutput.Message, "PELVAVIO Database GUI",  Priority.None, 0, TraceEventType.Error);
                        }
                    }, TaskContinuationOptions.OnlyOnRanToCompletion);
                }
            }
            catch (Exception)
            {
            }
        }




        private string _AddressCheckGUID;

        private RelayCommand _CheckAddress;
        public ICommand CheckAddressCommand
        {
            get
            {
                if (_CheckAddress == null)
                {
                    // Sends the current fields to the address verification service, which may show
                    // its own selection UI, while a status dialog with cancel disabled stays open.
                    // An exception while building the request, for example a null Country or
                    // State, is swallowed before the status dialog opens.
                    _CheckAddress = new RelayCommand(new Action<object>(param =>
                    {
                        try
                        {
                            _AddressCheckGUID = Guid.NewGuid().ToString();

                            PriraVik.BusinessObjects.Address addressCheck = new PriraVik.BusinessObjects.Address();
                            addressCheck.Address1 = Address1;
                            addressCheck.Address2 = Address2;
                            addressCheck.City = City;
                            addressCheck.Country = Country.Code;
                            addressCheck.PostalCode = PostalCode;
                            addressCheck.State = State.Code;
                            addressCheck.ID = ID;

                            IAddressVerificationService checkAddressService = _container.Resolve<IAddressVerificationService>();
                            // A separate id ties this status dialog to the StatusDialogCanceled
                            // message that closes it once the check returns.
                            string processID = Guid.NewGuid().ToString();
                            PriraVik.Client.Infrastructure.Events.OpenStatusEvent status = new PriraVik.Client.Infrastructure.Events.OpenStatusEvent();
                            status.AllowCancel = false;
                            status.JobGUID = processID;
                            status.Message = PriraVik.Languages.Resources.Resources.CheckingAddress;
                            status.Title = PriraVik.Languages.Resources.Resources.CheckingAddress;
                            _eventaggregator.GetEvent<PriraVik.Client.Infrastructure.Events.StatusDialogOpen>().Publish(status);

                            PriraVik.BusinessObjects.AddressVerificationSelectionReply results = new PriraVik.BusinessObjects.AddressVerificationSelectionReply();


                            Exception exOutput = null;
                            Task.Run(() =>
                            {
                                try
                                {
                                    results = checkAddressService.CheckAndDisplayAddress(addressCheck);
                                }
                                catch (Exception ex)
                                {
                                    exOutput = ex;
                                }
                            }).ContinueWith(antecedent =>
                            {
                                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                                {
                                    // The status dialog is closed on every outcome, including when
                                    // the verification call threw.
                                    _eventaggregator.GetEvent<PriraVik.Client.Infrastructure.Events.StatusDialogCanceled>().Publish(new StatusCancel { JobGUID = processID });
                                    // Selected overwrites the address fields with the verified
                                    // address, and Error shows the service's message. Any other
                                    // status leaves the form unchanged.
                                    if (results.Status == PriraVik.BusinessObjects.AddressVerificationSelection.Selected)
                                    {
                                        Address1 = results.Addresses.address1;
                                        Address2 = results.Addresses.address2;
                                        City = results.Addresses.city;
                                        SetCountry(results.Addresses.country);
                                        SetState(results.Addresses.state);
                                        // Written to the field so the PostalCode setter does not
                                        // start a city lookup that could overwrite the verified
                                        // city.
                                        _PostalCode = results.Addresses.zip;
                                        base.OnPropertyChanged("PostalCode");
                                    }
                                    else if(results.Status == PriraVik.BusinessObjects.AddressVerificationSelection.Error)
                                    {
                                        PriraVik.Client.Infrastructure.Message msg = new PriraVik.Client.Infrastructure.Message { Title = PriraVik.Languages.Resources.Resources.CheckingAddress, MessageContents = results.Message };
                                        _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(msg);
                                    }
                                }));

                                if(exOutput != null)
                                {
                                    string MethodName = MethodBase.GetCurrentMethod().Name;
                                    _Logger.Log(MethodName + Environment.NewLine + exOutput.Message, "PELVAVIO Database GUI",  Priority.None, 0, TraceEventType.Error);
                                }
                            }, TaskContinuationOptions.OnlyOnRanToCompletion);
                        }
                        catch (Exception ex)
                        {
                            string ErrMessage = ex.Message.ToString();
                        }
                    }));
                }
                return _CheckAddress;
            }
        }

        /// <summary>
        /// Called when the popup opens. With an AddressID it fetches that record and fills the
        /// form, then either turns it into an unsaved clone or keeps it as an update. Without one
        /// it resets the form to defaults.
        /// </summary>
        private void LoadAddress()
        {
            if (AddressID != null)
            {
                // The key is copied first because LoadAddress(item) calls Clear, which sets
                // AddressID to null. The update branch restores it from this copy so that
                // AddUpdate later takes the Update path.
                int id = AddressID.Value;
                ITNTAddressesProvider addressProvider = _container.Resolve<ITNTAddressesProvider>();
                var address = addressProvider.Get(AddressID.Value);
                LoadAddress(address);
                // A clone keeps every loaded field except the key and the ID text, so saving it
                // inserts a new record.
                if (Clone)
                {
                    AddressID = null;
                    this.ID = "";
                    IDFocused = true;
                    this.ButtonText = PriraVik.Languages.Resources.Resources.CommandAdd;
                    AddButtonEnabled = true;
                }
                else
                {
                    this.ButtonText = PriraVik.Languages.Resources.Resources.CommandUpdate;
                    AddButtonEnabled = false;
                    AddressID = id;
                }
            }
            else
            {//fill out the defaults then
                // Clear already sets IDFocused to true at its end. The extra assignment raises the
                // notification once more.
                Clear();
                IDFocused = true;
            }
        }
        /// <summary>
        /// Fills the form from a stored item after wiping it. A null item leaves the form cleared.
        /// </summary>
        private void LoadAddress(PELVAVIOAddressItem item)
        {
            Clear();//Clear out any old data

            if (item != null)
            {
                // The country is set first because the Country setter reloads or clears the state
                // list, and SetState depends on that list.
                SetCountry(item.Address.Country);
                this.ID = item.ID;
                this.Contact = item.Address.Contact;
                this.Company = item.Address.Company;
                this.Address1 = item.Address.Address1;
                this.Address2 = item.Address.Address2;
                this.Address3 = item.Address.Address3;
                this.Address4 = item.Address.Address4;
                this.City = item.Address.City;
                this.AccountNumber = item.AccountNumber;
                // A stored Sender record goes through the password prompt in the
                // PELVAVIOAddressType setter. If the prompt is refused, the form keeps the type
                // that Clear set.
                this.PELVAVIOAddressType = item.AddressType;
                this.PELVAVIOAccountType = item.AccountType;

                this.FaxNumber = item.FaxNumber.PhoneNumber;
                this.PhoneNumber = item.PhoneNumber.PhoneNumber;
                // Written through the field so that assigning the postal code does not start a
                // lookup of its own. One lookup is started explicitly after the state has been
                // set.
                _PostalCode = item.Address.PostalCode;
                base.OnPropertyChanged("PostalCode");
                SetState(item.Address.State);
                this.EmailAddress = item.Email.Address;
                this.TaxID = item.TaxID;
                LookupCitySate(City);
                // Restores City in case LookupCitySate blanked it synchronously (US, BR, MX or CA
                // with no postal code). When a lookup does run, its later dispatcher step sets
                // City to the upper-cased stored city.
                City = item.Address.City;
                base.OnPropertyChanged("City");
                SetState(item.Address.State);
            }

        }

        public List<PriraVik.BusinessObjects.Country> Countries
        {
            get { return _Countries; }
            set
            {
                _Countries = value;
                base.OnPropertyChanged("Countries");
            }
        }


        /// <summary>
        /// Selects the state whose country and code both match the current Country. If there is no
        /// match, more than one match, or no list at all, the code is kept in a new State that has
        /// only Code set. Example: "ON" with a non-US country finds an empty list and becomes State
        /// { Code = "ON" }.
        /// </summary>
        public void SetState(string code)
        {
            try
            {
                State = _States.Single(k => k.CountryCode == _Country.Code && k.Code == code);
            }
            catch (Exception)
            {
                State = new PriraVik.BusinessObjects.State { Code = code };
                base.OnPropertyChanged("State");
                base.OnPropertyChanged("State.Code");
            }
        }

        /// <summary>
        /// Picks the country with this code from Countries. If there is no match, several matches,
        /// or Countries is null, the result is a new empty Country, which the Country setter treats
        /// as non-US.
        /// </summary>
        public void SetCountry(string code)
        {
            try
            {
                Country = _Countries.Single(k => k.Code == code);
            }
            catch (Exception)
            {
                Country = new PriraVik.BusinessObjects.Country();
            }
        }


        /// <summary>
        /// Set to false and then to true around loading, so the view can react to each change of
        /// the bound value.
        /// </summary>
        private bool _IDFocused;
        public bool IDFocused
        {
            get { return _IDFocused; }
            set
            {
                _IDFocused = value;
                base.OnPropertyChanged("IDFocused");
            }
        }

        private string _ID;
        private string _PostalCode;
        private string _City;
        private string _Contact;
        private string _Company;
        private string _Address1;
        private string _Address2;
 
        private string _AccountNumber;
        private string _PhoneNumber;
        private string _FaxNumber;
        private string _PhoneNumberExtension;
        private string _LocationNumber;
        private PriraVik.BusinessObjects.State _State;
        private PriraVik.BusinessObjects.Country _Country;
        private string _EmailAddress;
        private PriraVik.BusinessObjects.Enums.EmailLanguage _EmailAddressLanguage;
        private PriraVik.BusinessObjects.Enums.EmailFormat _EmailAddressFormat;
        private bool _VerificationCompleted;
        private string _TaxID;
        DatabaseType _DatabaseUserType;

        /// <summary>
        /// Has no change notification, so the view does not see a replacement object; AddUpdate
        /// reads its values only when saving.
        /// </summary>
        public DatabaseType DatabaseUserType
        {
            get { return _DatabaseUserType; }
            set { _DatabaseUserType = value; }
        }
        /// <summary>
        /// Null is replaced with an empty State, so after the first assignment code can read
        /// State.Code without a null check.
        /// </summary>
        public PriraVik.BusinessObjects.State State
        {
            get
            {
                return _State;
            }
            set
            {
                if (value == null) _State = new PriraVik.BusinessObjects.State();
                else _State = value;
                base.OnPropertyChanged("State");
            }
        }
        /// <summary>
        /// US loads that country's state list, applies the US phone mask and locks State to the
        /// list. Every other country, including null, empties the state list in place, removes the
        /// mask and lets State be typed freely.
        /// </summary>
        public PriraVik.BusinessObjects.Country Country
        {
            get { return _Country; }
            set
            {
                _Country = value;
                base.OnPropertyChanged("Country");
                if (value != null && value.Code == "US")
                {
                    PhoneMask = usPhoneMask;
                    LoadStateList(value.Code);
                    StateEditable = false;
                }
                else
                {
                    // Clear is called on the existing collection, which does not go through the
                    // States setter, so StateEditable is set explicitly on the next line.
                    if(States != null) States.Clear();
                    PhoneMask = "";
                    StateEditable = true;
                }
            }
        }

        public string TaxID
        {
            get { return _TaxID; }
            set
            {
                _TaxID = value;
                base.OnPropertyChanged("TaxID");
            }
        }

        PriraVik.BusinessObjects.Enums.TaxIDTypes _TaxIDType;
        public PriraVik.BusinessObjects.Enums.TaxIDTypes TaxIDType
        {
            get
            {
                return _TaxIDType;
            }
            set
            {
                _TaxIDType = value;
                base.OnPropertyChanged("TaxIDType");
            }
        }

        public string LocationNumber
        {
            get { return _LocationNumber; }
            set
            {
                _LocationNumber = value;
                base.OnPropertyChanged("LocationNumber");
            }
        }
        public string EmailAddress
        {
            get { return _EmailAddress; }
            set
            {
                _EmailAddress = value;
                base.OnPropertyChanged("EmailAddress");
            }
        }
        public PriraVik.BusinessObjects.Enums.EmailLanguage EmailAddressLanguage
        {
            get { return _EmailAddressLanguage; }
            set
            {
                _EmailAddressLanguage = value;
                base.OnPropertyChanged("EmailAddressLanguage");
            }
        }
        public PriraVik.BusinessObjects.Enums.EmailFormat EmailAddressFormat
        {
            get { return _EmailAddressFormat; }
            set
            {
                _EmailAddressFormat = value;
                base.OnPropertyChanged("EmailAddressFormat");
            }
        }
        public bool VerificationCompleted
        {
            get { return _VerificationCompleted; }
            set
            {
                _VerificationCompleted = value;
                base.OnPropertyChanged("VerificationCompleted");
            }
        }
        public string PhoneNumberExtension
        {
            get { return _PhoneNumberExtension; }
            set
            {
                _PhoneNumberExtension = value;
                base.OnPropertyChanged("PhoneNumberExtension");
            }
        }
        public string PhoneNumber
        {
            get { return _PhoneNumber; }
            set
            {
                _PhoneNumber = value;
                base.OnPropertyChanged("PhoneNumber");
            }
        }
        public string FaxNumber
        {
            get { return _FaxNumber; }
            set
            {
                _FaxNumber = value;
                base.OnPropertyChanged("FaxNumber");
            }
        }

        /// <summary>
        /// True only while a Sender type has been accepted, either after the password prompt or
        /// through Clear on a new install.
        /// </summary>
        bool _IsSenderAccount;
        public bool IsSenderAccount
        {
            get
            {
                return _IsSenderAccount;
            }
            set
            {
                _IsSenderAccount = value;
                base.OnPropertyChanged("IsSenderAccount");
            }
        }

        /// <summary>
        /// Edited only through the add and delete commands below; each change notifies the view
        /// through the collection itself.
        /// </summary>
        private ObservableCollection<string> _AccountNumbers;
        public ObservableCollection<string> AccountNumbers
        { 
            get
            {
                return _AccountNumbers;
            }
            set
            {
                _AccountNumbers = value;
                base.OnPropertyChanged("AccountNumbers");
            }
        }

        string _SelectedAccountNumber;
        public string SelectedAccountNumber
        {
            get
            {
                return _SelectedAccountNumber;
            }
            set
            { 
                _SelectedAccountNumber = value;
                base.OnPropertyChanged("SelectedAccountNumber");
            }
        }

        public string AccountNumber
        {
            get { return _AccountNumber; }
            set
            {
                _AccountNumber = value;
                base.OnPropertyChanged("AccountNumber");
            }
        }
        
        string _SenderAccountNumber;
        public string SenderAccountNumber
        {
            get
            {
                return _SenderAccountNumber;
            }
            set
            {
                _SenderAccountNumber = value;
                base.OnPropertyChanged("SenderAccountNumber");
            }
        }

        private RelayCommand _AddAccountNumberCommand;
        public ICommand AddAccountNumberCommand
        {
            get
            {
                if (_AddAccountNumberCommand == null)
                {
                    // A non-empty entry is appended and the entry box is cleared. The list does
                    // not check for duplicates, so the same number can be added twice.
                    _AddAccountNumberCommand = new RelayCommand(new Action<object>(param =>
                    {
                        try
                        {
                            if (this.SenderAccountNumber != null && this.SenderAccountNumber != "")
                            {
                                _AccountNumbers.Add(this.SenderAccountNumber);
                                this.SenderAccountNumber = "";
                            }
                        }
                        catch (Exception)
                        {
                        }
                    }));
                }
                return _AddAccountNumberCommand;
            }
        }

        private RelayCommand _DeleteAccountNumberCommand;
        public ICommand DeleteAccountNumberCommand
        {
            get
            {
                if (_DeleteAccountNumberCommand == null)
                {
                    // Remove takes out the first equal string, so of two duplicates only one goes
                    // per click. With no selection nothing happens.
                    _DeleteAccountNumberCommand = new RelayCommand(new Action<object>(param =>
                    {
                        try
                        {
                            if (_SelectedAccountNumber != null)
                            {
                                _AccountNumbers.Remove(_SelectedAccountNumber);
                            }
                        }
                        catch (Exception)
                        {
                        }
                    }));
                }
                return _DeleteAccountNumberCommand;
            }
        }

        public string ID
        {
            get { return _ID; }
            set
            {
                _ID = value;
                base.OnPropertyChanged("ID");
            }
        }
        public string Contact
        {
            get { return _Contact; }
            set
            {
                _Contact = value;
                base.OnPropertyChanged("Contact");
            }
        }
        public string Company
        {
            get { return _Company; }
            set
            {
                _Company = value;
                base.OnPropertyChanged("Company");
            }
        }
        public string Address1
        {
            get { return _Address1; }
            set
            {
                _Address1 = value;
                base.OnPropertyChanged("Address1");
            }
        }
        public string Address2
        {
            get { return _Address2; }
            set
            {
                _Address2 = value;
                base.OnPropertyChanged("Address2");
            }
        }
        private string _Address3;
        public string Address3
        {
            get 
            {
                return _Address3;
            }
            set
            {
                _Address3 = value;
                base.OnPropertyChanged("Address3");
            }
        }
        private string _Address4;
        public string Address4
        {
            get
            {
                return _Address4;
            }
            set
            {
                _Address4 = value;
                base.OnPropertyChanged("Address4");
            }
        }
        public string City
        {
            get { return _City; }
            set
            {
                _City = value;
                base.OnPropertyChanged("City");
            }
        }
        /// <summary>
        /// When typed by the user, a new postal code immediately starts a city lookup that keeps
        /// the current City. Code that only wants to store a value writes _PostalCode and raises
        /// the notification itself.
        /// </summary>
        public string PostalCode
        {
            get { return _PostalCode; }
            set
            {
                _PostalCode = value;
                base.OnPropertyChanged("PostalCode");
                if (this.Country != null)
                {
                    LookupCitySate(this.City);
                }
            }
        }
        /// <summary>
        /// Returns true when the code fits at least one mask, or when there are no masks. In a
        /// mask, A needs a letter, N a digit, and space and hyphen must match themselves, while any
        /// other mask character accepts anything. The lengths must be equal: "NNNNN" accepts
        /// "12345" and rejects "1234A" and "123456". A null code or null masks throws inside the
        /// try, and the method returns true.
        /// </summary>
        private bool ValidatePostalCode(string code, string[] masks)
        {
                bool result = true;
                try
                {
                    char[] codeChars = code.ToCharArray();

                    if (masks.Count() == 0) result = true;
                    else
                    {
                        foreach (string mask in masks)
                        {
                            Boolean match = true;
                            if (mask.Length != codeChars.Length)
                            {
                                match = false;
                            }
                            else
                            {
                                for (int k = 0; k < codeChars.Length; k++)
                                {
                                    // The lengths were checked to be equal just above, so
                                    // Substring(k, 1) stays inside the mask.
                                    switch (mask.Substring(k, 1))
                                    {
                                        case "A":
                                            if (!Char.IsLetter(codeChars[k])) match = false;
                                            break;

                                        case "N":
                                            if (!Char.IsDigit(codeChars[k])) match = false;
                                            break;

                                        case " ":
                                            if (codeChars[k] != ' ') match = false;
                                            break;

                                        case "-":
                                            if (codeChars[k] != '-') match = false;
                                            break;

                                    }
                                }
                            }

                            // The first matching mask ends the search with true. A failed mask
                            // sets false, and that value stands only if no later mask matches.
                            if (match == true)
                            {
                                result = true;
                                break;
                            }
                            else
                            {
                                result = false;
                            }
                        }
                    }
                }
                catch (Exception)
                {
                }
            return result;
        }
        /// <summary>
        /// Uses the same mask rules as ValidatePostalCode, but takes the code already split into
        /// characters and has no try block. An empty mask array skips the loop and returns true,
        /// and a null array throws to the caller.
        /// </summary>
        private bool CheckPostalFormat(char[] codeChars, string[] masks)
        {
                bool result = true;

                foreach (string mask in masks)
                {
                    Boolean match = true;
                    if (mask.Length != codeChars.Length)
                    {
                        match = false;
                    }
                    else
                    {
                        for (int k = 0; k < codeChars.Length; k++)
                        {
                            switch (mask.Substring(k, 1))
                            {
                                case "A":
                                    if (!Char.IsLetter(codeChars[k])) match = false;
                                    break;

                                case "N":
                                    if (!Char.IsDigit(codeChars[k])) match = false;
                                    break;

                                case " ":
                                    if (codeChars[k] != ' ') match = false;
                                    break;

                                case "-":
                                    if (codeChars[k] != '-') match = false;
                                    break;

                            }
                        }
                    }

                    if (match == true)
                    {
                        result = true;
                        break;
                    }
                    else
                    {
                        result = false;
                    }
                }
                return result;
        }

        private bool _IsNewInstall;
        public bool IsNewInstall
        {
            get
            {
                return _IsNewInstall;
            }
            set
            {
                _IsNewInstall = value;
                base.OnPropertyChanged("IsNewInstall");
            }
        }

        private bool TryFormatPostalCode(char[] codeChars, char[] maskChars)
        {
            bool result = false;
            return result;
        }



        /// <summary>
        /// Resets every field to its empty or default value and picks default address and account
        /// types based on IsNewInstall. An exception part-way through is swallowed and leaves the
        /// later fields unreset, but IDFocused is still set at the end.
        /// </summary>
        public void Clear()
        {
            try
            {
                AddressID = null;
                ID = "";
                Contact = "";
                Company = "";
                Address1 = "";
                Address2 = "";
                Address3 = "";
                Address4 = "";
                City = "";
                // The field is written directly so that the PostalCode setter does not start a
                // city lookup while the form is being emptied.
                _PostalCode = "";
                base.OnPropertyChanged("PostalCode");
                CityNames = new List<PriraVik.BusinessObjects.City>();
                City = "";
                StateList = new List<PriraVik.BusinessObjects.State>();
                // The default country from the locale is applied only once Countries has been
                // filled. For US this reloads the state list, which includes the blank "Select"
                // entry.
                if (_Countries != null && _Countries.Count > 0) SetCountryCode();

                AccountNumber = "";
                PhoneNumber = "";
                FaxNumber = "";
                PhoneNumberExtension = "";
                LocationNumber = "";
                EmailAddress = "";
                EmailAddressLanguage = PriraVik.BusinessObjects.Enums.EmailLanguage.English;
                EmailAddressFormat = PriraVik.BusinessObjects.Enums.EmailFormat.Both;
                VerificationCompleted = false;
                TaxID = "";
                State = new PriraVik.BusinessObjects.State();

                // The list is non-empty here only after a US state list was loaded, and that list
                // starts with the placeholder whose Code is "". Single throws if there is no entry
                // with an empty code or more than one.
                if (_States.Count > 0)
                {
                    State = _States.Single(k => k.Code == "");
                }

                // On a new install the form defaults to a sender address, which brings up the
                // password prompt. IsSenderAccount is set to true right away, before that prompt
                // has been answered.
                if (IsNewInstall)
                {
                    //Set Defaults for Sender Account
                    PELVAVIOAddressType = BusinessObjects.Enums.PELVAVIOAddressTypes.Sender;
                    PELVAVIOAccountType = PELVAVIOAccountType.UK_National;
                    AddAddress = true;
                    IsSenderAccount = true;
                }
                else
                {
                    PELVAVIOAddressType = BusinessObjects.Enums.PELVAVIOAddressTypes.Receiver;
                    PELVAVIOAccountType = PELVAVIOAccountType.NONE;
                }
            }
            catch (Exception ex)
            {
                string ErrMessage = ex.Message.ToString();
            }
            IDFocused = true;
        }


        private RelayCommand _ClearCommand;
        public ICommand ClearCommand
        {
            get
            {
                if (_ClearCommand == null)
                {
                    // Clears the form, which also sets AddressID back to null, so a save after
                    // clearing inserts a new record.
                    _ClearCommand = new RelayCommand(new Action<object>(param =>
                    {
                        try
                        {
                            this.Clear();
                        }
                        catch (Exception)
                        {

                        }
                    }));
                }
                return _ClearCommand;
            }
        }

        private RelayCommand _UpdateCommand;
        public ICommand UpdateCommand
        {
            get
            {
                if (_UpdateCommand == null)
                {
                    // Any exception that escapes AddUpdate is dropped here. AddUpdate already
                    // reports its own errors to the user.
                    _UpdateCommand = new RelayCommand(new Action<object>(param =>
                    {
                        try
                        {
                            this.AddUpdate();
                        }
                        catch (Exception)
                        {

                        }
                    }));
                }
                return _UpdateCommand;
            }
        }

        private string _Result;
        public string Result
        {
            get { return _Result; }
            set
            {
                _Result = value;
                base.OnPropertyChanged("Result");
            }
        }


        /// <summary>
        /// Copies the form into a new item and validates it. On success it saves the item as an
        /// update or an insert and closes the popup. A validation message or an exception is shown
        /// to the user, and the popup stays open with the form intact.
        /// </summary>
        private void AddUpdate()
        {
            try
            {
                var pelvavioAddrBook = _container.Resolve<ITNTAddressesProvider>();

                PELVAVIOAddressItem item = new PELVAVIOAddressItem();

                // For an update, the existing record is identified by this key, carried inside the
                // item.
                item.DatabaseID = this.AddressID;
                item.AccountNumber = AccountNumber;
                item.AddressType = _PELVAVIOAddressType;
                item.Address = new PriraVik.BusinessObjects.Address();
                item.Address.Address1 = this.Address1;
                item.Address.Address2 = this.Address2;
                item.Address.Address3 = this.Address3;
                item.Address.Address4 = this.Address4;
                item.Address.City = this.City;
                item.Address.Company = this.Company;
                item.Address.Contact = this.Contact;
                item.Address.Country = this.Country.Code;
                item.Address.LocationNumber = LocationNumber;
                item.Address.PostalCode = this.PostalCode;
                // Every save marks the address as not verified, whether or not CheckAddressCommand
                // was used.
                if (this.State == null) item.Address.State = "";
                else item.Address.State = this.State.Code;
                item.AddressVerified = false;

                item.Email = new PriraVik.BusinessObjects.EmailAddress();
                item.Email.Address = this.EmailAddress;
                item.Email.Format = this.EmailAddressFormat;
                item.Email.Language = this.EmailAddressLanguage;
                item.FaxNumber = new PriraVik.BusinessObjects.Telephone();
                item.FaxNumber.PhoneNumber = this.FaxNumber;
                item.ID = this.ID;
                item.PhoneNumber = new PriraVik.BusinessObjects.Telephone();
                item.PhoneNumber.PhoneNumber = this.PhoneNumber;
                item.PhoneNumber.Extension = this.PhoneNumberExtension;
                item.AddressType = PELVAVIOAddressType;
                item.AccountType = PELVAVIOAccountType;
                item.TaxID = TaxID;

                // Validate returns an empty string when the item is acceptable; any text is shown
                // as the reason the save was refused.
                string msg = item.Validate();
                if (msg.Length > 0)
                {
                    PriraVik.Client.Infrastructure.Message msgEvent = new PriraVik.Client.Infrastructure.Message
                        ();
                    msgEvent.MessageContents = msg;
                    msgEvent.Title = PriraVik.Languages.Resources.PELVAVIODatabaseProvider.AddressNotPopulatedCorrectly;
                    _eventaggregator.GetEvent<PriraVik.Client.Infrastructure.Events.DisplayMessageEvent>().Publish(msgEvent); 
                }
                else
                {
                    int? UserID = null;
                    int? GroupID = null;
                    item.UserID = null;
                    item.GroupID = null;

                    // Global leaves both ids null, Group fills only GroupID, and User fills only
                    // UserID, each from DatabaseUserType.ID. Any other SelectedType value behaves
                    // like Global.
                    switch (_DatabaseUserType.SelectedType)
                    {
                        case PELVAVIO.Shipping.Database.GUI.Models.DatabaseTypes.Global:
                            break;
                        case PELVAVIO.Shipping.Database.GUI.Models.DatabaseTypes.Group:
                            item.GroupID = this.DatabaseUserType.ID;
                            GroupID = this.DatabaseUserType.ID;
                            break;
                        case PELVAVIO.Shipping.Database.GUI.Models.DatabaseTypes.User: 
                            item.UserID = this.DatabaseUserType.ID;
                            UserID = this.DatabaseUserType.ID;
                            break;
                    }
                    // An update passes only the item, so its scope comes from the ids set on it
                    // above. An insert also passes the ids as separate arguments.
                    if (AddressID != null)
                    {

                        pelvavioAddrBook.Update(item, true);
                    }
                    else
                    {
                        item.UserID = UserID;
                        item.GroupID = GroupID;
                        pelvavioAddrBook.Insert(item, UserID, GroupID);
                        item.UserID = UserID;
                        item.GroupID = GroupID;
                    }
                    // The popup closes only after a save call has returned without throwing.
                    this.WindowState = PopupWindowState.Closed;
                }
            }
            catch (Exception ex)
            {
                PriraVik.Client.Infrastructure.Message msg = new PriraVik.Client.Infrastructure.Message
                        ();
                msg.MessageContents = PriraVik.Languages.Resources.Resources.ErrorUpdatingAddressBook + Environment.NewLine + ex.Message.ToString();
                msg.Title = PriraVik.Languages.Resources.Resources.AddressBookError;
                _eventaggregator.GetEvent<PriraVik.Client.Infrastructure.Events.DisplayMessageEvent>().Publish(msg); 
            }
        }

        private bool _StateEditable;

        /// <summary>
        /// Assigning an empty collection unlocks State and resets it. Assigning a non-empty
        /// collection, or null, locks State to the list.
        /// </summary>
        public ObservableCollection<PriraVik.BusinessObjects.State> States
        {
            get { return _States; }
            set
            {
                _States = value;
                base.OnPropertyChanged("States");
                if (_States != null && _States.Count == 0)
                {
                    StateEditable = true;
                    State = new PriraVik.BusinessObjects.State();
                }
                else StateEditable = false;
            }
        }
        /// <summary>
        /// The getter returns a new copy of States on every read and throws while States is null.
        /// The setter keeps the given list and refills the existing States collection in place, so
        /// a bound view keeps the same instance. A null value throws in the loop.
        /// </summary>
        public List<PriraVik.BusinessObjects.State> StateList
        {
            get { return States.ToList<PriraVik.BusinessObjects.State>(); }
            set
            {
                _FullStateList = value;
                if (States == null) States = new ObservableCollection<PriraVik.BusinessObjects.State>();
                States.Clear();
                foreach (PriraVik.BusinessObjects.State i in value)
                    States.Add(i);
            }

        }
        private ObservableCollection<PriraVik.BusinessObjects.State> _States;
        public bool StateEditable
        {
            get { return _StateEditable; }
            set
            {
                _StateEditable = value;
                base.OnPropertyChanged("StateEditable");
            }
        }
        /// <summary>
        /// Replaces the state list with the location service's states for the given country code. A
        /// blank "Select" entry is put in front whenever the service returns any state.
        /// </summary>
        private void LoadStateList(string code)
        {
            if (States == null) States = new ObservableCollection<PriraVik.BusinessObjects.State>();
            _States.Clear();
            var stateProvider = _container.Resolve<ILocationProvider>();
            // Refills _States in place through the StateList setter. The States setter runs only
            // if no collection existed yet.
            StateList = stateProvider.State_Get(code);
            if (_States.Count > 0)
            {
                // The current State is kept across the reload. The placeholder is selected only
                // when no State has ever been assigned, because the State setter never stores
                // null.
                PriraVik.BusinessObjects.State CurrentState = State;

                PriraVik.BusinessObjects.State NewState = new PriraVik.BusinessObjects.State { Code = "", Name = "Select" };
                _States.Insert(0, NewState);
                if (CurrentState != null) State = CurrentState;
                else State = NewState;
            }
        }
    }
}
