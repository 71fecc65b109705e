/*
 * Backs a popup that searches an address book and hands chosen addresses to another screen through
 * published events. A search builds one criterion from the chosen field, operator and trimmed
 * text. It runs the provider on a worker task while a status dialog is open, filters the results
 * by country for some address types, and puts them into Addresses on the UI dispatcher. Searches
 * start from SearchCommand or from setting AddressType, and Sender searches run only while
 * LoadAddressBookOnStart is true. ShipCommand sends one address, reloaded in full when it has a
 * database id. AddAllCommand sends the whole result list, but only when every entry falls on the
 * same side of CountryCode; the requesting module and screen ids are copied into each payload.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Authentication;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.BusinessObjects.Enums;
using PriraVik.Languages.Resources;
using Microsoft.Practices.Prism.Events;
using Unity;
using PELVAVIO.Shipping.BusinessObjects;
using PELVAVIO.Shipping.BusinessObjects.Enums;
using PELVAVIO.Shipping.BusinessObjects.Events;
using Address = PriraVik.BusinessObjects.Address;
using AddressSearchType = PriraVik.BusinessObjects.AddressSearchType;
using PELVAVIOAddressTypes = PriraVik.BusinessObjects.Enums.PELVAVIOAddressTypes;
using AddressBookItem = PriraVik.BusinessObjects.AddressBookItem;
using SearchQualifier = PELVAVIO.Shipping.BusinessObjects.SearchQualifier;
using AddressSearchCriteria = PriraVik.BusinessObjects.AddressSearchCriteria;
using PELVAVIO.Shipping.BusinessObjects.Models;
using PELVAVIO.Shipping.Database.GUI.Views;
using Unity;

namespace PELVAVIO.Shipping.Database.GUI.ViewModels
{
    /// <summary>
    /// Holds the search inputs, the result list and the commands the popup view binds to; the base
    /// class receives the view, the container, a localized title, a name and a closed starting
    /// window state.
    /// </summary>
    public class PELVAVIOAddressesLookupPopupViewModel : PopupViewModelBase, ITNTAddressesLookupPopupViewModel
    {        
        #region events/fields

        /// <summary>
        /// Starts as Receiver. Setting AddressType through the property, rather than this
        /// field, also starts a search.
        /// </summary>
        private PELVAVIOAddressTypes _AddressType = PELVAVIOAddressTypes.Receiver;
        /// <summary>
        /// Ids of the module and screen that asked for the lookup, copied into every payload that
        /// ShipCommand and AddAllAddresses publish.
        /// </summary>
        private string _RequestingScreenGUID;
        private string _RequestingModuleGUID;
        private IEventAggregator _EventAggregator = null;
        private IUnityContainer _Container = null;
        private ILogger _Logger = null;
        private IUserSecurityPermissions _SecurityRegistry = null;
        private List<EnumListItem> _SearchTypes;
        private List<EnumListItem> _SearchQualifiers;
        private SearchQualifier _SearchQualifier;
        private AddressSearchType _SearchType;
        private string _SearchValue;
        /// <summary>
        /// Result list of the latest search; each search replaces it as a whole, which is what
        /// raises the change notification, since a List raises no item events of its own.
        /// </summary>
        private List<AddressBookItem> _Addresses;

        private ObservableCollection<AddressBookItem> _Addressses;
        private string _AddressAddedText;

        /// <summary>
        /// Gate for Sender searches: LoadAddressBook returns before doing anything for the Sender
        /// type while this is false, and it starts false.
        /// </summary>
        private bool _LoadAddressBookOnStart = false;

        /// <summary>
        /// When true, searches for the Sender or HubAirport type keep only results whose country is
        /// "GB", and this rule is checked before the CountryCode filter.
        /// </summary>
        private bool _IsSenderUKNational;
        /// <summary>
        /// Country compared with each result: it filters Depot and HubAirport searches when not
        /// empty, and AddAllAddresses uses it to check that every address falls on the same side of
        /// it.
        /// </summary>
        private string _CountryCode;
        private bool _BoolSearchField;
        private bool _TextSearchField;

        private List<PELVAVIOAddressTypes> _AddressTypes;
        private string _InitialLoadNotPopulated = "InitalLoadNotPopulated";

        RelayCommand _SearchCommand;
        
        /// <summary>
        /// Chooses which event ShipCommand publishes and, when true, makes the popup close after a
        /// ship even in a group shipment.
        /// </summary>
        private bool _IsReturns;

        private new bool _IsGroupShipment;

        private bool _ShowCloseButton;

        #endregion

        #region ctor
        /// <summary>
        /// Fills the option lists and defaults first, then lets the profile override them, so
        /// ApplyAddressBookProfile sees the trimmed operator list; no search runs here because the
        /// address type lives in its field and is never set through the property.
        /// </summary>
        public PELVAVIOAddressesLookupPopupViewModel(ITNTAddressesLookupPopupView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry) : base(view, container, PriraVik.Languages.Resources.PELVAVIODatabaseProvider.SearchPELVAVIOAddresses, "Shell", "PELVAVIOAddressesLookupFormMagicName", PopupWindowState.Closed)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
            Addresses = new List<AddressBookItem>();
            Addressses = new ObservableCollection<AddressBookItem>();
            SearchTypes = GetAllowedEnumList(typeof(AddressSearchType));
            SearchQualifiers = GetAllowedEnumList(typeof(SearchQualifier));
            // The address book searches have no "does not contain" (ToCriteriaQualifier).
            SearchQualifiers.RemoveAll(k => SearchQualifier.NotContains.Equals(k.Value));
            // Defaults before the profile is read: a name search that starts with an empty value.
            // Setting SearchType here runs its setter, which also shows the text input and hides
            // the boolean one.
            SearchQualifier = SearchQualifier.StartsWith;
            SearchType = AddressSearchType.Name;
            SearchValue = "";
            AddressTypes = new List<PELVAVIOAddressTypes>();
            AddressTypes.Add(PELVAVIOAddressTypes.NONE);
            AddressTypes.Add(PELVAVIOAddressTypes.Receiver);
            AddressTypes.Add(PELVAVIOAddressTypes.Sender);
            AddressTypes.Add(PELVAVIOAddressTypes.Depot);
            AddressTypes.Add(PELVAVIOAddressTypes.HubAirport);
            ApplyAddressBookProfile();
            SetAddressAddedText();         
        }

        /// <summary>
        /// Builds the status line shown after one address is shipped in a group shipment: for ID 42
        /// and company X the text is "42 - X" followed at once by the localized added-to-receivers
        /// text, with no separator put in between. With no address it clears the line.
        /// </summary>
        private void SetAddressAddedText(AddressBookItem address = null)
        {
            if (address != null)
                AddressAddedText = address.ID + " - " + address.Address.Company + PriraVik.Languages.Resources.Resources.AddedToReceiverList;
            else
                AddressAddedText = "";
        }

        public string AddressAddedText
        {
            get
            {
                return _AddressAddedText;
            }

            set
            {
                _AddressAddedText = value;
                OnPropertyChanged("AddressAddedText");
            }
        }

        public bool LoadAddressBookOnStart
        {
            get { return _LoadAddressBookOnStart; }
            set
            {
                _LoadAddressBookOnStart = value;
                OnPropertyChanged("LoadAddressBookOnStart");
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Overrides the default search field and operator only when the profile item is enabled
        /// and its text parses as the enum, the operator only where the lookup offers it. An
        /// unparsable or unoffered value leaves the current default in place.
        /// </summary>
        private void ApplyAddressBookProfile()
        {
            var profilesettings = _Container.Resolve<IProfileSettingsService>();

            // Each setting counts only when its profile item is enabled, and the field and the
            // operator are checked apart, so one can apply without the other.
            if (profilesettings.ProfileItemEnabled(SettingsKeys.AddressBook_DefaultSearchField))
            {
                AddressSearchType s = AddressSearchType.Name;
                // Enum.TryParse in this form is case-sensitive and also accepts numeric text; when
                // it fails, SearchType keeps whatever value it already had.
                if(Enum.TryParse(profilesettings.ProfileGetString(SettingsKeys.AddressBook_DefaultSearchField), out s))
                {
                    SearchType = s;
                }   
            }

            if (profilesettings.ProfileItemEnabled(SettingsKeys.AddressBook_DefaultOperator))
            {
                SearchQualifier so = SearchQualifier.StartsWith;
                // The Exists check stops a stored NotContains from being applied: it parses, but
                // the constructor removed it from the offered list, so StartsWith stays.
                if (Enum.TryParse(profilesettings.ProfileGetString(SettingsKeys.AddressBook_DefaultOperator), out so) && SearchQualifiers.Exists(k => so.Equals(k.Value)))
                {
                    SearchQualifier = so;
                }
            }
        }

        public bool IsSenderUKNational
        {
            get { return _IsSenderUKNational; }
            set
            {
                _IsSenderUKNational = value;
                OnPropertyChanged("IsSenderUKNational");
            }
        }

        public string CountryCode
        {
            get { return _CountryCode; }
            set
            {
                _CountryCode = value;
                OnPropertyChanged("CountryCode");
            }
        }

        public SearchQualifier SearchQualifier
        {
            get
            { return _SearchQualifier; }
            set
            {
                _SearchQualifier = value;
                OnPropertyChanged("SearchQualifier");
            }
        }

        public AddressSearchType SearchType
        {
            get
            {
                return _SearchType;
            }
            set
            {
                _SearchType = value;
                OnPropertyChanged("SearchType");
                // Every change of field resets the input to the text box, and a value that is
                // exactly "Yes", "No" or "All" is cleared, so such a value is not carried into the
                // new field as search text.
                BoolSearchField = false;
                TextSearchField = true;
                if (SearchValue == "Yes" || SearchValue == "No" || SearchValue == "All") { SearchValue = ""; }
            }
        }

        public bool BoolSearchField
        {
            get
            {
                return _BoolSearchField;
            }
            set
            {
                _BoolSearchField = value;
                OnPropertyChanged("BoolSearchField");
            }
        }

        public bool TextSearchField
        {
            get
            {
                return _TextSearchField;
            }
            set
            {
                _TextSearchField = value;
                OnPropertyChanged("TextSearchField");
            }
        }

        public string SearchValue
        {
            get
            {
                return _SearchValue;
            }
            set
            {
                _SearchValue = value;
                OnPropertyChanged("SearchValue");
            }
        }

        public List<AddressBookItem> Addresses
        {
            get
            {
                return _Addresses;
            }
            set
            {
                _Addresses = value;
                OnPropertyChanged("Addresses");
            }
        }

        public string RequestingModuleGUID
        {
            get
            {
                return _RequestingModuleGUID;
            }
            set
            {
                _RequestingModuleGUID = value;
                OnPropertyChanged("RequestingModuleGUID");
            }
        }

        public string RequestingScreenGUID
        {
            get
            {
                return _RequestingScreenGUID;
            }
            set
            {
                _RequestingScreenGUID = value;
                OnPropertyChanged("RequestingScreenGUID");
            }
        }

        public List<EnumListItem> SearchQualifiers
        {
            get
            {
                return _SearchQualifiers;
            }
            set
            {
                _SearchQualifiers = value;
                OnPropertyChanged("SearchQualifiers");
            }
        }

        public List<EnumListItem> SearchTypes
        {
            get
            {
                return _SearchTypes;
            }
            set
            {
                _SearchTypes = value;
                OnPropertyChanged("SearchTypes");
            }
        }

        public ObservableCollection<AddressBookItem> Addressses
        {
            get
            {
                return _Addressses;
            }
            set
            {
                _Addressses = value;
                OnPropertyChanged("Addressses");
            }
        }

        public List<PELVAVIOAddressTypes> AddressTypes
        {
            get
            {
                return _AddressTypes;
            }
            set
            {
                _AddressTypes = value;
                OnPropertyChanged("AddressTypes");
            }
        }

        public PELVAVIOAddressTypes AddressType
        {
            get
            {
                return _AddressType;
            }
            set
            {
                _AddressType = value;
                OnPropertyChanged("AddressType");
                // Setting the type starts a search at once, provided the base class's Container is
                // set; a Sender search still stops early unless LoadAddressBookOnStart is true.
                // ShowCloseButton is recomputed only when IsGroupShipment is set, so it reflects
                // the AddressType in force at that moment.
                if (Container != null)
                    LoadAddressBook(value);
            }
        }

        #endregion

        #region Private Methods/Property change

        /// <summary>
        /// Builds results synchronously from the shared address book lookup list instead of the
        /// provider: each entry's Code becomes both the item and address ID, its ID becomes
        /// DatabaseID, and the account number is empty. Nothing changes when the shared book or its
        /// list is null; otherwise Addresses is replaced with the matches sorted by ID.
        /// </summary>
        private void LoadInitalDatabase()
        {
            List<AddressBookItem> addresses = new List<AddressBookItem>();
            var addressbook = _Container.Resolve<ISharedAddressBook>();
            if (addressbook != null)
            {
                if (addressbook.Addresses != null)
                {
                    foreach (AdressBookLookupItem a in addressbook.Addresses)
                    {
                        AddressBookItem address = new AddressBookItem
                        {
                            AccountNumber = "",
                            DatabaseID = a.ID,
                            ID = a.Code,
                            Address = new Address
                            {
                                Address1 = a.Address1,
                                ID = a.Code,
                                City = a.City,
                                Company = a.Company,
                                Contact = a.Contact,
                                Country = a.Country,
                                PostalCode = a.PostalCode,
                                State = a.State
                            }
                        };


                        // Depot and HubAirport entries must match both the chosen type, read from
                        // the lookup entry, and CountryCode exactly.
                        if (AddressType == PELVAVIOAddressTypes.HubAirport || AddressType == PELVAVIOAddressTypes.Depot)
                        {
                            if (a.PELVAVIOAddressType == AddressType && address.Address.Country == CountryCode)
                                addresses.Add(address);
                        }
                        else
                        {
                            // Any other type passes an entry when the types match, and NONE passes
                            // every entry.
                            if ((address.PELVAVIOAddressType == AddressType || AddressType == PELVAVIOAddressTypes.NONE))
                                addresses.Add(address);
                        }
                    }

                    Addresses = addresses.OrderBy(k => k.ID).ToList();
                }
            }
        }

        #endregion

        #region ICommands
        /// <summary>
        /// Created on first read and kept, so the view always binds the same command; it can always
        /// run, and it reruns the search for the current AddressType with the current field,
        /// operator and text.
        /// </summary>
        public ICommand SearchCommand
        {
            get
            {
                if (_SearchCommand == null)
                {
                    _SearchCommand = new RelayCommand(param =>
                    {
                        LoadAddressBook(AddressType);
                    },
                    param => true);
                }

                return _SearchCommand;
            }
        }

        public bool IsReturns
        {
            get { return _IsReturns; }
            set
            {
                _IsReturns = value;
                OnPropertyChanged("IsReturns");
            }
        }
        
        public new bool IsGroupShipment
        {
            get { return _IsGroupShipment; }
            set
            {
                _IsGroupShipment = value;
                // Recomputed before the notification, so the view sees the close button state that
                // goes with the new value.
                SetCloseButton();
                OnPropertyChanged("IsGroupShipment");
            }
        }

        public bool ShowCloseButton
        {
            get
            {
                return _ShowCloseButton;
            }
            set
            {
                _ShowCloseButton = value;
                OnPropertyChanged("ShowCloseButton");
            }
        }

        /// <summary>
        /// The close button shows only for a group shipment while the type is Sender, and every
        /// other combination hides it; for example, IsGroupShipment true with type Receiver gives
        /// false.
        /// </summary>
        private void SetCloseButton()
        {
            var t =  IsGroupShipment && AddressType == PELVAVIOAddressTypes.Sender ? ShowCloseButton = true : ShowCloseButton = false;
        }

        RelayCommand _CloseCommand;
        public ICommand CloseCommand
        {
            get
            {
                if (_CloseCommand == null)
                {
                    _CloseCommand = new RelayCommand(param =>
                    {
                        WindowState = PopupWindowState.Closed;
                    },
                    param => true);
                }

                return _CloseCommand;
            }
        }

        RelayCommand _ShipCommand;
        public ICommand ShipCommand
        {
            get
            {
                if (_ShipCommand == null)
                {
                    _ShipCommand = new RelayCommand(param =>
                    {
                        // Parameters that are not an AddressBookItem are ignored without any
                        // message.
                        if (param is AddressBookItem)
                        {                            
                            PELVAVIOAddressesSearchSendToScreenPayload payload = new PELVAVIOAddressesSearchSendToScreenPayload();
                            payload.Address = (AddressBookItem)param;
                            
                            // The provider is needed both for the reload and to publish at all:
                            // when it resolves to null, nothing is sent and an error message is
                            // shown instead.
                            var provider = _Container.Resolve<IAdddressBookProvider2>();
                            if (provider != null)
                            {
                                // An item with a database id above zero is replaced by the
                                // provider's full record for that id, cast to int, so the screen
                                // gets the stored address rather than the row as listed; an id of
                                // 0 or less sends the listed item unchanged.
                                if (payload.Address.DatabaseID > 0)
                                {
                                    payload.Address = provider.Get((int)payload.Address.DatabaseID);
                                }
                                
                                payload.ModuleGUID = _RequestingModuleGUID;
                                payload.ScreenID = _RequestingScreenGUID;

                                // IsReturns picks which of two events carries the payload.
                                if(IsReturns)
                                    _EventAggregator.GetEvent<PELVAVIOAddressesSendAddressToReturnsScreen>().Publish(payload);
                                else
                                    _EventAggregator.GetEvent<PELVAVIOAddressesSendAddressToScreen>().Publish(payload);
                                // In a group shipment that is not a return, shipping a Sender
                                // keeps the popup open and the status line names the address just
                                // sent; every other case closes the popup after publishing.
                                if ((IsGroupShipment && !IsReturns) && AddressType == PELVAVIOAddressTypes.Sender)
                                {
                                    SetAddressAddedText(payload.Address);
                                }
                                    
                                else
                                    WindowState = PopupWindowState.Closed;
                            } else
                            {
                                Message message = new Message();
                                
                                message.Title = PriraVik.Languages.Resources.Resources.Error;
                                message.MessageContents = PriraVik.Languages.Resources.Resources.DataProviderMissing;
                                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(message);
                            }                            
                        }
                    },
                    param => true);
                }

                return _ShipCommand;
            }
        }

        RelayCommand _AddAllCommand;
        public ICommand AddAllCommand
        {
            get
            {
                if (_AddAllCommand == null)
                {
                    _AddAllCommand = new RelayCommand(param =>
                    {
                        AddAllAddresses();
                    },
                    param => true);
                }

                return _AddAllCommand;
            }
        }

        /// <summary>
        /// Sends every result in one payload, but only when all of them are on the same side of
        /// CountryCode, either all equal to it or all different, as set by the first entry. For
        /// CountryCode "GB" and countries GB, GB, FR the loop stops at FR and an error is shown.
        /// For FR, DE both differ, so 2 addresses go out and the text reads 2 followed by the
        /// localized text.
        /// </summary>
        private void AddAllAddresses()
        {
            // Set first, and it stays in place when there are no results, because the rest is
            // skipped for a null or empty list.
            AddressAddedText = PriraVik.Languages.Resources.Resources.AddingAllAddresses;
            if (Addresses != null && Addresses.Count > 0)
            {
                bool ValidCountry = false;
                var firstItemCountry = Addresses[0].Address.Country;
                ValidCountry = firstItemCountry == CountryCode;

                bool Valid = true;
                int Count = 0;
                var ReceiverAddresses = new ObservableCollection<PELVAVIO.Shipping.BusinessObjects.Address>();
                PELVAVIOAddressesSendAllAddressesToScreenPayload payload = new PELVAVIOAddressesSendAllAddressesToScreenPayload();
                foreach (var a in Addresses)
                {
                    // The first mismatch stops the loop, so Count and ReceiverAddresses are used
                    // only when every entry passed.
                    if ((a.Address.Country == CountryCode && ValidCountry) || (a.Address.Country != CountryCode && !ValidCountry))
                    {
                        var address = new PELVAVIO.Shipping.BusinessObjects.Address(a);
                        ReceiverAddresses.Add(address);
                        Count++;
                    }
                    else
                    {
                        Valid = false;
                        break;
                    }
                }

                if (Valid)
                {
                    payload.ModuleGUID = _RequestingModuleGUID;
                    payload.ScreenID = _RequestingScreenGUID;
                    payload.Addresses = ReceiverAddresses;
                    _EventAggregator.GetEvent<PELVAVIOAddressesSendAllAddressesToScreen>().Publish(payload);                    
                    AddressAddedText = Count.ToString() + PriraVik.Languages.Resources.Resources.AddressesAddedToReceiverList;
                }
                else
                {
                    // On a mismatch nothing is published and the partial list is dropped, while
                    // the status text still shows the adding text.
                    ReceiverAddresses.Clear();
                    Message M = new Message();
                    M.MessageContents = PriraVik.Languages.Resources.Resources.RalriNiaReceiversError;
                    M.Title = PriraVik.Languages.Resources.Resources.Error;
                    _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(M);
                }                                          
            }                  
        }
        #endregion

        #region Methods

        /// <summary>
        /// Returns the helper's item list, which the constructor then edits by removing NotContains
        /// from the operators.
        /// </summary>
        private List<EnumListItem> GetAllowedEnumList(Type t)
        {
            List<EnumListItem> items = PELVAVIO.Shipping.BusinessObjects.Models.EnumHelper.GetEnumList(t);
            return items;
        }

        /// <summary>
        /// The status helpers post their event through the UI dispatcher with BeginInvoke, so a
        /// worker task can call them and go on without waiting. The same processID is sent as
        /// JobGUID in each, pairing the open and close messages of one job; opening also disallows
        /// cancelling.
        /// </summary>
        private void OpenStatus(string message, string title, string processID)
        {
            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                _EventAggregator.GetEvent<StatusDialogOpen>().Publish(
                    new OpenStatusEvent()
                    {
                        JobGUID = processID,
                        AllowCancel = false,
                        Message = message,
                        Title = title
                    });
            }));
        }

        private void UpdateStatus(string processId, string message)
        {
            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                _EventAggregator.GetEvent<StatusDialogUpdate>().Publish(
                    new StatusUpdateMessage()
                    {
                        JobGUID = processId,
                        Message = message
                    });
            }));
        }

        /// <summary>
        /// Closes a job's status dialog by publishing the canceled event for its JobGUID, which
        /// LoadAddressBook does when a search ends.
        /// </summary>
        private void CloseStatus(string processId)
        {
            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(
                    new StatusCancel()
                    {
                        JobGUID = processId
                    });
            }));
        }
        
        

        #endregion
        

        /// <summary>
        /// Empties the list before dropping it, so any other holder of the same list object also
        /// sees it empty; the null assignment then raises the change notification for Addresses.
        /// </summary>
        public void Dispose()
        {
            if (this.Addresses != null)
                this.Addresses.Clear();
            Addresses = null;
        }

        /// <summary>
        /// The search operators offered here (and kept in the profile) are the shipping ones; the
        /// address book provider takes the base operators, so each is passed on by meaning.
        /// </summary>
        private static PriraVik.BusinessObjects.SearchQualifier ToCriteriaQualifier(SearchQualifier q)
        {
            // Equal and any operator not listed, NotContains included, map to Equal; for example,
            // Contains becomes Like.
            switch (q)
            {
                case SearchQualifier.NotEqual: return PriraVik.BusinessObjects.SearchQualifier.Not_Equal;
                case SearchQualifier.StartsWith: return PriraVik.BusinessObjects.SearchQualifier.Starts_With;
                case SearchQualifier.EndsWith: return PriraVik.BusinessObjects.SearchQualifier.Ends_With;
                case SearchQualifier.Contains: return PriraVik.BusinessObjects.SearchQualifier.Like;
                default: return PriraVik.BusinessObjects.SearchQualifier.Equal;
            }
        }

        /// <summary>
        /// Runs one search for the given type: it gathers the user and group ids on the calling
        /// thread, calls the provider on a worker task, then swaps the results into Addresses on
        /// the UI dispatcher, with a status dialog open in between.
        /// </summary>
        private void LoadAddressBook(PELVAVIOAddressTypes type)
        {
            // Returning here also skips the status dialog and leaves Addresses as it was.
            if(type == PELVAVIOAddressTypes.Sender && !LoadAddressBookOnStart)
            {
                return;
            }

            // Global entries are always requested; user and group ids are added only for an
            // authenticated user, so a missing or anonymous user searches with a null user id and
            // no groups, and groups without an id are skipped.
            bool global = true; int? UserId = null; List<int> groups = new List<int>();
            // One id per search, sent with both the open and the close status messages.
            string processID = Guid.NewGuid().ToString();
            var user = _Container.Resolve<IUser>();
            if (user != null)
            {
                if (user.IsAuthenticated)
                {                    
                    UserId = user.UserId;
                    foreach (Group g in user.Groups)
                    {
                        if(g.GroupId.HasValue)
                            groups.Add(g.GroupId.Value);
                    }
                }

            }

            List<AddressBookItem> address = new List<AddressBookItem>();
            // Only surrounding whitespace is trimmed, and an empty value is still sent with the
            // chosen operator.
            var value = SearchValue.Trim();
            // The provider takes a list of criteria, but this search always builds exactly one:
            // the chosen field, the operator mapped to the base type, and the value.
            AddressSearchCriteria c = new AddressSearchCriteria();
            c.searchField = SearchType;
            c.searchType = ToCriteriaQualifier(SearchQualifier);
            c.value = value;
            List<AddressSearchCriteria> items = new List<AddressSearchCriteria>();
            items.Add(c);

            Exception exOutput = null;
            // Any exception is caught and stored rather than thrown, so the task always runs to
            // completion and the OnlyOnRanToCompletion continuation still runs. The list filled
            // here is read only by that continuation, after this body has ended; when the provider
            // resolves to null, it stays empty.
            Task.Run(() =>
            {
                try
                {               
                    OpenStatus(PriraVik.Languages.Resources.Resources.Loading_Items, PriraVik.Languages.Resources.Resources.Loading, processID);
                    var provider = _Container.Resolve<IAdddressBookProvider2>();
                    if (provider != null)
                    {
                        // Always asks for Receiver entries in the base address type, and passes
                        // the chosen type along with the user, the groups and the global flag.
                        var addresses = provider.Get(items, PriraVik.BusinessObjects.Enums.AddressType.Receiver, UserId, groups, global, type);
                        // The filters read the AddressType property, which matches type when the
                        // search came from its setter. The GB rule comes first: with
                        // IsSenderUKNational true and type Depot, that test fails, and Depot
                        // entries are kept only where their country equals CountryCode, or all are
                        // kept when CountryCode is empty.
                        if (IsSenderUKNational && (AddressType == PELVAVIOAddressTypes.Sender || AddressType == PELVAVIOAddressTypes.HubAirport))
                        {
                            foreach (AddressBookItem a in addresses)
                            {
                                if (a.Address.Country == "GB")
                                    address.Add(a);
                            }
                        }
                        else if ((AddressType == PELVAVIOAddressTypes.HubAirport || AddressType == PELVAVIOAddressTypes.Depot) && !String.IsNullOrEmpty(CountryCode))
                        {
                            foreach (AddressBookItem a in addresses)
                            {
                                if (a.Address.Country == CountryCode)
                                    address.Add(a);
                            }
                        }
                        else
                            address = addresses;
                    }
                }
                catch (Exception ex)
                {
                    // The list gathered before the failure, empty when the provider call itself
                    // fails, still replaces Addresses.
                    exOutput = ex;
                }
            }).ContinueWith(antecedent =>
            {
                // Addresses is set on the UI dispatcher because its change notification drives
                // bound controls; the status close is posted there afterwards, so the two run in
                // that order.
                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    Addresses = address;
                }));  
                CloseStatus(processID);
                // Errors go only to the logger, at Information priority, with the running method's
                // name and the exception message; the user gets no message.
                if (exOutput != null)
                {
                    var processName = System.Reflection.MethodInfo.GetCurrentMethod().Name;
                    _Logger.Log(String.Concat(processName) + Environment.NewLine + exOutput.Message, "PELVAVIO Database GUI", Priority.None,0, TraceEventType.Information);
                }
            }, TaskContinuationOptions.OnlyOnRanToCompletion);
        }

    }
}
