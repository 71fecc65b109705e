/*
 * Drives a popup that gathers a new sender account's contact, address, tax and web services meter
 * details. It can optionally request a web services meter, store its credentials, and then save
 * the account through a sender provider. The constructor resolves services, loads the country and
 * state lists and resets the form. Opening the window resets the form again and may fill demo
 * values. Closing it writes an update file and publishes NewInstallEvent. Setting Country reloads
 * the state list, and setting PostalCode starts a city/state lookup, so fields must be set in that
 * order. _addId ties one add's status-dialog updates together.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using PriraVik.BusinessObjects;
using PriraVik.BusinessObjects.Enums;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Client.Infrastructure.Transaction;
using PriraVik.Desktop.NewInstallWizard.Models;
using PriraVik.Desktop.NewInstallWizard.Views;
using Microsoft.Practices.Prism.Events;
using Unity;
using Constants = PriraVik.Desktop.NewInstallWizard.Models.Constants;
using MeterReply = PriraVik.Client.Infrastructure.Transaction.MeterReply;
using WebServiceSettings = PriraVik.BusinessObjects.WebServiceSettings;

namespace PriraVik.Desktop.NewInstallWizard.ViewModels
{
    /// <summary>
    /// Pop up window for creating accounts
    /// </summary>
    public class CreateAccountPopupViewModel : PopupViewModelBase, ICreateAccountPopupViewModel
    {
        /// <summary>
        /// Dependencies handed in by the constructor; the container is also used later to resolve
        /// services on demand, such as the city, country lookup, provider and dialog box services.
        /// </summary>
        private IEventAggregator _eventaggregator;
        private IUnityContainer _container;
        private ILogger _logger;
        private IUserSecurityPermissions _securityRegistry;

        /// <summary>
        /// Choices offered for TaxIDType; the constructor fills it with the national and state
        /// business tax ID types.
        /// </summary>
        public List<TaxIDTypes> TaxTypes
        {
            get { return _TaxTypes; }
            set
            {
                _TaxTypes = value;
                OnPropertyChanged("TaxTypes");
            }
        }

        private List<TaxIDTypes> _TaxTypes;

        /// <summary>
        /// Raises the change first and then fills the form; setting it to false leaves every field
        /// as it is.
        /// </summary>
        public bool DemoAccount
        {
            get { return _DemoAccount; }
            set
            {
                _DemoAccount = value;
                OnPropertyChanged("DemoAccount");
                SetDemoAccount();
            }
        }

        /// <summary>
        /// Fills the form with fixed demo values. SetCountry must come before SetState, because the
        /// Country setter reloads the state list and resets State to its placeholder, which would
        /// wipe an earlier SetState.
        /// </summary>
        private void SetDemoAccount()
        {
            if (DemoAccount)
            {
                // City is assigned before PostalCode because the PostalCode setter passes the
                // current City to LookupCitySate as originalCity, so the lookup's completion puts
                // this city back over whatever city it found.
                this.City = "Springfield";
                SetCountry("US");
                SetState("TN");
                this.Address1 = "100 Demo Parkway";
                this.PostalCode = "00000";
                this.Company = "PriraVik Demo";
                this.Contact = "Shipping Department";
                this.EmailAddress = "DoNotReply@demo.example";
                this.PhoneNumber = "9999999999";
                this.PhoneNumberExtension = "9999";
                this.AccountNumber = "000000000";
                this.ID = "Web Services Test Meter";
                this.TaxID = "000000000";
            }
        }

        private bool _DemoAccount;

        private bool _LoadingDatabase;
        /// <summary>
        /// Sender provider, resolved again on every add, just before the background work that
        /// inserts the account.
        /// </summary>
        private ISenderProvider _Database;
        private List<State> _Statez;
        private RelayCommand _ImportCommand;
        private RelayCommand _ExportCommand;
        private RelayCommand _AddCommand;
        private RelayCommand _DeleteCommand;
        private RelayCommand _EditCommand;
        private RelayCommand _DuplicateCommand;
        private RelayCommand _ClearCommand;
        /// <summary>
        /// Backing field for CanEditName; ClearEntry resets it to true.
        /// </summary>
        private bool _CanEditName = true;
        private string _AddCommandButtonName = "Add";
        /// <summary>
        /// Job id created fresh on each add click; it keys the status dialog open, update and
        /// cancel events and is passed to the meter request.
        /// </summary>
        private string _addId = "";
        private RelayCommand _CountryCommand;
        /// <summary>
        /// False when ICityService could not be resolved in the constructor; LookupCitySate then
        /// stops after its empty-postal-code check and never queries.
        /// </summary>
        private bool _CityServiceEnabled = false;
        private ICityService _CityService;
        private List<City> _CityNames;
        /// <summary>
        /// Meter creation is on by default, and ClearEntry sets it back to true after each reset.
        /// </summary>
        private bool _CreateWebServicesMeter = true;

        /// <summary>
        /// Setup order matters: the country list must load before any state list, because
        /// LoadStateList filters the full state list by the current country.
        /// </summary>
        public CreateAccountPopupViewModel(
                ICreateAccountPopupView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry
            )
            : base(
                view, container, "Welcome to PriraVik Toolbox - Create Account", "New Install Wizard", "CreateToPriraVikToolbox", PopupWindowState.Closed
            )
        {
            _securityRegistry = securityRegistry;
            _container = container;
            _eventaggregator = eventaggregator;
            _logger = logger;
            // Published as soon as the view model is built, before any data is loaded.
            _eventaggregator.GetEvent<QuickLinksClosed>().Publish("newinstall");

            // A missing city service disables lookups instead of failing construction.
            try
            {
                _CityService = _container.Resolve<ICityService>();
                _CityServiceEnabled = true;
            }
            catch (Exception)
            {
                _CityServiceEnabled = false;
            }
            _StateEditable = true;
            // LoadCountryList throws if the location provider fails, so construction fails too; it
            // also selects the US, which already loads that state list.
            LoadCountryList();
            LoadStateList("US");
            // Only these two tax ID types are offered in the popup.
            TaxTypes = new List<TaxIDTypes>(new TaxIDTypes[] { TaxIDTypes.Business_National_Tax_ID, TaxIDTypes.Business_State_Tax_ID });
            // Resets every field, which also selects the US and the state placeholder.
            ClearEntry();

            // Subscribed after initial setup; the handler only reacts to WindowState changes.
            base.PropertyChanged += new PropertyChangedEventHandler(CreateAccountPopupViewModel_PropertyChanged);
        }

        /// <summary>
        /// Reacts only to the popup opening or closing; every other property change is ignored.
        /// </summary>
        void CreateAccountPopupViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "WindowState" && WindowState == PopupWindowState.Open)
            {
                // The worker only sleeps 100 ms off the UI thread, so the reset and demo check
                // below run shortly after the window opens. When the worker is started from the UI
                // thread, its completion runs there too.
                BackgroundWorker bwLoadDetails = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = false };
                bwLoadDetails.DoWork += (s, args) =>
                    {
                        System.Threading.Thread.Sleep(100);
                    };
                bwLoadDetails.RunWorkerCompleted += (s, args) =>
                    {
                        ClearEntry();
                        // When the demo flag is present, setting DemoAccount overwrites the
                        // freshly cleared fields with the fixed demo values.
                        if (Constants.FlagExists("DemoMode-0b55af7d480a"))
                        {
                            DemoAccount = true;
                        }
                    };
                bwLoadDetails.RunWorkerAsync();
            }
            else if (e.PropertyName == "WindowState" && WindowState == PopupWindowState.Closed)
            {
                // On close, an update file is written and NewInstallEvent is published with a
                // fixed payload string for whoever listens.
                Constants.WriteUpdateFile("AccountsCreated_20150815_4EF7-8020");
                _eventaggregator.GetEvent<NewInstallEvent>().Publish("ThereOnceWasABabyRat");
            }
        }

        /// <summary>
        /// Sets DemoAccount when the same demo flag checked on window open exists.
        /// </summary>
        private void SetDemoMeter()
        {
            if (Constants.FlagExists("DemoMode-0b55af7d480a"))
            {
                DemoAccount = true;
            }
        }

        /// <summary>
        /// Trigger command to open country list
        /// </summary>
        public ICommand CountryCommand
        {
            // The command is built once on first access and reused afterwards.
            get
            {
                if (_CountryCommand == null)
                {
                    _CountryCommand = new RelayCommand((param) =>
                    {
                        BackgroundWorker bwLoadDetails = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = false };
                        // The result starts out marked canceled, so if FindCountry throws on the
                        // worker, the completion finds a canceled lookup and leaves the country
                        // unchanged.
                        CountryLookupInformation lookup = new CountryLookupInformation();
                        lookup.Canceled = true;
                        bwLoadDetails.DoWork += new DoWorkEventHandler((s, args) =>
                        {
                            ICountryLookupService pr;
                            pr = _container.Resolve<ICountryLookupService>();
                            // The lookup service is resolved and called on the worker thread; its
                            // result replaces the local lookup captured by both handlers.
                            lookup = pr.FindCountry();
                        });
                        bwLoadDetails.RunWorkerCompleted += new RunWorkerCompletedEventHandler((s, args) =>
                        {
                            // A country is applied only for a non-null, non-canceled result.
                            // SetCountry then reloads the state list.
                            if (lookup != null && lookup.Canceled == false)
                            {
                                SetCountry(lookup.CountryCode);
                            }
                        });
                        bwLoadDetails.RunWorkerAsync();
                    }, (param) =>
                    {
                        // The command can always run.
                        return true;
                    });
                }
                return _CountryCommand;
            }
        }

        /// <summary>
        /// Cities returned by the last lookup; it can start with a placeholder entry, see
        /// LookupCitySate.
        /// </summary>
        public List<City> CityNames
        {
            get { return _CityNames; }
            set
            {
                _CityNames = value;
                OnPropertyChanged("CityNames");
            }
        }

        /// <summary>
        /// Looks up cities and state for the current postal code and country, then picks a city. A
        /// non-blank originalCity wins over the looked-up city when the lookup completes. Any
        /// exception raised while setting up the lookup is swallowed.
        /// </summary>
        public void LookupCitySate(string originalCity = "")
        {
            try
            {
                string code = "";

                // A null postal code is treated as empty.
                string z = PostalCode;
                if (z == null)
                { 
                    z = "";
                }
                
                // With no country selected, the country code stays empty.
                if (_Country != null && _Country.Code != null)
                {
                    code = _Country.Code;
                }
                // For US, BR, MX and CA an empty postal code clears the city list and City and
                // stops. Other countries go on to query even with an empty postal code.
                if (code.ToUpper() == "US" || code.ToUpper() == "BR" || code.ToUpper() == "MX" || code.ToUpper() == "CA")
                {
                    if (z == null || z.Length < 1)
                    {
                        CityNames = new List<City>();
                        City = "";
                        return;
                    }
                }

                // Without a city service nothing further happens, and City keeps its value.
                if (_CityServiceEnabled)
                {
                    BackgroundWorker bwLoadDetails = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true };
                    CitySearchCriteria criteria = new CitySearchCriteria();
                    criteria.CountryCode = code;
                    criteria.PostalCode = z;
                    List<City> ci = new List<City>();
                    City defaultCity = null;
                    // Runs the query on the worker thread. ci starts as an empty list, so a
                    // failing query leaves the completion an empty list.
                    bwLoadDetails.DoWork += (s, args) =>
                    {
                        try
                        {
                            ci = _CityService.Get(criteria);
                            // With more than one match, a "[Select City]" entry carrying the first
                            // result's state goes in at index 0. For example, 3 matches become a
                            // 4-entry list and City shows the placeholder text. With exactly one
                            // match, that city is chosen directly.
                            if (ci.Count > 1)
                            {
                                defaultCity = new City();
                                defaultCity.CountryCode = code;
                                defaultCity.StateCode = ci[0].StateCode;
                                defaultCity.StateID = ci[0].StateID;
                                defaultCity.StateName = ci[0].StateName;
                                defaultCity.CityName = "[Select City]";
                                ci.Insert(0, defaultCity);
                            }
                        }
                        catch(Exception se)
                        {
                            // Query errors are reported as a message, and the completion still
                            // runs with whatever ci holds.
                            Message msg = new Message { Title = "City/State Lookup Error", MessageContents = se.Message.ToString() };
                            _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(msg);
                        }
                    };
                    bwLoadDetails.RunWorkerCompleted += (s, args) =>
                    {
                        // Assigning CityNames replaces the list bound to the view.
                        CityNames = ci;
                        if (CityNames.Count > 0)
                        {
                            // The state is set only when the first entry has a state code; the
                            // placeholder copies it from the first result. SetState runs against
                            // the already loaded list for the current country.
                            if (CityNames[0].StateCode != "")
                            {
                                SetState(CityNames[0].StateCode);
                            }

                            City = CityNames[0].CityName;
                        }

                        // This is how a city the user typed before changing the postal code
                        // survives the lookup.
                        if (originalCity != null && originalCity.Trim() != "")
                        {
                            City = originalCity;
                        }
                        // Raised again after City may have changed.
                        OnPropertyChanged("CityNames");
                    };
                    bwLoadDetails.RunWorkerAsync();
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Loads countries and the full state list from the location provider. Any failure is
        /// rethrown with the provider-missing text plus the original message, which makes the
        /// constructor fail.
        /// </summary>
        private void LoadCountryList()
        {
            try
            {
                ILocationProvider pr = null;
                pr = this._container.Resolve<ILocationProvider>();
                if (pr == null)
                {
                    throw new Exception("The country provider is missing. Validate that the data provider is loaded in the framework.");
                }

                Countries = pr.Country_Get();
                // Sorted by country code, not by name.
                Countries = Countries.OrderBy(k => k.Code).ToList();
                // A placeholder with an empty code sits at index 0 so the list can show "Select
                // Country".
                Countries.Insert(0, new Country { Code = "", Name = "Select Country", ZipCityLookup = false });
                // Kept whole; LoadStateList filters it by the current country every time Country
                // changes.
                _FullStateList = pr.State_Get();
                // The US is the default country, which also loads the US state list.
                SetCountry("US");
            }
            catch (Exception ex)
            {
                throw new Exception("The country provider is missing. Validate that the data provider is loaded in the framework.\n\n" + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Is the database controller loading
        /// </summary>
        public bool LoadingDatabase
        {
            // Flag bound by the view; nothing in this class sets it.
            get { return _LoadingDatabase; }
            set
            {
                _LoadingDatabase = value;
                OnPropertyChanged("LoadingDatabase");
            }
        }

        /// <summary>
        /// Caption for the add button; ClearEntry resets it to "Add".
        /// </summary>
        public string AddCommandButtonName
        {
            get { return _AddCommandButtonName; }
            set
            {
                _AddCommandButtonName = value;
                OnPropertyChanged("AddCommandButtonName");
            }
        }

        /// <summary>
        /// ClearEntry sets it back to true.
        /// </summary>
        public bool CanEditName
        {
            get { return _CanEditName; }
            set
            {
                _CanEditName = value;
                OnPropertyChanged("CanEditName");
            }
        }

        /// <summary>
        /// Add/Update command 
        /// </summary>
        public ICommand AddCommand
        {
            // Built once on first access. The action validates, then does meter creation and the
            // account insert on a background worker behind a non-cancelable status dialog.
            get
            {
                if (_AddCommand == null)
                {
                    _AddCommand = new RelayCommand((param) =>
                    {
                        try
                        {
                            // A new job id is made for every click, even one that fails
                            // validation.
                            _addId = Guid.NewGuid().ToString();
                            // Validate returns a string; any non-empty text counts as a failure
                            // and is shown as the message body.
                            if (CurrentItem.Validate().Length > 0)
                            {
                                Message msg = new Message();
                                msg.MessageContents = this.CurrentItem.Validate();
                                msg.Title = "Invalid Entry";
                                _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(msg);
                                return;
                            }
                            else
                            {
                                var bwLoadDetails = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true };
                                // The dialog is opened with cancel disabled and is keyed by
                                // _addId, so later updates and the close event reach the same
                                // dialog.
                                OpenStatusEvent ev = new OpenStatusEvent { AllowCancel = false, JobGUID = _addId, Message = "Creating Account", Title = "Creating Account" };
                                _eventaggregator.GetEvent<StatusDialogOpen>().Publish(ev);
                                // Resolved on the UI thread before the worker starts; a resolve
                                // failure lands in the outer catch as a "Database Error".
                                _Database = _container.Resolve<ISenderProvider>();
                                // Shared by DoWork and the completion. It starts true, so with
                                // meter creation turned off, the account insert runs directly.
                                bool add = true;
                                bwLoadDetails.DoWork += (s, args) =>
                                {
                                    // CreateMeter fills Meter, Key, Password and StationCode on
                                    // success. InsertMeter then saves credentials built from those
                                    // fields, so the two must run in this order.
                                    if (CreateWebServicesMeter)
                                    {
                                        try
                                        {
                                            _eventaggregator.GetEvent<StatusDialogUpdate>().Publish(new StatusUpdateMessage { JobGUID = _addId, Message = "Creating Web Services Meter" });
                                            add = CreateMeter();
                                            if (add)
                                            {
                                                _eventaggregator.GetEvent<StatusDialogUpdate>().Publish(new StatusUpdateMessage { JobGUID = _addId, Message = "Saving Web Services Meter" });
                                                add = InsertMeter();
                                            }
                                        }
                                        catch (Exception se)
                                        {
                                            // Collects the exception and all inner messages. The
                                            // message is sent through the Dispatcher because this
                                            // code runs on the worker thread.
                                            string msg = "General Error:\n";
                                            FormatException(se, ref msg);
                                            // dispatch the exception... 
                                            System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                                            {
                                                Message m = new Message { Title = "Error", MessageContents = msg };
                                                _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(m);
                                            }), null);
                                            add = false;
                                        }
                                    }
                                    // The account is saved only when meter creation and storage
                                    // succeeded or were skipped.
                                    if (add)
                                    {
                                        try
                                        {
                                            int? recordNumber = null;
                                            int? totalRecords = null;
                                            _eventaggregator.GetEvent<StatusDialogUpdate>().Publish(new StatusUpdateMessage { JobGUID = _addId, Message = "Saving Account" });
                                            // CurrentItem builds a fresh Sender from the form
                                            // fields; the record number and total are left null.
                                            _Database.Insert(CurrentItem, recordNumber, totalRecords);
                                            add = true;
                                        }
                                        catch (Exception ex)
                                        {
                                            string msg = "General Error:\n";
                                            FormatException(ex, ref msg);
                                            // dispatch the exception... 
                                            System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                                            {
                                                Message m = new Message { Title = "Error", MessageContents = msg };
                                                _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(m);
                                            }), null);
                                            add = false;
                                        }
                                    }
                                };

                                bwLoadDetails.RunWorkerCompleted += (s, args) =>
                                {
                                    // Publishing the cancel event closes the status dialog for
                                    // this job, whether the add succeeded or not.
                                    _eventaggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel { JobGUID = _addId });
                                    // Only a successful add clears the form and offers another; on
                                    // failure the entered values stay for correction.
                                    if (add)
                                    {
                                        ClearEntry();
                                        CreateAnother();
                                    }
                                };

                                bwLoadDetails.RunWorkerAsync();
                            }
                        }
                        catch (Exception ex)
                        {
                            // Catches failures on the UI thread, such as validation or provider
                            // resolution, before the worker starts.
                            Message msg = new Message();
                            msg.MessageContents = ex.Message.ToString();
                            msg.Title = "Database Error";
                            _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(msg);
                        }
                    });
                }
                return _AddCommand;
            }
        }

        /// <summary>
        /// Appends each exception message on its own line, outermost first, recursing through
        /// InnerException. For example, outer "A" with inner "B" turns "General Error:\n" into
        /// "General Error:\nA\nB\n".
        /// </summary>
        private void FormatException(Exception ex, ref string msg)
        {
            if (ex != null)
                msg += ex.Message + Environment.NewLine;
            if (ex.InnerException != null)
                FormatException(ex.InnerException, ref msg);
        }

        /// <summary>
        /// Asks whether to add another account. Yes moves focus to the login ID field; anything
        /// else closes the window, which triggers the close handling in the PropertyChanged
        /// handler.
        /// </summary>
        private void CreateAnother()
        {
            DialogBox db = new DialogBox { Title = "Create Another?", Message = "Would you like to add another account at this time?" };
            db.Buttons.Yes = true;
            db.Buttons.No = true;
            // Starts as No, so if the dialog service throws on the worker, the completion closes
            // the window.
            DialogBoxStatus status = DialogBoxStatus.No;
            // create another account?
            var bwLoadDetails = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = false };
            bwLoadDetails.DoWork += (s, args) =>
            {
                // The dialog box service is resolved and shown from the worker thread, and the
                // answer is carried back through status.
                var provider = _container.Resolve<DialogBoxService>();
                status = provider.Show(db);
            };
            bwLoadDetails.RunWorkerCompleted += (s, args) =>
            {
                if (status == DialogBoxStatus.Yes)
                {
                    IDFocused = true;
                }
                else
                {
                    WindowState = PopupWindowState.Closed;
                }

            };
            bwLoadDetails.RunWorkerAsync();

        }

        /// <summary>
        /// Stores the credentials from WebServicesCurrentItem through the web service account
        /// provider. On failure it shows the message through the Dispatcher and returns false,
        /// which makes the add skip the account insert.
        /// </summary>
        private bool InsertMeter()
        {
            try
            {
                // This local variable has the same name as the field but is a different provider;
                // the field is not touched.
                IWebServiceAccountProvider _Database = _container.Resolve<IWebServiceAccountProvider>();
                int? recordnumber = null;
                _Database.Insert(WebServicesCurrentItem, recordnumber, null);
                return true;
            }
            catch (Exception ex)
            {
                System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    Message msg = new Message();
                    msg.MessageContents = ex.Message.ToString();
                    msg.Title = "Database Error";
                    _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(msg);
                }), null);
                return false;
            }
        }

        /// <summary>
        /// The getter builds new credentials from the form fields on each read. The setter resets
        /// the form and loads one set of credentials into it.
        /// </summary>
        private WebServicesUserCredentials WebServicesCurrentItem
        {
            get
            {
                WebServicesUserCredentials current = new WebServicesUserCredentials();
                current.Account = this.AccountNumber;
                current.Meter = this.Meter;
                current.Key = this.Key;
                current.Password = this.Password;
                current.PriraVikLocationID = this.StationCode;
                // Main server by default; the demo check below switches it to Website.
                current.Server = ServerType.Main;
                current.Address.Address1 = this.Address1;
                current.Address.Address2 = this.Address2;
                current.Address.City = this.City;
                current.Address.Company = this.Company;
                current.Address.Contact = this.Contact;
                current.Address.Country = this.Country.Code;
                current.Address.PostalCode = this.PostalCode;
                // A null State or state code is stored as an empty string.
                if (this.State == null || State.Code == null)
                {
                    current.Address.State = "";	
                }
                else
                {
                    current.Address.State = this.State.Code;
                }
                current.Email.Address = this.EmailAddress;
                current.PhoneNumber.PhoneNumber = this.PhoneNumber;
                current.PhoneNumber.Extension = this.PhoneNumberExtension;
                if (this.DemoAccount)
                {
                    current.Server = ServerType.Website;
                }
                return current;
            }
            set
            {
                // Clears first, then sets the country before the state, because the Country setter
                // reloads the state list and resets State.
                ClearEntry();
                SetCountry(value.Address.Country);
                SetState(value.Address.State);
                this.AccountNumber = value.Account;
                this.Meter = value.Meter;
                this.Key = value.Key;
                this.Password = value.Password;
                this.StationCode = value.PriraVikLocationID;
                this.Address1 = value.Address.Address1;
                this.Address2 = value.Address.Address2;
                this.City = value.Address.City;
                this.Company = value.Address.Company;
                this.Contact = value.Address.Contact;
                this.EmailAddress = value.Email.Address;
                this.PhoneNumber = value.PhoneNumber.PhoneNumber;
                this.PhoneNumberExtension = value.PhoneNumber.Extension;
                // Writes the backing field so the PostalCode setter's lookup does not fire. The
                // single lookup below passes the stored city so it survives the lookup.
                this._PostalCode = value.Address.PostalCode;
                OnPropertyChanged("PostalCode");
                LookupCitySate(value.Address.City);
                City = value.Address.City;
            }
        }

        /// <summary>
        /// Resets every field to its default. An exception partway through is swallowed and the
        /// remaining assignments are skipped, but IDFocused is still set at the end.
        /// </summary>
        private void ClearEntry()
        {
            ContactFocused = false;
            CanEditName = true;
            AddCommandButtonName = "Add";
            try
            {
                ID = "";
                Contact = "";
                Company = "";
                Address1 = "";
                Address2 = "";
                City = "";
                // Written to the backing field so clearing does not start a city lookup.
                _PostalCode = "";
                OnPropertyChanged("PostalCode");
                City = "";
                CityNames = new List<City>();
                // Single throws unless exactly one country has code "US". Setting Country reloads
                // states and selects the state placeholder.
                if (_Countries.Count > 0)
                {
                    Country = _Countries.Single<Country>(k => k.Code == "US");
                } 
                Residential = false;
                AccountNumber = "";
                PhoneNumber = "";
                PhoneNumberExtension = "";
                EmailAddress = "";
                EmailAddressLanguage = EmailLanguage.English;
                EmailAddressFormat = EmailFormat.HTML;
                TaxID = "";
                TaxIDType = TaxIDTypes.Business_National_Tax_ID;
                SPODGroupNumber = "";
                Meter = "";
                Key = "";
                Password = "";
                StationCode = "";
                CreateWebServicesMeter = true;
                LTLAccount = "";
                Brazilian = false;
                USPSMailerID = "";

                Residential = false;
                // A non-empty list means LoadStateList inserted the empty-code placeholder, so
                // this reselects it. Countries without states get a blank State.
                if (_States.Count > 0)
                {
                    State = _States.Single(k => k.Code == "");
                }
                else
                {
                    State = new State();
                }
            }
            catch (Exception e)
            {
                e.Message.ToString();
            }
            IDFocused = true;
        }

        /// <summary>
        /// Actiavtes when user clicks "clear"
        /// </summary>
        public ICommand ClearCommand
        {
            // Built once on first access, with no can-execute check; exceptions from the reset are
            // swallowed.
            get
            {
                if (_ClearCommand == null)
                {
                    _ClearCommand = new RelayCommand((param) =>
                    {
                        try
                        {
                            ClearEntry();
                        }
                        catch (Exception ex)
                        {
                            ex.Message.ToString();
                        }
                    });
                }
                return _ClearCommand;
            }
        }

        /// <summary>
        /// Requests a new web services meter from the form data. On success it stores the returned
        /// meter, key, password and station code in the form and returns true. Any error is
        /// published as a "Meter Request Error" message and returns false.
        /// </summary>
        private bool CreateMeter()
        {
            bool result = false;

            try
            {
                string errors = "";
                MeterReply reply = new MeterReply();
                WebServiceSettings settings = new WebServiceSettings();
                // Takes the proxy from the registered settings collections that are
                // IProxySettings; if several match, the last one wins.
                foreach (ISettingsCollection col in _container.ResolveAll<ISettingsCollection>())
                {
                    if (col is IProxySettings)
                    {
                        IProxySettings m = (IProxySettings)col;
                        settings.Proxy = m.ProxyServer;
                    }
                }
                // Any exception in this block, including one from the meter request itself,
                // produces the same "could not be resolved" text.
                try
                {
                    IWebServicesMeterCreate mc;
                    mc = _container.Resolve<IWebServicesMeterCreate>();
                    if (mc == null)
                    {
                        errors = "Web Services Meter Provider `IWebServicesMeterCreate` could not be resolved.  Please verify that the module is loaded into the framework.";
                    }
                    else
                    {
                        MeterRequest mrq = new MeterRequest();
                        mrq.AccountNumber = AccountNumber;
                        mrq.Billing.Address1 = Address1;
                        mrq.Billing.Address2 = Address2;
                        mrq.Billing.City = City;
                        mrq.Billing.Company = Company;
                        mrq.Billing.Contact = Contact;
                        mrq.Billing.Country = Country.Code;
                        mrq.Billing.PostalCode = PostalCode;
                        mrq.Billing.Residential = Residential;
                        mrq.Billing.State = State.Code;
                        mrq.Company = Company;
                        mrq.EmailAddress.Address = EmailAddress;
                        // Contact is split on spaces, and a first name is taken only when there
                        // are at least two words. "Jane Q Doe" gives FirstName "Jane" and LastName
                        // "Q Doe"; "Doe" alone gives no first name and LastName "Doe".
                        string[] f = Contact.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                        if (f.Length > 1)
                        {
                            mrq.FirstName = f[0];
                        }
                        // Replace takes out every match of the first name, not only the leading
                        // one. When FirstName is unset, the whole trimmed Contact is the last name.
                        mrq.LastName = String.IsNullOrEmpty(mrq.FirstName) ? Contact.Trim() : Contact.Replace(mrq.FirstName, "").Trim();
                        mrq.PhoneNumber.PhoneNumber = this.PhoneNumber;
                        mrq.PhoneNumber.Extension = this.PhoneNumberExtension;
                        mrq.Subscriber.Address1 = Address1;
                        mrq.Subscriber.Address2 = Address2;
                        mrq.Subscriber.City = City;
                        mrq.Subscriber.Company = Company;
                        mrq.Subscriber.Contact = Contact;
                        mrq.Subscriber.Country = Country.Code;
                        mrq.Subscriber.PostalCode = PostalCode;
                        mrq.Subscriber.Residential = Residential;
                        mrq.Subscriber.State = State.Code;
                        // Demo accounts request a test meter.
                        mrq.TestMeter = this.DemoAccount;
                        // The job id lets the meter provider report progress to the same status
                        // dialog.
                        reply = mc.CreateMeter(mrq, settings, _logger, _eventaggregator, _addId);
                    }
                }
                catch (Exception)
                {
                    errors = "Web Services Meter Provider `IWebServicesMeterCreate` could not be resolved.  Please verify that the module is loaded into the framework.";
                }
                // A reply error takes precedence over the local error text.
                if (reply.Error)
                {
                    Message msg = new Message();
                    msg.MessageContents = reply.Messages;
                    msg.Title = "Meter Request Error";
                    _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(msg);
                }
                else if (errors.Length > 0)
                {
                    Message msg = new Message();
                    msg.MessageContents = errors;
                    msg.Title = "Meter Request Error";
                    _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(msg);
                }
                else
                {
                    // These values feed WebServicesCurrentItem, which InsertMeter saves next.
                    Meter = reply.Meter;
                    Key = reply.Key;
                    Password = reply.Password;
                    StationCode = reply.PriraVikLocationCode;
                    result = true;
                }
            }
            catch (Exception ex)
            {
                string s = ex.Message.ToString();
                Message msg = new Message();
                msg.MessageContents = s;
                msg.Title = "Meter Request Error";
                _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(msg);
                result = false;
            }
            return result;
        }

        /// <summary>
        /// SPOD group number copied into the Sender; ClearEntry empties it.
        /// </summary>
        public string SPODGroupNumber
        {
            get { return _SPODGroupNumber; }
            set
            {
                _SPODGroupNumber = value;
                OnPropertyChanged("SPODGroupNumber");
            }
        }

        /// <summary>
        /// Copied into and out of the Sender; ClearEntry empties it.
        /// </summary>
        public string USPSMailerID
        {
            get { return _USPSMailerID; }
            set
            {
                _USPSMailerID = value;
                OnPropertyChanged("USPSMailerID");
            }
        }

        /// <summary>
        /// The getter builds a new Sender from the form on each read, so Validate and Insert each
        /// see the current fields. The setter loads a Sender into the form.
        /// </summary>
        private Sender CurrentItem
        {
            get
            {
                Sender current = new Sender();
                current.Address1 = this.Address1;
                current.Address2 = this.Address2;
                current.City = this.City;
                current.Company = this.Company;
                current.Contact = this.Contact;
                // Country.Code comes from the selected country, which is the empty-code
                // placeholder when none is chosen.
                current.Country = Country.Code;
                current.Residential = Residential;
                current.TaxIDType = TaxIDType;
                current.Email.Address = EmailAddress;
                current.Email.Format = EmailAddressFormat;
                current.Email.Language = EmailAddressLanguage;
                current.SPODGroupNumber = SPODGroupNumber;
                current.Name = ID;
                current.PhoneNumber.PhoneNumber = this.PhoneNumber;
                current.PhoneNumber.Extension = this.PhoneNumberExtension;
                current.PostalCode = PostalCode;
                // A null State or state code is stored as an empty string, as in
                // WebServicesCurrentItem.
                if (State == null || State.Code == null)
                {
                    current.State = "";
                }
                else
                {
                    current.State = this.State.Code;
                }
                current.TaxID = this.TaxID;
                current.AccountNumber = this.AccountNumber;
                current.LTLAccountNumber = this.LTLAccount;
                // Accounts created here are never return-address-only.
                current.ReturnAddressOnly = false;
                current.BrazilianResident = this.Brazilian;
                current.USPSMailerID = this.USPSMailerID;

                return current;

            }
            set
            {
                // Clears first, then sets the country before the state, so the state list the
                // state is matched against is already loaded.
                ClearEntry();
                SetCountry(value.Country);
                SetState(value.State);
                this.AccountNumber = value.AccountNumber;
                this.Address1 = value.Address1;
                this.Address2 = value.Address2;
                this.City = value.City;
                this.Company = value.Company;
                this.Contact = value.Contact;
                this.EmailAddress = value.Email.Address;
                this.EmailAddressFormat = value.Email.Format;
                this.EmailAddressLanguage = value.Email.Language;
                this.Residential = value.Residential;
                this.TaxIDType = value.TaxIDType;
                this.SPODGroupNumber = value.SPODGroupNumber;
                this.LTLAccount = value.LTLAccountNumber;
                this.Brazilian = value.BrazilianResident;
                this.USPSMailerID = value.USPSMailerID;
                this.ID = value.Name;
                this.PhoneNumber = value.PhoneNumber.PhoneNumber;
                this.PhoneNumberExtension = value.PhoneNumber.Extension;
                this.TaxID = value.TaxID;
                this.TaxIDType = value.TaxIDType;
                // Bypass to eliminate lookup
                this._PostalCode = value.PostalCode;
                OnPropertyChanged("PostalCode");
                // The stored city goes to the lookup so it survives the lookup's completion, and
                // it is assigned again right after.
                LookupCitySate(value.City);
                City = value.City;
            }
        }

        /// <summary>
        /// States for the current country, rebuilt in place by LoadStateList.
        /// </summary>
        public ObservableCollection<State> States
        {
            get { return _States; }
            set
            {
                _States = value;
                OnPropertyChanged("States");
            }
        }

        private ObservableCollection<State> _States;

        /// <summary>
        /// True when the current country has no listed states; LoadStateList sets it.
        /// </summary>
        public bool StateEditable
        {
            get { return _StateEditable; }
            set
            {
                _StateEditable = value;
                OnPropertyChanged("StateEditable");
            }
        }

        private bool _StateEditable;


        /// <summary>
        /// Rebuilds the state list for the current _Country from the full list, sorted by code.
        /// </summary>
        private void LoadStateList(string code)
        {
            if (_States == null)
                _States = new ObservableCollection<State>();

            _States.Clear();
            foreach (State item in _FullStateList.Where<State>(k => k.CountryCode == _Country.Code).OrderBy<State, string>(k => k.Code))
            {
                _States.Add(item);
            }
            // When the country has states, a "Select" entry with an empty code goes first and
            // becomes the selection.
            if (_States.Count > 0)
            {
                State s = new State { Code = "", Name = "Select" };
                _States.Insert(0, s);
                State = s;
            }

            // No states means State becomes a blank object and is made editable for free entry;
            // otherwise it must be picked from the list.
            if (_States.Count == 0)
            {
                StateEditable = true;
                State = new State();
            }
            else
            {
                StateEditable = false;
            }
        }

        /// <summary>
        /// Every state from the location provider, loaded once by LoadCountryList.
        /// </summary>
        private List<State> _FullStateList;

        /// <summary>
        /// Sorted by code, with the empty-code "Select Country" placeholder first.
        /// </summary>
        public List<Country> Countries
        {
            get { return _Countries; }
            set
            {
                _Countries = value;
                OnPropertyChanged("Countries");
            }
        }

        /// <summary>
        /// Selects the listed state matching the current country and the code. When no single state
        /// matches, a new State holding only the code is used, so unlisted codes are kept. For
        /// example, SetState("TN") with the US loaded picks the listed entry.
        /// </summary>
        public void SetState(string code)
        {
            try
            {
                State = this.States.Single<State>(k => k.CountryCode == _Country.Code && k.Code == code);
            }
            catch (Exception)
            {
                State state = new State();
                state.Code = code;
                State = state;
            }
        }

        /// <summary>
        /// Selects the country with the code; with no single match it falls back to an empty
        /// Country, whose setter then reloads the state list for that empty code.
        /// </summary>
        public void SetCountry(string code)
        {
            try
            {
                Country = this.Countries.Single<Country>(k => k.Code == code);
            }
            catch (Exception)
            {
                Country = new Country();
            }
        }

        /// <summary>
        /// Create Web Services Meter
        /// </summary>
        public bool CreateWebServicesMeter
        {
            // Read on the worker thread during an add to decide whether a meter is created.
            get
            {
                return _CreateWebServicesMeter;
            }
            set
            {
                _CreateWebServicesMeter = value;
                OnPropertyChanged("CreateWebServicesMeter");
            }
        }

        /// <summary>
        /// Meter Number  
        /// </summary>
        public string Meter
        {
            // Filled by a successful CreateMeter and saved by InsertMeter.
            get { return _Meter; }
            set
            {
                _Meter = value;
                OnPropertyChanged("Meter");
            }
        }

        /// <summary>
        /// Customer Key for Web Services Meter
        /// </summary>
        public string Key
        {
            get { return _Key; }
            set
            {
                _Key = value;
                OnPropertyChanged("Key");
            }
        }

        /// <summary>
        /// Customer Password for Web Services Meter
        /// </summary>
        public string Password
        {
            get { return _Password; }
            set
            {
                _Password = value;
                OnPropertyChanged("Password");
            }
        }

        /// <summary>
        /// Station Code for Web Services Meter
        /// </summary>
        public string StationCode
        {
            get { return _StationCode; }
            set
            {
                _StationCode = value;
                OnPropertyChanged("StationCode");
            }
        }

        /// <summary>
        /// LTL Account Number
        /// </summary>
        public string LTLAccount
        {
            get
            {
                return _LTLAccount;
            }
            set
            {
                _LTLAccount = value;
                OnPropertyChanged("LTLAccount");
            }
        }

        /// <summary>
        /// Is Brazilian Tax ID needed for this account
        /// </summary>
        public bool Brazilian
        {
            get { return _Brazilian; }
            set
            {
                _Brazilian = value;
                OnPropertyChanged("Brazilian");
            }
        }

        /// <summary>
        /// State selected by the user
        /// </summary>
        public State State
        {
            // Replaced whenever Country changes, because LoadStateList selects a placeholder or a
            // blank State.
            get { return _State; }
            set
            {
                _State = value;
                OnPropertyChanged("State");
            }
        }

        /// <summary>
        /// Country selected by the user
        /// </summary>
        public Country Country
        {
            // Setting it reloads the state list, which resets State. Anything that sets both must
            // set Country first.
            get { return _Country; }
            set
            {
                _Country = value;
                OnPropertyChanged("Country");
                LoadStateList(value.Code);
            }
        }

        /// <summary>
        /// Tax ID Account
        /// </summary>
        public string TaxID
        {
            get
            {
                return _TaxID;
            }
            set
            {
                _TaxID = value;
                OnPropertyChanged("TaxID");
            }
        }

        /// <summary>
        /// Type of Tax ID Account
        /// </summary>
        public TaxIDTypes TaxIDType
        {
            get
            {
                return _TaxIDType;
            }
            set
            {
                _TaxIDType = value;
                OnPropertyChanged("TaxIDType");
            }
        }

        /// <summary>
        /// Email Address the user would like to be contacted at
        /// </summary>
        public string EmailAddress
        {
            // Sent both as the Sender email and in the meter request.
            get { return _EmailAddress; }
            set
            {
                _EmailAddress = value;
                OnPropertyChanged("EmailAddress");
            }
        }

        public EmailLanguage EmailAddressLanguage
        {
            get { return _EmailAddressLanguage; }
            set
            {
                _EmailAddressLanguage = value;
                OnPropertyChanged("EmailAddressLanguage");
            }
        }

        public EmailFormat EmailAddressFormat
        {
            get { return _EmailAddressFormat; }
            set
            {
                _EmailAddressFormat = value;
                OnPropertyChanged("EmailAddressFormat");
            }
        }

        public string PhoneNumberExtension
        {
            get
            {
                return _PhoneNumberExtension;
            }
            set
            {
                _PhoneNumberExtension = value;
                OnPropertyChanged("PhoneNumberExtension");
            }
        }

        /// <summary>
        /// Phone number
        /// </summary>
        public string PhoneNumber
        {
            get { return _PhoneNumber; }
            set
            {
                _PhoneNumber = value;
                OnPropertyChanged("PhoneNumber");
            }
        }

        /// <summary>
        /// Account number
        /// </summary>
        public string AccountNumber
        {
            get { return _AccountNumber; }
            set
            {
                _AccountNumber = value;
                OnPropertyChanged("AccountNumber");
            }
        }

        /// <summary>
        /// Is this a residential address
        /// </summary>
        public bool Residential
        {
            // Copied into the Sender and into both billing and subscriber addresses of the meter
            // request.
            get { return _Residential; }
            set
            {
                _Residential = value;
                OnPropertyChanged("Residential");
            }
        }

        /// <summary>
        /// Login ID
        /// </summary>
        public string ID
        {
            // Becomes the Sender's Name.
            get { return _ID; }
            set
            {
                _ID = value;
                OnPropertyChanged("ID");
            }
        }

        /// <summary>
        /// Contact Person
        /// </summary>
        public string Contact
        {
            // Split into first and last name for the meter request.
            get { return _Contact; }
            set
            {
                _Contact = value;
                OnPropertyChanged("Contact");
            }
        }

        /// <summary>
        /// Company Name
        /// </summary>
        public string Company
        {
            get { return _Company; }
            set
            {
                _Company = value;
                OnPropertyChanged("Company");
            }
        }

        /// <summary>
        /// Address Line 1
        /// </summary>
        public string Address1
        {
            get { return _Address1; }
            set
            {
                _Address1 = value;
                OnPropertyChanged("Address1");
            }
        }

        /// <summary>
        /// Address Line 2
        /// </summary>
        public string Address2
        {
            get { return _Address2; }
            set
            {
                _Address2 = value;
                OnPropertyChanged("Address2");
            }
        }

        /// <summary>
        /// City Name
        /// </summary>
        public string City
        {
            // The PostalCode setter passes this value to LookupCitySate, so a non-blank city
            // survives a postal code change.
            get { return _City; }
            set
            {
                _City = value;
                OnPropertyChanged("City");
            }
        }

        /// <summary>
        /// Every assignment starts a city/state lookup, passing the current City so it survives.
        /// Code that must not trigger a lookup writes _PostalCode and raises the change itself.
        /// </summary>
        public string PostalCode
        {
            get { return _PostalCode; }
            set
            {
                _PostalCode = value;
                OnPropertyChanged("PostalCode");
                LookupCitySate((City == null ? "" : City));
            }
        }

        /// <summary>
        /// Login ID Focused
        /// </summary>
        public bool IDFocused
        {
            // ClearEntry sets it to true, and CreateAnother sets it to true again when the user
            // chooses to add another account.
            get { return _IDFocused; }
            set
            {
                _IDFocused = value;
                OnPropertyChanged("IDFocused");
            }
        }

        /// <summary>
        /// Contact Focused
        /// </summary>
        public bool ContactFocused
        {
            // ClearEntry sets it to false.
            get { return _ContactFocused; }
            set
            {
                _ContactFocused = value;
                OnPropertyChanged("ContactFocused");
            }
        }

        private string _SPODGroupNumber;

        /// <summary>
        /// Backing field for Countries; ClearEntry and SetCountry search it.
        /// </summary>
        private List<Country> _Countries;
        private string _ID;
        private string _PostalCode;
        private string _City;
        private string _Contact;
        private string _Company;
        private string _Address1;
        private string _Address2;
        private bool _Residential;
        private string _PagerNumber;
        private string _AccountNumber;
        private string _PhoneNumber;
        private string _FaxNumber;
        private string _PhoneNumberExtension;
        private State _State;
        private string _USPSMailerID;
        private string _Meter;
        private string _Key;
        private string _Password;
        private string _StationCode;
        private Country _Country;
        private string _EmailAddress;
        private EmailLanguage _EmailAddressLanguage;
        private EmailFormat _EmailAddressFormat;
        private string _TaxID;
        private TaxIDTypes _TaxIDType;
        private bool _IDFocused;
        private bool _ContactFocused;
        private string _LTLAccount;
        private bool _Brazilian;
    }
}
