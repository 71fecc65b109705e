/*
 * Drives a WPF address-verification screen: it holds the entered address fields, checks them, and
 * sends one address to a check provider on a BackgroundWorker, turning each suggested address into
 * a VerifiedAddressItem in Addresses. Country and state choices come from a location provider
 * resolved from the Unity container, and choosing a Country refills States from a cached list of
 * all states. Other screens are reached only through the Prism event aggregator: message, status
 * dialog, export, print and batch-options requests are published here. Batch item, batch complete
 * and settings-saved events are received through subscriptions made in the constructor and removed
 * in Dispose, and batch results are matched to their job by a GUID stored when the batch is
 * requested.
 */
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.CriteriaModels;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Client.Infrastructure.Transaction;
using PriraVik.Client.Infrastructure.BatchService;
using PriraVik.Desktop.AddressVerification.Models;
using PriraVik.Desktop.AddressVerification.Views;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Windows.Input;

namespace PriraVik.Desktop.AddressVerification.ViewModels
{
    /// <summary>
    /// View model for the address checker view; every property setter raises OnPropertyChanged,
    /// even when the value is unchanged.
    /// </summary>
    public class AddressCheckerViewModel : ViewModelBase, IAddressCheckerViewModel, IDisposable
    {
        #region Fields

        private IEventAggregator _eventaggregator;
        private IUnityContainer _container;
        private ILogger _logger;
        private IUserSecurityPermissions _securityRegistry;
        private Message message;
        private bool _Address1Focused;
        private bool _Address2Focused;
        private bool _CityFocused;
        private bool _CountryFocused;
        private bool _StateFocused;
        private bool _PostalCodeFocused;
        private bool _ResidentialFocused;
        /// <summary>
        /// Every state for every country, loaded once by LoadCountryList; LoadStateList filters it
        /// into States for the selected country.
        /// </summary>
        private List<State> _Statez;
        private List<Country> _Countries;
        private ObservableCollection<VerifiedAddressItem> _Addresses;
        private State _State;
        private String _Address1;
        private String _Address2;
        private String _City;
        private String _PostalCode;
        private Country _Country;
        private bool _Addres1Focused;
        private String _BusinessName;
        private String _StateCode;
        private ObservableCollection<State> _States;
        /// <summary>
        /// True when the selected country has no states in the list, so the state is typed into
        /// StateCode instead of picked from States.
        /// </summary>
        private bool _StateTextBox;
        private bool _Residential;
        private bool _StateEditable;
        /// <summary>
        /// GUID of the current single-address check, sent with the status dialog open request and
        /// again with the cancel event that closes it.
        /// </summary>
        private String _processID;

        private RelayCommand _SearchCommand;
        private String _Error;
        private RelayCommand _ClearCommand;
        private RelayCommand _ExportCommand;
        private RelayCommand _PrintCommand;
        /// <summary>
        /// GUID of the most recent batch request; batch events carrying any other GUID are ignored.
        /// </summary>
        private string _batchJOBGUID;
        private RelayCommand _BatchCommand;
        #endregion //Fields

        #region Constructors
        public AddressCheckerViewModel(IAddressCheckerView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger,
            IUserSecurityPermissions securityRegistry)
            : base(view, container, "Address Checker")
        {
            _eventaggregator = eventaggregator;
            _container = container;
            _logger = logger;
            _securityRegistry = securityRegistry;
            // The collections must exist before LoadCountryList and Clear run, because Clear reads
            // _States.Count and the Country setter clears and refills _States.
            _Statez = new List<State>();
            Countries = new List<Country>();
            States = new ObservableCollection<State>();
            Addresses = new ObservableCollection<VerifiedAddressItem>();
			
            // Countries must be loaded before Clear, which selects the US entry from _Countries.
            LoadCountryList();
            Clear();
            LoadSettings();

            // These subscriptions keep this instance reachable from the aggregator until Dispose
            // unsubscribes them.
            _eventaggregator.GetEvent<BatchItemProcessed>().Subscribe(BatchItemTracked);
            _eventaggregator.GetEvent<BatchComplete>().Subscribe(BatchComplete);

            // LoadSettings takes an optional string, so it fits the handler shape the
            // SettingsSaved subscription expects.
            _eventaggregator.GetEvent<SettingsSaved>().Subscribe(LoadSettings);
        }
		#endregion //Constructors

        #region Properties
        public Message Message
        {
            get { return message; }
            set
            {
                message = value;
                OnPropertyChanged("Message");
            }
        }
        /// <summary>
        /// The focus flags are only bound to the view; SearchCommand sets them to true to move or
        /// refresh focus in the bound fields.
        /// </summary>
        public bool Address1Focused
        {
            get
            { return _Address1Focused; }
            set
            {
                _Address1Focused = value;
                OnPropertyChanged("Address1Focused");
            }
        }
        public bool Address2Focused
        {
            get
            { return _Address2Focused; }
            set
            {
                _Address2Focused = value;
                OnPropertyChanged("Address2Focused");
            }
        }
        public bool CityFocused
        {
            get
            { return _CityFocused; }
            set
            {
                _CityFocused = value;
                OnPropertyChanged("CityFocused");
            }
        }
        public bool CountryFocused
        {
            get
            { return _CountryFocused; }
            set
            {
                _CountryFocused = value;
                OnPropertyChanged("CountryFocused");
            }
        }
        public bool StateFocused
        {
            get
            { return _StateFocused; }
            set
            {
                _StateFocused = value;
                OnPropertyChanged("StateFocused");
            }
        }
        public bool PostalCodeFocused
        {
            get
            { return _PostalCodeFocused; }
            set
            {
                _PostalCodeFocused = value;
                OnPropertyChanged("PostalCodeFocused");
            }
        }
        public bool ResidentialFocused
        {
            get
            { return _ResidentialFocused; }
            set
            {
                _ResidentialFocused = value;
                OnPropertyChanged("ResidentialFocused");
            }
        }
       
        /// <summary>
        /// Fills Countries with a placeholder row followed by the provider's countries, and caches
        /// every state in _Statez. Any failure, including a missing provider, is rethrown as a new
        /// Exception with the inner message appended, so the constructor fails.
        /// </summary>
        private void LoadCountryList()
        {
            try
            {

                Client.Infrastructure.DataProviders.ILocationProvider justQualifyLocations = _container.Resolve<Client.Infrastructure.DataProviders.ILocationProvider>();
                if (justQualifyLocations == null) throw new Exception("The Country or Territory provider is missing. Validate that the data provider is loaded in the framework.");
                List<Country> countryList = justQualifyLocations.Country_Get();
                countryList.OrderBy<Country, string>(k => k.Code);
                List<Country> list1 = new List<Country>();
                foreach (Country px in countryList)
                {
                    list1.Add(px);
                }
                // The placeholder has an empty Code, which Verify treats as no country chosen.
                list1.Insert(0, new Country() { Code = "", Name = "Select Country or Territory",ZipCityLookup = false });
                Countries = list1;
                _Statez = justQualifyLocations.State_Get();
            }
            catch (Exception E)
            {
                throw new Exception("The Country or Territory provider is missing. Validate that the data provider is loaded in the framework.\n\n" + E.Message.ToString());
            }
        
        }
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
        /// Resets the form to its starting state. Setting Country to the US entry runs
        /// LoadStateList, which rebuilds States and inserts the empty-code "Select" row. That row
        /// is then found with Single. Single throws if no entry, or more than one, matches its
        /// code.
        /// </summary>
        private void Clear()
        {
            Addres1Focused = false;
            if (_Countries.Count > 0)
            Country = _Countries.Single(k => k.Code == "US");
            Address1 = "";
            Address2 = "";
            City = "";
            PostalCode = "";
            if (_States.Count > 0) { 
                State = _States.Single(k => k.Code == "");
            }
            Addresses.Clear();
            BusinessName = "";
            Error = "";
           
            

            // Going from false to true here gives the view a fresh true value for the first
            // address field.
            Addres1Focused = true;
        }
        public ObservableCollection<VerifiedAddressItem> Addresses
        {
            get { return _Addresses; }
            set
            {
                _Addresses = value;
                OnPropertyChanged("Addresses");
            }
        }
        public String BusinessName
        {
            get { return _BusinessName; }
            set
            {
                _BusinessName = value;
                OnPropertyChanged("BusinessName");
            }
        }
        public bool Addres1Focused
        {
            get
            { return _Addres1Focused; }
            set
            {
                _Addres1Focused = value;
                OnPropertyChanged("Addres1Focused");
            }
        }
        public State State
        {
            get { return _State; }
            set
            {
                _State = value;
                OnPropertyChanged("State");
            }
        }
        /// <summary>
        /// Setting a non-null country assigns _Country first and then calls LoadStateList, which
        /// reads _Country; changing that order would filter states by the previous country.
        /// </summary>
        public Country Country
        {
            get
            {
                return _Country;
            }
            set
            {
                _Country = value;
                OnPropertyChanged("Country");

                if (value != null)
                {
                    LoadStateList(value.Code);
                }
            }
        }
        public String PostalCode
        {
            get { return _PostalCode; }
            set
            {
                _PostalCode = value;
                OnPropertyChanged("PostalCode");
            }
        }
        public String City
        {
            get { return _City; }
            set
            {
                _City = value;
                OnPropertyChanged("City");
            }
        }
        public String Address2
        {
            get { return _Address2; }
            set
            {
                _Address2 = value;
                OnPropertyChanged("Address2");
            }
        }
		  public String Address1
        {
            get { return _Address1; }
            set
            {
                _Address1 = value;
                OnPropertyChanged("Address1");
            }
        }
        /// <summary>
        /// Free-text state used in place of State.Code only while StateTextBox is true.
        /// </summary>
        public String StateCode
        {
            get { return _StateCode; }
            set
            {
                _StateCode = value;
                OnPropertyChanged("StateCode");
            }
        }
        public ObservableCollection<State> States
        {
            get { return _States; }
            set
            {
                _States = value;
                OnPropertyChanged("States");
            }
        }

        public bool StateTextBox
        {
            get { return _StateTextBox; }
            set
            {
                _StateTextBox = value;
                OnPropertyChanged("StateTextBox");
            }
        }
        /// <summary>
        /// Rebuilds States from _Statez for the current _Country, sorted by Code. For example, a
        /// country with states "TX" and "CA" yields Select, CA, TX, with Select selected and the
        /// state text box hidden. A country with no cached states leaves States empty and shows an
        /// editable text box instead.
        /// </summary>
        private void LoadStateList(String code)
        {
            _States.Clear();
            foreach (State px in _Statez.Where(k=> k.CountryCode == _Country.Code).OrderBy<State, string>(k => k.Code))
            {
                _States.Add(px);

            }
            
            // The "Select" row is added only when real states exist, so the count test below still
            // reflects the provider's states alone.
            if (_States.Count > 0)
            {
                State px2 = new State() { Code = "", Name = "Select" };
                _States.Insert(0, px2);
                State = px2;
            }

            if (_States.Count == 0)
            {
                StateTextBox = true;
                StateEditable = true;
            }
            else
            {
                StateEditable = false;
                StateTextBox = false;
            }

        }

        public bool Residential
        {
            get { return _Residential; }
            set
            {
                _Residential = value;
                OnPropertyChanged("Residential");
            }
        }

        public bool StateEditable
        {
            get { return _StateEditable; }
            set
            {
                _StateEditable = value;
                OnPropertyChanged("StateEditable");
            }
        }
        #endregion //Properties

        #region Methods
        /// <summary>
        /// Chooses a settings level and name. With no ISettingsContext registered, it uses the
        /// machine level and Environment.MachineName; otherwise it uses the context's level with
        /// its machine or user name. The trailing string matches the SettingsSaved subscription.
        /// </summary>
        private void LoadSettings(String s="")
        {
            SettingsImplementationLevel level = SettingsImplementationLevel.Default;
            string name = "";

            ISettingsContext settingsCtx = _container.Resolve<ISettingsContext>();
            if (settingsCtx == null)
            {
                level = SettingsImplementationLevel.Machine;
                name = Environment.MachineName;
            }
            else
            {
                level = settingsCtx.ImplementationLevel;
                if (settingsCtx.ImplementationLevel == SettingsImplementationLevel.Machine)
                    name = settingsCtx.MachineName;
                else if (settingsCtx.ImplementationLevel == SettingsImplementationLevel.User)
                    name = settingsCtx.UserName;
            }
        }
        #endregion //Methods

        #region ICommand Members
        public ICommand SearchCommand
        {
            get
            {
                if (_SearchCommand == null)
                {
                    // Flow: check the form, clear results, resolve the transaction store and the
                    // ICheckAddress provider, build an Address, open a status dialog keyed by
                    // _processID, then run the check on a BackgroundWorker. Each missing piece
                    // publishes a message and returns before the dialog opens.
                    _SearchCommand = new RelayCommand(param =>
                    {
                        try
                        {
                            // Address1Focused is set to false first so that the later true
                            // assignment is a change from false.
                            Address1Focused = false;
                           
                            Address1Focused = true;
                            Address2Focused = true;
                            CityFocused = true;
                            CountryFocused = true;
                            StateFocused = true;
                            PostalCodeFocused = true;
                            ResidentialFocused = true;
                            Address1Focused = true;
                            String Messagez = Verify();
                            // Verify returns an empty string when nothing is missing, so any text
                            // here blocks the search.
                            if (Messagez.Length > 0)
                            {
                                Message = new PriraVik.Client.Infrastructure.Message();
                                Message.Title = "Missing Address Information";
                                Message.MessageContents = Messagez;
                                _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(Message);

                                return;
                            }

                            
                        
                            // A new process GUID per search ties this run's status dialog open and
                            // close events together.
                            _processID = Guid.NewGuid().ToString();
                            if (Addresses == null) Addresses = new ObservableCollection<VerifiedAddressItem>();
                            Addresses.Clear();
                            ITransactionStore service1 = _container.Resolve<ITransactionStore>();
                            
                            if (service1 == null)
                            {

                                Message = new PriraVik.Client.Infrastructure.Message();
                                Message.Title = "Transaction Store Missing";
                                Message.MessageContents = "The Transaction Store is missing, please verify the module is in the framework.";
                                _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(Message);
                                return;
                            }



                            ICheckAddress checkService = (ICheckAddress)service1.ResolveTransacationProvider(typeof(ICheckAddress));
                            if (checkService == null)
                            {

                                Message = new PriraVik.Client.Infrastructure.Message();
                                Message.Title = "Address Checker";
                                Message.MessageContents = "The address checker is missing, please verify the module is in the framework.";
                                _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(Message);
                                return;
                            }

                           
                            Address address = new Address();
                            address.Address1 = Address1;
                            address.Address2 = Address2;
                            address.City = City;
                            address.Country = Country.Code;
                            
                            address.ID = Guid.NewGuid().ToString();
                            address.PostalCode = PostalCode;
                            address.Residential = Residential;
                            // A country without listed states takes its state from the free-text
                            // StateCode; otherwise it takes the selected State's code, which is
                            // empty while "Select" is chosen.
                            if (StateTextBox)
                                address.State = StateCode; 
                            else address.State = State.Code;

                           
                            address.Company = BusinessName;
                             
                            // display our status dialog before we start the process
                            OpenStatusEvent cstatus = new OpenStatusEvent();
                            cstatus.AllowCancel = false;
                            cstatus.JobGUID = _processID;
                            cstatus.Message = "Checking Address";
                            cstatus.Title = "Checking Address";
                            _eventaggregator.GetEvent<StatusDialogOpen>().Publish(cstatus);

                            // Fixed en-US TextInfo so ToTitleCase gives the same casing of change
                            // lines whatever the current culture is.
                            TextInfo info = new CultureInfo("en-US", false).TextInfo;
                            // Holds ChangesDisplay texts already added, so suggestions that share
                            // the same change text list it only once.
                            List<String> added = new List<string>();
                            BackgroundWorker br = new BackgroundWorker();
                            br.WorkerReportsProgress = true;
                            br.WorkerSupportsCancellation = true;
                            AddressVerificationReply reply = new AddressVerificationReply();
                            // Only the provider call runs off the UI thread; the result is written
                            // to the captured reply variable and read in RunWorkerCompleted.
                            br.DoWork += (s, args) =>
                            {
                                reply = checkService.CheckAddress(address, AddressVerificationMatchType.Exact, AddressVerificationMatchType.Exact, _container, _logger, _eventaggregator, _processID);

                              
                            };
                            string changes = "";
                            
                            // BackgroundWorker raises this on the synchronization context captured
                            // by RunWorkerAsync, so when the command runs on the UI thread,
                            // Addresses and Error can be changed here directly.
                            br.RunWorkerCompleted += (s,args) =>
                            {
                                // An exception thrown inside DoWork arrives here as args.Error
                                // rather than reaching the catch block below.
                                if (args.Error != null)
                                {
                                    Error = "Error\n" + args.Error.Message;
                                }
                                else if (reply.Error)
                                {
                                    Error = "Error\n" + reply.NotificationsToString;

                                }
                                else
                               { 
                                   // Provider notifications are shown first, but a non-empty
                                   // change list below replaces them in Error.
                                   if (reply.NotificationsToString != null && reply.NotificationsToString.Length > 0) Error = reply.NotificationsToString;
                                foreach (AddressVerificationAddress suggested in reply.Addresses)
                                {
                                    Models.VerifiedAddress verified = new Models.VerifiedAddress();
                                    verified.Address1 = suggested.address1;
                                    verified.Address2 = suggested.address2;
                                    verified.ChangesMade = suggested.changesMade;
                                    verified.Company = BusinessName;
                               
                                    verified.City = suggested.city;
                                    verified.Country = suggested.country;
                                    verified.DeliveryPointValidation = suggested.deliveryPointValidation;

                            
                                    // Every suggestion shares the ID of the submitted address and
                                    // keeps the original field values beside the suggested ones,
                                    // so both can be shown or exported together.
                                    verified.ID = address.ID;
                                    verified.InsufficientData = suggested.InsufficientData;
                                    verified.OnlyNormalized = suggested.OnlyNormalized;
                                    verified.OriginalAddress1 = address.Address1;
                                    verified.OriginalAddress2 = address.Address2;
                                    verified.OriginalCity = address.City;
                                    verified.OriginalCountry = address.Country;
                                    verified.OriginalResidential = address.Residential;
                                    verified.OriginalState = address.State;
                                    verified.OriginalZip = address.PostalCode;
                            
                                    verified.ResidentialStatus = suggested.residentialStatus;
                                    verified.Score = suggested.Score;
                                    verified.State = suggested.state;
                                    verified.Zip = suggested.zip;
                                    // Single checks give every item index 0; only batch results
                                    // carry real indexes.
                                    Addresses.Add(new VerifiedAddressItem(verified, 0));

                                    if (suggested.ChangesDisplay != null && !added.Contains(suggested.ChangesDisplay))
                                    {
                                        added.Add(suggested.ChangesDisplay);
                                        // Each change line is trimmed, lowercased and title-cased;
                                        // for example "  ZIP CODE CHANGED" becomes "Zip Code
                                        // Changed". Empty lines from consecutive newlines are
                                        // dropped.
                                        String[] bl = suggested.ChangesDisplay.Split(new String[] { "\n" }, StringSplitOptions.RemoveEmptyEntries);
                                        foreach (String s1 in bl)
                                        {
                                            String s2 = s1.Trim().ToLower();
                                            s2 = info.ToTitleCase(s2);
                                              changes = changes + s2 + "\n";
                                        }
                                    }

                                }
                                if (changes.Length > 0)
                                {
                                    // Example: change lines "Zip Added" and "City Changed" give
                                    // Error the confirmation sentence followed by those two lines,
                                    // each ending in a newline.
                                    changes = "Please confirm the address with the recipient prior to shipping.\n" + changes;
                                    Error = changes;
                                }
                               
                           

                                
                             }
                                // Runs on every outcome, including errors, so the status dialog
                                // opened for _processID is always closed after the worker
                                // finishes.
                                StatusCancel cancel = new StatusCancel();
                                cancel.JobGUID = this._processID;
                                _eventaggregator.GetEvent<StatusDialogCanceled>().Publish(cancel);
                            };

                            br.RunWorkerAsync();

                            
                        }
                        catch (Exception E)
                        {
                            // Catches only failures before the worker starts, such as a provider
                            // lookup throwing; failures inside the worker are handled in
                            // RunWorkerCompleted.
                            Message errorMessage = new PriraVik.Client.Infrastructure.Message();
                            errorMessage.Title = "Address Checker  Error";
                            errorMessage.MessageContents = "Address Checker  Error.\n" + E.Message.ToString();
                            _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(errorMessage);
                        }
                    }, param => true);
                }
                return _SearchCommand;
            }
        }
        public String Error
        {
            get { return _Error; }
            set
            {
                _Error = value;
                OnPropertyChanged("Error");
            }
        }
        /// <summary>
        /// Turns null address fields into empty strings, which also raises their change
        /// notifications, then returns one line per problem. For example, both address lines empty
        /// and the placeholder country chosen gives two lines; a valid form gives "".
        /// </summary>
        public String Verify()
        {
            if (Address1 == null) Address1 = "";
            if (Address2 == null) Address2 = "";
            if (City == null) City = "";
            if (PostalCode == null) PostalCode = "";
            String Messagez = "";
            if ((Address1 == "") && (Address2 == "")) Messagez = Messagez + "Address 1 or 2 must be populated.\n";
            // The placeholder country inserted by LoadCountryList has an empty code, so leaving it
            // selected fails this check.
            if ((Country.Code == "")) Messagez = Messagez + "Country or Territory must be populated.\n";
            return Messagez;

        }

        public ICommand ClearCommand
        {
            get
            {
                if (_ClearCommand == null)
                {
                    _ClearCommand = new RelayCommand(param =>
                    {
                        Clear();


                    }, param => true);
                }
                return _ClearCommand;
            }
        }


        public ICommand ExportCommand
        {
            get
            {
                if (_ExportCommand == null)
                {
                    // Publishes the wrapped VerifiedAddress of each row as a collection export.
                    // The event's single-item and data-table fields are set to null, so the
                    // handler uses ItemsToExport.
                    _ExportCommand = new RelayCommand(param =>
                    {
                        List<Object> obj = new List<Object>();
                        foreach (VerifiedAddressItem o in Addresses)
                        {
                            obj.Add(o.Address);
                        }
                        ExportEvent be = new ExportEvent();
                        be.DataTableToExport = null;
                        be.ExportObjectType = PriraVik.Client.Infrastructure.Events.ExportEvent.ExportTypes.ExportCollection;
                        be.ExportType = typeof(VerifiedAddress);
                        be.ItemsToExport = obj;
                        be.ItemToExport = null;
                        _eventaggregator.GetEvent<ExportRequested>().Publish(be);


                    }, param => true);
                }
                return _ExportCommand;
            }
        }
        public ICommand PrintCommand
        {
            get
            {
                if (_PrintCommand == null)
                {
                    // Same collection as ExportCommand, sent as a print request of collection
                    // type.
                    _PrintCommand = new RelayCommand(param =>
                    {

                        PrintEvent be = new PrintEvent();
                        be.DataTableToExport = null;
                        List<Object> obj = new List<Object>();
                        foreach (VerifiedAddressItem o in Addresses)
                        {
                            obj.Add(o.Address);
                        }
                        be.ExportType = typeof(VerifiedAddress);
                        be.ItemToExport = null;
                        be.ItemsToExport = obj;
                        be.PrintObjectType = PriraVik.Client.Infrastructure.Events.PrintEvent.PrintTypes.PrintCollection;
                        _eventaggregator.GetEvent<PrintRequested>().Publish(be);

                    }, param => true);
                }
                return _PrintCommand;
            }
        }
         public ICommand BatchCommand
        {
            get
            {
                if (_BatchCommand == null)
                {
                    _BatchCommand = new RelayCommand(param =>
                    {

                        // Clear empties Addresses first, so only results from the new batch job
                        // are shown.
                        Clear();
                        BatchRequestEvent be = new BatchRequestEvent();
                        // The fixed grouping id is passed unchanged to the batch options screen
                        // with the request.
                        be.BatchGroupingId = "AddressVerificationGroup_F2E0E2DB-6F31-4543-9E02-CF40AF6584AF";
                       
                       
                        // Stored before publishing so that BatchItemProcessed and BatchComplete
                        // events for this job pass the GUID checks.
                        _batchJOBGUID = Guid.NewGuid().ToString();
                        be.JobGUID = _batchJOBGUID;
                        _eventaggregator.GetEvent<ViewBatchOptionsRequested>().Publish(be);

                    }, param => true);
                }
                return _BatchCommand;
            }
        }

         /// <summary>
         /// Once the matching job finishes, Addresses is rebuilt in order of each item's Index,
         /// since batch items may be added in the order they finish.
         /// </summary>
         private void BatchComplete(BatchCompleteEventArgs e)
         {
             if (e.JobID == _batchJOBGUID)
             {
                 // ToList copies the items before Clear. The deferred OrderBy therefore still
                 // enumerates every item in the loop; it would read the emptied collection without
                 // the copy. OrderBy is stable, so items with equal Index keep their arrival
                 // order.
                 var list = Addresses.ToList().OrderBy(k => k.Index);
                 Addresses.Clear();
                 foreach(VerifiedAddressItem r in list)
                 {
                     Addresses.Add(r);
                 }

             }
         }

        /// <summary>
        /// Adds batch results for the current job. The output is used only when its runtime type is
        /// exactly List&lt;VerifiedAddress&gt;; other output types are skipped.
        /// </summary>
        private void BatchItemTracked(BatchReply r)
        {
            if (r.BatchGUID == _batchJOBGUID )
            {
                var list = new List<VerifiedAddress>();
                Type T = list.GetType();
               if ( r.Output.GetType() == T)
               {
                   List<VerifiedAddress> outputs = (List<VerifiedAddress>)r.Output;

                   foreach (VerifiedAddress item in outputs)
                   {
                       

                       // Each add is marshalled synchronously onto the application's UI
                       // dispatcher, so the bound collection changes only on the UI thread
                       // wherever this event is raised. Each row is tagged with the reply's Index
                       // for the final sort in BatchComplete.
                       System.Windows.Application.Current.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal,
                                                  new Action(
                                                     delegate()
                                                     {
                                                         Addresses.Add(new VerifiedAddressItem(item, r.Index));
                                                     }
                                                    ));
                    
          
                   }

               }

            }
        }
        #region IDisposable Members

        /// <summary>
        /// Removes the three subscriptions made in the constructor, so the aggregator no longer
        /// calls this instance, and then empties the cached lists.
        /// </summary>
        public void Dispose()
        {
            _eventaggregator.GetEvent<BatchItemProcessed>().Unsubscribe(BatchItemTracked);
            _eventaggregator.GetEvent<BatchComplete>().Unsubscribe(BatchComplete);
            _eventaggregator.GetEvent<SettingsSaved>().Unsubscribe(LoadSettings);	

            if (States != null) States.Clear();
            if (Countries != null) Countries.Clear();
            if (Addresses != null) Addresses.Clear();
            if (_Statez != null) _Statez.Clear();
    
        }

        #endregion

        #endregion //ICommand Members
    }
}
