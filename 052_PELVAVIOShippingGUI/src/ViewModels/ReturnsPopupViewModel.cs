/*
 * Backs the return-shipment popup. It holds a Shipment plus popup-only values: return address,
 * payment type, billing account, invoice value and copy count. On Save it packs these into a
 * Returns object, validates it, publishes it on UpdateReturnsEvent, and then clears and minimizes
 * the popup. Return addresses arrive through SetAddress (address search, filtered on
 * Current_Screen_ID), through UpdateAddress (the edit popup, filtered on UniqueShippingID), or by
 * typing a SenderID that LoadAddress resolves and hands to SetAddress; each path passes through
 * the integration before/after hooks. Replacing Shipment, or changing its address or service type,
 * rebuilds the service, special-service, hazmat and delivery-time lists from the availability
 * service.
 */
using PriraVik.BusinessObjects;
using PriraVik.BusinessObjects.PELVAVIO;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Languages.Resources;
using PELVAVIO.Shipping.BusinessObjects;
using PELVAVIO.Shipping.BusinessObjects.Enums;
using PELVAVIO.Shipping.BusinessObjects.Events;
using PELVAVIO.Shipping.BusinessObjects.Integration;
using PELVAVIO.Shipping.BusinessObjects.Providers;
using PELVAVIO.Shipping.BusinessObjects.Services;
using PELVAVIO.Shipping.DataProvider;
using PELVAVIO.Shipping.GUI.Events;
using PELVAVIO.Shipping.GUI.Models;
using PELVAVIO.Shipping.GUI.Views;
using PELVAVIO.Shipping.ServiceAvailability.Models;
using PELVAVIO.Shipping.ServiceAvailability.Services;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Input;
using System.Windows.Media;


using Address = PELVAVIO.Shipping.BusinessObjects.Address;
using AddressBookItem = PriraVik.BusinessObjects.AddressBookItem;
using Shipment = PELVAVIO.Shipping.GUI.Models.Shipment;
using ILocationProvider = PriraVik.Client.Infrastructure.Services.PELVAVIO.ILocationProvider;
namespace PELVAVIO.Shipping.GUI.ViewModels
{
    /// <summary>
    /// The base constructor receives a title built from two resource strings, a module name, an id
    /// and an initial Minimized window state; Cancel puts the window back to Minimized.
    /// </summary>
    public class ReturnsPopupViewModel : PopupViewModelBase, IReturnsPopupViewModel
    {
        #region Declarations

        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;
        /// <summary>
        /// When this stays null, PopulateServiceTypes falls back to FullServiceList and
        /// PopulateSpecialServices allows every SpecialServiceTypes value.
        /// </summary>
        private ITNTAvailableService _AvailableService = null;
        /// <summary>
        /// Save skips validation entirely when this is null.
        /// </summary>
        private ITNTShipmentValidation _ShipmentValidation;
        private ISharedAddressBook _SharedAddressBook;
        /// <summary>
        /// Searched by LoadAddress when a sender code is typed; entries are matched on ID, ignoring
        /// case.
        /// </summary>
        private ObservableCollection<AddressBookItem> _AddressBook;
        private IAdddressBookProvider2 _AddressProvider;
        private ITNTConfigurationItems _Configuration;
        private IProfileSettingsService _ProfileService;
        private IIntegrationHelper _LinkIntegration;
        private IApplicationCommands _Commands;
        private IDispatcher _Dispatcher;
        /// <summary>
        /// When null, GetCityRouting returns a CityRouting with no depot fields copied.
        /// </summary>
        private ILocationProvider _CityService = null;
        private ObservableCollection<string> _SenderIDs;
        private List<EnumListItem> _PaymentTypes;
        private List<LithiumBatteryCategories> _LithiumBatteryTypes;        
        private bool _IsSenderPaymentType;
        private PaymentTypes _PaymentType;
        private string _BillingAccountNumber;
        private PELVAVIOMoney _InvoiceValue;
        /// <summary>
        /// The NumberOfCopies setter keeps this at or below the shipment's total package quantity
        /// whenever a shipment with packages is set.
        /// </summary>
        private int _NumberOfCopies;
        private bool _DisplayDryIce;
        private List<CountryCurrency> _CurrencyTypes;
        private bool _DisplayInsurance;
        private List<PELVAVIOServiceType> _ServiceTypes;
        /// <summary>
        /// While true, the SenderID setter stores the value without loading an address-book entry.
        /// </summary>
        private bool _LoadingForm;
        private List<SpecialServiceTypes> _AllowedSpecialServices;
        private List<HazardousSpecialServiceTypes> _HazTypes;
        private List<DeliverBySpecialServiceOptions> _DeliveryTimes;
        /// <summary>
        /// Read by the SenderID setter together with LoadingForm; either one being true suppresses
        /// the address load.
        /// </summary>
        private bool _LoadingShipment = false;
        /// <summary>
        /// Compared with UpdateAddressPayload.ShippingViewUniqueID in UpdateAddress, and handed to
        /// the edit-address, COD and lithium-battery popups as their ShipScreenUniqueID.
        /// </summary>
        private string _UniqueShippingID;

        public IIntegrationHelper LinkIntegration { get { return _LinkIntegration; } }
        public IApplicationCommands Commands { get { return _Commands; } }
        public IDispatcher Dispatcher { get { return _Dispatcher; } }

        /// <summary>
        /// SetAddress upper-cases only the incoming ScreenID before comparing, so this value must
        /// stay upper-case to match. It is also the screen id passed to the address search form.
        /// </summary>
        public string Current_Screen_ID = "PELVAVIO_RETURNS";

        private string _SenderID;
        private bool _AllowSenderEdit;
        private bool _HazMatVisible;
        /// <summary>
        /// Key written into the UpdateReturnsPayload by Save. It is separate from UniqueShippingID,
        /// which filters incoming address updates.
        /// </summary>
        private string _ShipScreenUniqueID;
        /// <summary>
        /// The return destination. Save sends it as Returns.Receiver, and EditAddress seeds the
        /// edit popup from it.
        /// </summary>
        private Address _ReturnAddress;

        #endregion

        #region Constructor

        public ReturnsPopupViewModel(IReturnsPopupView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger,
            IUserSecurityPermissions securityRegistry, IApplicationCommands commands, IDispatcher dispatcher)
            : base(view, container, String.Concat(Resources.ShipmentType_Return, " ", Resources.ShipmentType_Outbound), "PELVAVIO Shipping", "PELVAVIO_RETURN_SHIPMENT", PopupWindowState.Minimized)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
            _Dispatcher = dispatcher;
            _Commands = commands;

            // The edit popup's updates go to UpdateAddress, and address-search results go to
            // SetAddress.
            _EventAggregator.GetEvent<UpdateReturnAddressEvent>().Subscribe(UpdateAddress);
            _EventAggregator.GetEvent<PELVAVIOAddressesSendAddressToReturnsScreen>().Subscribe(SetAddress);
            SenderIDs = new ObservableCollection<string>();
            AddressBook = new ObservableCollection<AddressBookItem>();
            PaymentTypes = new List<EnumListItem>();
            CurrencyTypes = new List<CountryCurrency>();
            // CurrencyTypes was just set to an empty list, so the InvoiceValue setter skips its
            // currency lookup here.
            InvoiceValue = new PELVAVIOMoney();
            // Shipment is still null, so this passes the setter's package-count check
            // unconditionally.
            NumberOfCopies = 1;
            // Resolve runs last, after the event aggregator is set, so a resolution failure can
            // still post its notification.
            Resolve();            
        }

        #endregion

        #region Methods


        /// <summary>
        /// A single try block covers every resolution, so one failure leaves that service and all
        /// later ones null. The error is shown in the notification area and logged at low priority,
        /// with each inner exception's message appended by FormatException.
        /// </summary>
        private void Resolve()
        {
            try
            {
                this._AddressProvider = _Container.Resolve<IAdddressBookProvider2>();
                this._SharedAddressBook = _Container.Resolve<ISharedAddressBook>();
                this._AvailableService = _Container.Resolve<ITNTAvailableService>();
                this._Configuration = Container.Resolve<ITNTConfigurationItems>();
                this._ProfileService = _Container.Resolve<IProfileSettingsService>();
                this._AvailableService = _Container.Resolve<ITNTAvailableService>();
                this._LinkIntegration = _Container.Resolve<IIntegrationHelper>();
                this._CityService = _Container.Resolve<ILocationProvider>();
                this._ShipmentValidation = _Container.Resolve<ITNTShipmentValidation>();
            }
            catch (Exception ex)
            {
                UpdateNotificationArea(Resources.Error_ResolveError, Resources.Error_ResolveError + Environment.NewLine + ex.Message);
                String msg = String.Concat("Method: ",System.Reflection.MethodBase.GetCurrentMethod().Name , Environment.NewLine, "Error", Environment.NewLine);
                FormatException(ref msg, ex);
                Log(msg, Priority.Low, TraceEventType.Error);
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Object containing the address book data
        /// </summary>
        public ObservableCollection<AddressBookItem> AddressBook
        {
            get { return _AddressBook; }
            set
            {
                _AddressBook = value;
                OnPropertyChanged("AddressBook");
            }
        }

        /// <summary>
        /// Collection of Sender IDs
        /// </summary>
        public ObservableCollection<String> SenderIDs
        {
            get { return _SenderIDs; }
            set
            {
                _SenderIDs = value;
                OnPropertyChanged("SenderIDs");
            }
        }

        /// <summary>
        /// Collection of payment types
        /// </summary>
        public List<EnumListItem> PaymentTypes
        {
            get { return _PaymentTypes; }
            set
            {
                _PaymentTypes = value;
                OnPropertyChanged("PaymentTypes");
            }
        }

        /// <summary>
        /// Hazmat Lithium Battery collection data.
        /// </summary>
        public List<LithiumBatteryCategories> LithiumBatteryTypes
        {
            get { return _LithiumBatteryTypes; }
            set
            {
                _LithiumBatteryTypes = value;
                OnPropertyChanged("LithiumBatteryTypes");
            }
        }

        /// <summary>
        /// Set only by the PaymentType setter, and true only for the SENDER payment type.
        /// </summary>
        public bool IsSenderPaymentType
        {
            get { return _IsSenderPaymentType; }
            set
            {
                _IsSenderPaymentType = value;
                OnPropertyChanged("IsSenderPaymentType");
            }
        }

        /// <summary>
        /// The selected payment type
        /// </summary>
        public PaymentTypes PaymentType
        {
            get { return _PaymentType; }
            set
            {
                _PaymentType = value;

                // Both branches copy the recipient's account number into BillingAccountNumber when
                // Shipment and Recipient exist; only the IsSenderPaymentType flag differs between
                // them.
                if (_PaymentType == BusinessObjects.Enums.PaymentTypes.SENDER)
                {
                    IsSenderPaymentType = true;
                    if (Shipment != null && Shipment.Recipient != null)
                        BillingAccountNumber = Shipment.Recipient.AccountNumber;
                }
                else
                {
                    IsSenderPaymentType = false;
                    if (Shipment != null && Shipment.Recipient != null)
                        BillingAccountNumber = Shipment.Recipient.AccountNumber;
                }                

                OnPropertyChanged("PaymentType");
            }
        }

        /// <summary>
        /// Save sends this as Returns.SenderAccountNumber only when PaymentType is SENDER.
        /// </summary>
        public String BillingAccountNumber
        {
            get { return _BillingAccountNumber; }
            set
            {
                _BillingAccountNumber = value;
                OnPropertyChanged("BillingAccountNumber");
            }
        }

        /// <summary>
        /// The amount of the invoice.
        /// </summary>
        public PELVAVIOMoney InvoiceValue
        {
            get { return _InvoiceValue; }
            set
            {
                _InvoiceValue = value;

                // Replaces the new value's Currency with the CurrencyTypes entry that has the same
                // abbreviation. When nothing matches, FirstOrDefault yields null and Currency
                // becomes null.
                if (_InvoiceValue != null && CurrencyTypes != null && CurrencyTypes.Count > 0)
                    InvoiceValue.Currency = CurrencyTypes.FirstOrDefault(k => k.CurrencyAbbrev == _InvoiceValue.Currency.CurrencyAbbrev);

                OnPropertyChanged("InvoiceValue");
            }
        }

        public int NumberOfCopies
        {
            get { return _NumberOfCopies; }
            set 
            {
                // A count above the total package quantity is refused: an error message is
                // published, and neither the field nor PropertyChanged changes. Example: packages
                // with Quantity 2 and 3 give 5, so 6 is refused and 5 is kept. With no Shipment or
                // no Packages, any value is stored.
                if (Shipment != null && Shipment.Packages != null && value > this.GetShipmentPackageCount())
                {
                    Message message = new Message();
                    message.MessageContents = Resources.ReturnsCopiesError;
                    message.Title = Resources.Error;
                    _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(message);

                }
                else
                {
                    _NumberOfCopies = value;
                    OnPropertyChanged("NumberOfCopies");
                }
            }
        }

        /// <summary>
        /// Sums Quantity over all packages and reports 1 when the sum is 0, so a shipment whose
        /// packages total nothing still allows one copy. Callers must check that Shipment and
        /// Packages are non-null first, as the NumberOfCopies setter does.
        /// </summary>
        private int GetShipmentPackageCount()
        {
            int packageCount = 0;
            foreach (GUIPackage package in Shipment.Packages)
            {
                packageCount += package.Quantity;
            }

            return (packageCount == 0 ? 1 : packageCount);
        }

        /// <summary>
        /// Determines if the dry ice option is displayed
        /// </summary>
        public bool DisplayDryIce
        {
            get { return _DisplayDryIce; }
            set
            {
                _DisplayDryIce = value;
                OnPropertyChanged("DisplayDryIce");
            }
        }

        /// <summary>
        /// Hold all the accepted currency types
        /// </summary>
        public List<CountryCurrency> CurrencyTypes
        {
            get { return _CurrencyTypes; }
            set
            {
                _CurrencyTypes = value;
                OnPropertyChanged("CurrencyTypes");
            }
        }

        /// <summary>
        /// Determines if the insurance option is displayed
        /// </summary>
        public bool DisplayInsurance
        {
            get { return _DisplayInsurance; }
            set
            {
                _DisplayInsurance = value;
                OnPropertyChanged("DisplayInsurance");
            }
        }

        /// <summary>
        /// Holds a collection of ServiceTypes
        /// </summary>
        public List<PELVAVIOServiceType> ServiceTypes
        {
            get { return _ServiceTypes; }
            set
            {
                // The current service is captured before the list is replaced and then matched by
                // Description in the new list. If that description is missing from the new list,
                // Shipment.Service becomes null. Example: with Express selected, the Express entry
                // of the new list becomes the shipment's service.
                PELVAVIOServiceType svc = null;
                if (Shipment != null && Shipment.Service != null)
                    svc = Shipment.Service;

                _ServiceTypes = value;
                OnPropertyChanged("ServiceTypes");

                // For a null or empty list nothing is reselected, and Shipment.Service keeps its
                // previous object.
                if (svc != null && value != null && value.Count > 0)
                {
                    Shipment.Service = _ServiceTypes.FirstOrDefault(k => k.Description == svc.Description);
                }
            }
        }

        /// <summary>
        /// Indicates that the form is loading
        /// </summary>
        public bool LoadingForm
        {
            get { return _LoadingForm; }
            set
            {
                _LoadingForm = value;
                OnPropertyChanged("LoadingForm");
            }
        }

        /// <summary>
        /// Written by PopulateSpecialServices. The SA_ServiceType handler disables shipment options
        /// that are missing from this list.
        /// </summary>
        public List<SpecialServiceTypes> AllowedSpecialServices
        {
            get { return _AllowedSpecialServices; }
            set
            {
                _AllowedSpecialServices = value;
                OnPropertyChanged("AllowedSpecialServices");
            }
        }

        public List<HazardousSpecialServiceTypes> HazTypes
        {
            get { return _HazTypes; }
            set
            {
                _HazTypes = value;
                OnPropertyChanged("HazTypes");
            }
        }

        public List<DeliverBySpecialServiceOptions> DeliveryTimes
        {
            get { return _DeliveryTimes; }
            set
            {
                _DeliveryTimes = value;
                OnPropertyChanged("DeliveryTimes");
            }
        }

        public string UniqueShippingID
        {
            get { return _UniqueShippingID; }
            set
            {
                _UniqueShippingID = value;
                OnPropertyChanged("UniqueShippingID");
            }
        }

        /// <summary>
        /// Resolves IAllowedServiceTypes from the container on every read and returns the
        /// ServiceType of each allowed offering, in their order. It is used only when
        /// _AvailableService is null.
        /// </summary>
        private List<PELVAVIOServiceType> FullServiceList
        {
            get
            {
                List<PELVAVIOServiceType> list = new List<PELVAVIOServiceType>();
                IAllowedServiceTypes allowed = _Container.Resolve<IAllowedServiceTypes>();
                foreach (PELVAVIOServiceOfferings service in allowed.AllowedTypes)
                {
                    list.Add(service.ServiceType);
                }
                return list;
            }
        }

        public string SenderID
        {
            get { return _SenderID; }
            set
            {
                // Loads an address only for a non-empty value that differs from the current one,
                // outside form or shipment loading. The load finishes through SetAddress, which
                // assigns SenderID again with the loaded address ID; the inequality check stops
                // that second assignment from loading again when the IDs are equal.
                if (!String.IsNullOrEmpty(value) && SenderID != value && !_LoadingShipment && !LoadingForm)
                {
                    LoadAddress(value, PriraVik.BusinessObjects.Enums.PELVAVIOAddressTypes.IMPORT_AGENT);                    
                }

                // The value is stored even when the load was skipped or ended with the
                // multiple-match message.
                _SenderID = value;
                OnPropertyChanged("SenderID");
            }
        }

        /// <summary>
        /// Passed to the edit-address popup as CanEdit.
        /// </summary>
        public bool AllowSenderEdit
        {
            get { return _AllowSenderEdit; }
            set
            {
                _AllowSenderEdit = value;
                OnPropertyChanged("AllowSenderEdit");
            }
        }

        /// <summary>
        /// Set at the end of PopulateSpecialServices; true when at least one hazmat type survived
        /// filtering.
        /// </summary>
        public bool HazMatVisible
        {
            get { return _HazMatVisible; }
            set
            {
                _HazMatVisible = value;
                OnPropertyChanged("HazMatVisible");
            }
        }

        public string ShipScreenUniqueID
        {
            get { return _ShipScreenUniqueID; }
            set
            {
                _ShipScreenUniqueID = value;
                OnPropertyChanged("ShipScreenUniqueID");
            }
        }

        public Address ReturnAddress
        {
            get { return _ReturnAddress; }
            set
            {
                _ReturnAddress = value;
                OnPropertyChanged("ReturnAddress");
            }
        }

        #endregion

        #region Address Load / Set / Update

        /// <summary>
        /// Resolves a typed sender code to one address-book entry and loads that entry in the
        /// background. The code is trimmed and both sides are upper-cased, so " ab1" matches an
        /// entry with ID "AB1". Two or more matches show an error and load nothing.
        /// </summary>
        private void LoadAddress(string code, PriraVik.BusinessObjects.Enums.PELVAVIOAddressTypes t)
        {
            if (_AddressBook == null)
                return;

            if (String.IsNullOrEmpty(code))
                return;

            // Stays null when nothing matches. Reading .Value inside the task then throws, and the
            // exception is captured in exOutput.
            int? addressBookId = null;

            int count = _AddressBook.Count(k => k.ID.ToUpper() == code.Trim().ToUpper());
            if (count == 1)
            {
                addressBookId = _AddressBook.Single(k => k.ID.ToUpper() == code.Trim().ToUpper()).DatabaseID.Value;
            }
            else if (count > 1)
            {
                string errorTitle = Resources.Error_MultipleAddressTitle;
                string errorMessage = Resources.Error_MultipleAddresses;
                _Commands.DisplayMessage(errorTitle, errorMessage);
                return;
            }

            // x starts as an empty item, and SetAddress receives whatever x holds when the task
            // ends, whether or not the provider call succeeded.
            AddressBookItem x = new AddressBookItem();
            Exception exOutput = null;

            // Every exception is caught inside the task, so the task runs to completion and the
            // OnlyOnRanToCompletion continuation always runs. That continuation forwards x to
            // SetAddress under the returns screen id, then logs any captured error as critical.
            Task.Run(() =>
            {
                try
                {
                    x = _AddressProvider.Get(addressBookId.Value);
                    x.PELVAVIOAddressType = t;
                }
                catch (Exception ex)
                {
                    exOutput = ex;
                }
            }).ContinueWith((antecedent) =>
            {
                SetAddress(new PELVAVIOAddressesSearchSendToScreenPayload() { Address = x, ScreenID = "PELVAVIO_RETURNS", ModuleGUID = "" });

                if (exOutput != null)
                {
                    string methodName = System.Reflection.MethodBase.GetCurrentMethod().Name;
                    _Logger.Log(methodName + Environment.NewLine + exOutput.Message, "PELVAVIO Shipping", Priority.None, 0, TraceEventType.Critical);
                }
            }, TaskContinuationOptions.OnlyOnRanToCompletion);
        }

        /// <summary>
        /// Sets an address to the view from an external call (AddressBook, Import etc)
        /// </summary>
        /// <param name="t"></param>
        private void SetAddress(PELVAVIOAddressesSearchSendToScreenPayload  t)
        {
            // Only payloads whose upper-cased ScreenID equals Current_Screen_ID are applied; all
            // others are ignored.
            if (t.ScreenID.ToUpper() == Current_Screen_ID)
            {
                Address address = new Address(t.Address);                
                // The property updates are marshalled through _Dispatcher because SetAddress is
                // also reached from LoadAddress's task continuation. The before-hook gets the
                // address and its type and can veto the update, leaving only a log entry.
                // Otherwise ReturnAddress receives a clone, SenderID takes the address ID, and the
                // after-hook fires with the same arguments.
                _Dispatcher.BeginInvoke(new Action(() =>
                {
                    Dictionary<string, object> args = new Dictionary<string, object>();
                    args.Add("Object", address);
                    args.Add("ADDRESS_TYPE", t.Address.AddressType);
                    bool result = _LinkIntegration.FireBeforeEvent(args, "PELVAVIO_BEFORE_UPDATE_ADDRESS");

                    if (!result)
                    {
                        Log("Set address canceled by integration", Priority.High, TraceEventType.Critical);
                        return;
                    }

                    ReturnAddress = address.CloneObject();
                    SenderID = address.ID;

                    _LinkIntegration.FireAfterEvent(args, "PELVAVIO_AFTER_UPDATE_ADDRESS");
                }));
                                
                // The city lookup starts on its own task without waiting for the dispatcher work,
                // and it runs only for a non-empty address. Any exception is logged as critical by
                // the continuation.
                Exception exOutput = null;
                Task.Run(() =>
                {
                    try
                    {
                        CitySearchCriteria criteria = new CitySearchCriteria();
                        if (!address.IsEmpty)
                        {
                            criteria.CityName = address.City;
                            criteria.CountryCode = address.Country;
                            criteria.PostalCode = address.PostalCode;
                            
                            GetCityRouting(criteria);
                        }
                    }
                    catch (Exception ex)
                    {
                        exOutput = ex;
                    }
                }).ContinueWith((antecedent) =>
                {
                    if (exOutput != null)
                    {
                        string methodName = System.Reflection.MethodBase.GetCurrentMethod().Name;
                        _Logger.Log(methodName + Environment.NewLine + exOutput.Message, "PELVAVIO Shipping", Priority.None, 0, TraceEventType.Critical);
                    }
                }, TaskContinuationOptions.OnlyOnRanToCompletion);
            }
        }

        /// <summary>
        /// Fetches cities for the criteria and copies the four domestic depot fields from the first
        /// city whose name equals CityName, ignoring case. No service, an empty result or no exact
        /// name match returns the routing with nothing copied. Example: a search for "springfield"
        /// returning "SPRINGFIELD" and "Springfield North" takes its depots from "SPRINGFIELD".
        /// </summary>
        private CityRouting GetCityRouting(CitySearchCriteria criteria)
        {
            CityRouting routing = new CityRouting();
            if (_CityService != null)
            {
                List<City> cities = _CityService.GetCities(criteria);
                if (cities.Count > 0)
                {
                    City c = cities.FirstOrDefault(k => k.CityName.ToUpper() == criteria.CityName.ToUpper());
                    if (c != null)
                    {
                        routing.DomDestinationDepotAlpha = c.DomDestinationDepotAlpha;
                        routing.DomDestinationDepotNumeric = c.DomDestinationDepotNumeric;
                        routing.DomOriginDepotAlpha = c.DomOriginDepotAlpha;
                        routing.DomOriginDepotNumeric = c.DomOriginDepotNumeric;
                    }
                }
            }

            return routing;
        }

        /// <summary>
        /// Applies an address from the edit popup, but only when the payload's ShippingViewUniqueID
        /// equals UniqueShippingID. Unlike SetAddress, it runs on the calling thread and ends with
        /// Shipment.RebindAccounts, so Shipment must be set. A false before-hook result cancels the
        /// update and writes a log entry.
        /// </summary>
        private void UpdateAddress(UpdateAddressPayload payload)
        {
            if (payload.ShippingViewUniqueID == UniqueShippingID)
            {
                Dictionary<string, object> args = new Dictionary<string, object>();
                args.Add("Object", payload.Address);
                args.Add("ADDRESS_TYPE", payload.AddressType);
                bool result = _LinkIntegration.FireBeforeEvent(args, "PELVAVIO_BEFORE_UPDATE_ADDRESS");

                if (!result)
                {
                    Log("Set address canceled by integration", Priority.High, TraceEventType.Critical);
                    return;
                }

                ReturnAddress = payload.Address.CloneObject();
                // SenderID is taken from the clone, so the setter's address load runs only when
                // this ID differs from the current one.
                SenderID = ReturnAddress.ID;

                _LinkIntegration.FireAfterEvent(args, "PELVAVIO_AFTER_UPDATE_ADDRESS");
                Shipment.RebindAccounts();
            }
        }

        #endregion

        #region Commands

        #region Edit Address Command

        private RelayCommand _EditAddressCommand;

        /// <summary>
        /// RelayCommand for EditAddressCommand
        /// </summary>
        public ICommand EditAddressCommand
        {
            get
            {

                if (_EditAddressCommand == null)
                {
                    // CanExecute is always true. EditAddress then needs Shipment and
                    // Shipment.Sender to be set.
                    _EditAddressCommand = new RelayCommand(param => this.EditAddress(), param => true);
                }
                return _EditAddressCommand;
            }
        }

        /// <summary>
        /// Opens the EDIT ADDRESS POPUP WINDOW window
        /// </summary>
        private void EditAddress()
        {

            EditAddressPopupViewModel viewmodel = _Container.Resolve<EditAddressPopupViewModel>();
            viewmodel.ShipScreenUniqueID = this.UniqueShippingID;

            AddressBookItem address = null;

            // A missing ReturnAddress is replaced by an empty Address. The item's country is then
            // forced to the shipment sender's country, whatever the stored address holds.
            address = (ReturnAddress ?? new Address()).ConvertToAddressBookItem();
            address.Address.Country = Shipment.Sender.Country;
                
            // The popup is marked as coming from returns, hides its update checkbox, takes its
            // edit rights from AllowSenderEdit and opens through OpenPopupWindow.
            viewmodel.FromReturns = true;
            viewmodel.UpdateCheckboxVisible = false;

            viewmodel.CanEdit = AllowSenderEdit;
            viewmodel.SetAddress(address);

            this._EventAggregator.GetEvent<OpenPopupWindow>().Publish(viewmodel);
        }

        #endregion

        #region EditSpecialService Command

        private RelayCommand _EditSpecialServiceCommand;

        /// <summary>
        /// RelayCommand for EditSpecialServiceCommand. Param is SpecialServiceTypes
        /// </summary>
        public ICommand EditSpecialServiceCommand
        {
            get
            {

                if (_EditSpecialServiceCommand == null)
                {
                    // Null parameters and parameters that are not SpecialServiceTypes are ignored,
                    // so the command does nothing for other bindings.
                    _EditSpecialServiceCommand = new RelayCommand(param => 
                    {
                        if (param != null)
                        {
                            if (param is SpecialServiceTypes)
                            {
                                SpecialServiceTypes type = (SpecialServiceTypes)param;
                                this.EditSpecialService(type);
                            }
                        }                          
                    }, param => true);
                }
                return _EditSpecialServiceCommand;
            }
        }

        #endregion

        #region SearchAddress Command

        private RelayCommand _SearchAddressCommand;

        /// <summary>
        /// RelayCommand for SearchAddressCommand
        /// </summary>
        public ICommand SearchAddressCommand
        {
            get
            {
                if (_SearchAddressCommand == null)
                {
                    _SearchAddressCommand = new RelayCommand(param => this.SearchAddress(PELVAVIOAddressTypes.NONE), param => true);
                }
                return _SearchAddressCommand;
            }
        }

        /// <summary>
        /// Opens the address book search form
        /// </summary>
        private void SearchAddress(PELVAVIOAddressTypes t)
        {
            // Creating an empty Shipment here runs the Shipment setter, which rebuilds the service
            // and special-service lists before the search form opens. The import flag is true only
            // for Import sender accounts.
            if (Shipment == null ) Shipment = new Shipment();
            bool b = (Shipment.Sender.AccountType == PELVAVIOAccountType.Import) ? true : false;
            ITNTAddressBookLookup helper = _Container.Resolve<ITNTAddressBookLookup>();
            helper.DisplaySearchForm(EnumHelpers.ConvertPELVAVIOAddressType(t), Current_Screen_ID, "", b,true,false);
        }

        #endregion

        #region Save Command

        private RelayCommand _SaveCommand;

        /// <summary>
        /// RelayCommand for SaveCommand
        /// </summary>
        public ICommand SaveCommand
        {
            get
            {

                if (_SaveCommand == null)
                {
                    _SaveCommand = new RelayCommand(param => this.Save(), param => true);
                }
                return _SaveCommand;
            }
        }

        /// <summary>
        /// Save the object and send it to the shipping controller
        /// </summary>
        private void Save()
        {
            // Builds the Returns object from both shipment and popup state. The currency comes
            // from Shipment.InvoiceValue, but the invoice amount comes from the popup's own
            // InvoiceValue. Shipment, Shipment.InvoiceValue and Shipment.Returns are dereferenced
            // here, so all three must be set.
            BusinessObjects.Returns returnObject = new BusinessObjects.Returns();
            returnObject.Currency = Shipment.InvoiceValue.Currency.CloneObject();
            returnObject.DeliveryInstructions = Shipment.DeliveryInstructions;
            returnObject.Enabled = true;
            returnObject.InvoiceValue = InvoiceValue.CloneObject();
            returnObject.OptionType = BusinessObjects.Enums.SpecialServiceTypes.PELVAVIO_RETURN_SHIPMENT;
            returnObject.Receiver = ReturnAddress.CloneObject();
            returnObject.Reference = Shipment.Reference;
            returnObject.Service = Shipment.Service.CloneObject();
            returnObject.SpecialServices = Shipment.SpecialServices.CloneObject();
            returnObject.PaymentType = PaymentType;
            returnObject.ReturnsOnly = Shipment.Returns.ReturnsOnly;
            
            // The billing account is sent only with SENDER payment; other payment types leave
            // SenderAccountNumber unset.
            if (PaymentType == BusinessObjects.Enums.PaymentTypes.SENDER)
            {
                returnObject.SenderAccountNumber = BillingAccountNumber; 
            }
            returnObject.Copies = NumberOfCopies;
            returnObject.MultipleReturns = Shipment.Returns.MultipleReturns;

            UpdateReturnsPayload payload = new UpdateReturnsPayload();
            payload.Returns = returnObject.CloneObject();
            payload.ShippingViewUniqueID = ShipScreenUniqueID;

            // Any message of type Error shows the formatted messages and returns before
            // publishing, which leaves the popup open with its data. Messages of other types alone
            // do not block the save.
            if (_ShipmentValidation != null)
            {
                ValidationResponse response = _ShipmentValidation.Validate(returnObject);
                if (response != null)
                {
                    if (response.Messages.Count(k => k.Type == MessageType.Error) > 0)
                    {
                        _Commands.DisplayMessage(Resources.Error, response.FormattedMessages);
                        return;
                    }
                }
            }

            // Published to the shipping view identified by ShipScreenUniqueID. Cancel runs
            // afterwards, so the fields it clears have already been read into returnObject.
            _EventAggregator.GetEvent<UpdateReturnsEvent>().Publish(payload);

            this.Cancel();
        }

        #endregion        

        #endregion

        #region Edit Special Service

        /// <summary>
        /// Hazardous materials and insurance only update DisplayDryIce or DisplayInsurance. COD and
        /// lithium battery each open a popup keyed by UniqueShippingID, and any other type does
        /// nothing.
        /// </summary>
        private void EditSpecialService(SpecialServiceTypes type)
        {   
            PopupViewModelBase viewmodel = null;

            switch (type)
            {
                case SpecialServiceTypes.PELVAVIO_HAZARDOUS_MATERIALS:
                    // Requires SpecialServices, HazMat and DryIce to be non-null.
                    if (Shipment.SpecialServices.HazMat.DryIce.Enabled)
                    {
                        DisplayDryIce = true;
                    }
                    else
                    {
                        DisplayDryIce = false;
                    }
                    break;
                case SpecialServiceTypes.PELVAVIO_COD:
                    CODPopupViewModel cod = _Container.Resolve<CODPopupViewModel>();
                    cod.CurrencyTypes.AddRange(CurrencyTypes);

                    if (Shipment.SpecialServices.COD != null)
                        cod.COD = Shipment.SpecialServices.COD.CloneObject();

                    cod.ShipScreenUniqueID = UniqueShippingID;

                    // A CurrencyNumber of 0 or less counts as no COD currency, so the shipment's
                    // invoice currency abbreviation is looked up instead. First throws when
                    // CurrencyTypes has no entry with that abbreviation. Example: a COD with
                    // CurrencyNumber 0 on a shipment invoiced in EUR gets the EUR entry. With an
                    // empty list, the invoice currency object is used directly.
                    if (cod.COD.Value.Currency.CurrencyNumber <= 0)
                    {
                        if (CurrencyTypes != null && CurrencyTypes.Count > 0)
                            cod.CurrencyType = CurrencyTypes.First(k => k.CurrencyAbbrev == Shipment.InvoiceValue.Currency.CurrencyAbbrev);
                        else
                            cod.CurrencyType = Shipment.InvoiceValue.Currency;
                    }
                    else
                    {
                        // A COD currency with an empty abbreviation also falls back to the
                        // shipment's invoice currency.
                        if (CurrencyTypes != null && CurrencyTypes.Count > 0 && cod.COD.Value.Currency.CurrencyAbbrev != "")
                            cod.CurrencyType = CurrencyTypes.First(k => k.CurrencyAbbrev == cod.COD.Value.Currency.CurrencyAbbrev);
                        else
                            cod.CurrencyType = Shipment.InvoiceValue.Currency;
                    }

                    viewmodel = cod;
                    break;
                case SpecialServiceTypes.PELVAVIO_INSURANCE:
                    // Insurance is shown only when it is enabled and has an amount above zero;
                    // enabled with an amount of 0 hides it.
                    if (Shipment.SpecialServices.Insurance.Enabled && Shipment.SpecialServices.Insurance.Amount > 0)
                    {
                        DisplayInsurance = true;
                    }
                    else
                        DisplayInsurance = false;
                    break;
                case SpecialServiceTypes.PELVAVIO_LITHIUM_BATTERY:
                    LithiumBatteryPopupViewModel li = this._Container.Resolve<LithiumBatteryPopupViewModel>();
                    li.ShipScreenUniqueID = UniqueShippingID;
                    // When HazMat is null, the lithium popup keeps whatever Category it resolved
                    // with.
                    if (Shipment.SpecialServices.HazMat != null)
                        li.Category = Shipment.SpecialServices.HazMat.LithiumBatteryType;
                    viewmodel = li;
                    break;
            }

            if (viewmodel != null)
            {
                _EventAggregator.GetEvent<OpenPopupWindow>().Publish(viewmodel);
            }
        }
        
        #endregion
        /// <summary>
        /// Holds a shipment object
        /// </summary>
        public Shipment Shipment
        {
            get { return _Shipment; }
            // Setting Shipment rebuilds ServiceTypes and AllowedSpecialServices from the incoming
            // shipment's AvailabilityRequest after _Shipment is replaced. The ServiceTypes setter
            // reads the new Shipment.Service and writes the match back onto the new shipment. A
            // null value runs both builds with no request and then fails at the currency lookup,
            // because Shipment is null there.
            set
            {
                // Unhooking the previous shipment first stops its later changes from rebuilding
                // this popup's lists.
                if (_Shipment != null)
                    _Shipment.PropertyChanged -= new PropertyChangedEventHandler(_Shipment_PropertyChanged);

                AvailabilityRequest request = null;
                if (value != null)
                {
                    request = value.AvailabilityRequest;
                }

                _Shipment = value;

                PopulateServiceTypes(request);
                PopulateSpecialServices(request);
                // The invoice currency is replaced by the CurrencyTypes entry with the same
                // abbreviation, or by null if none matches.
                if (CurrencyTypes != null && CurrencyTypes.Count > 0)
                    Shipment.InvoiceValue.Currency = CurrencyTypes.FirstOrDefault(k => k.CurrencyAbbrev == _Shipment.InvoiceValue.Currency.CurrencyAbbrev);

                OnPropertyChanged("Shipment");

                // Subscribing only after the rebuild keeps notifications raised during it from
                // reaching _Shipment_PropertyChanged.
                if (value != null)
                    _Shipment.PropertyChanged += new PropertyChangedEventHandler(_Shipment_PropertyChanged);
            }
        }

        #region Shipment

        private Shipment _Shipment;

        /// <summary>
        /// A changed address reruns the service list, a changed service type reruns the special
        /// services, and a changed sender copies its ID into SenderID.
        /// </summary>
        private void _Shipment_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "SA_Address":
                    PopulateServiceTypes();
                    break;
                case "SA_ServiceType":
                    if (Shipment != null && Shipment.SpecialServices != null)
                    {
                        // The current settings are taken with CloneObject before the allowed list
                        // changes. They are rebuilt into a fresh Models.SpecialServices after a
                        // null assignment, options missing from AllowedSpecialServices are
                        // disabled, and the list scrolls back to the top.
                        BusinessObjects.SpecialServices specials = Shipment.SpecialServices.CloneObject();
                        PopulateSpecialServices();
                        Shipment.SpecialServices = null;
                        Shipment.SpecialServices = new Models.SpecialServices(specials);
                        Shipment.SpecialServices.DisableNotAllowedOptions(AllowedSpecialServices);
                        Shipment.ToggleScrollSpecialServiceToTop();
                    }
                    else
                        PopulateSpecialServices();                    
                    break;
                case "SA_Sender":
                    // Writes the backing field and raises the notification directly, bypassing the
                    // SenderID setter so that no address-book load starts. An empty sender ID
                    // leaves SenderID unchanged.
                    if(_Shipment.Sender != null && !String.IsNullOrEmpty(_Shipment.Sender.ID))
                    {
                        _SenderID = _Shipment.Sender.ID;
                        OnPropertyChanged("SenderID");
                    }
                    
                    break;
            }
        }

        #endregion

        #region PopulateServiceTypes

        /// <summary>
        /// Populates the available services
        /// </summary>
        private List<PELVAVIOServiceType> PopulateServiceTypes(AvailabilityRequest request = null, bool returnServices = false)
        {            
            List<PELVAVIOServiceType> services = new List<PELVAVIOServiceType>();

            // Without an availability service, every allowed offering from FullServiceList is used
            // without filtering.
            if (_AvailableService == null)
            {
                services = FullServiceList;
            }
            else
            {                
                // The request is the explicit argument, else the shipment's, else a new empty one.
                // Only the shipment's request gets the Import rule, which sets its destination
                // country code to "GB" for Import sender accounts. The explicit request passed by
                // the Shipment setter skips this rule.
                AvailabilityRequest r = new AvailabilityRequest();
                if (request != null)
                    r = request;
                else if (Shipment != null)
                {
                    r = Shipment.AvailabilityRequest;
                    if (Shipment.Sender.AccountType == PELVAVIOAccountType.Import)
                    {
                        r.Destination.CountryCode = "GB";
                    }
                }

                // A service is kept when no blocked entry shares its ServiceCode. Example: with A,
                // B and C available and C blocked, A and B remain.
                List<PELVAVIOServiceType> blockedServices = _AvailableService.GetBlockedServiceTypes(r);
                List<PELVAVIOServiceType> avail = _AvailableService.GetServices(r);

                services = new List<PELVAVIOServiceType>();

                foreach (PELVAVIOServiceType type in avail)
                {
                    if (blockedServices.Count(kj => kj.ServiceCode == type.ServiceCode) < 1)
                        services.Add(type);
                }
            }

            // Each kept service is cloned, the list is sorted by Description and bound through
            // ServiceTypes, whose setter reselects the shipment's current service by description.
            List<PELVAVIOServiceType> bindableList = new List<PELVAVIOServiceType>();
            foreach (PELVAVIOServiceType t in services)
            {
                bindableList.Add(t.CloneObject());
            }
            bindableList = bindableList.OrderBy(k => k.Description).ToList();
            ServiceTypes = bindableList;

            return bindableList;

        }

        /// <summary>
        /// Recomputes the allowed special services, hazmat types and delivery times from
        /// availability. Without an availability service, every SpecialServiceTypes value is
        /// allowed and the hazmat and delivery lists are built from that full list.
        /// </summary>
        private void PopulateSpecialServices(AvailabilityRequest request = null)
        {
            List<HazardousSpecialServiceTypes> hazTypes = new List<HazardousSpecialServiceTypes>();
            List<DeliverBySpecialServiceOptions> deliveryTimes = new List<DeliverBySpecialServiceOptions>();
            List<SpecialServiceTypes> specialSrvcs = GetEnums<SpecialServiceTypes>();
            
            if (_AvailableService != null)
            {
                AvailabilityRequest r = new AvailabilityRequest();
                if (request != null)
                    r = request;
                else if (Shipment != null)
                    r = Shipment.AvailabilityRequest;

                // The allowed special services are those the availability service returns minus
                // its blocked list. Hazmat types and delivery times are then derived from this
                // filtered list.
                List<SpecialServiceTypes> blockedSpecialServices = _AvailableService.GetBlockedSpecialServiceTypes(r);
                List<BaseENUM<SpecialServiceTypes>> allowedSpecialServices = _AvailableService.GetSpecialServices(r);

                specialSrvcs = new List<SpecialServiceTypes>();
                foreach (BaseENUM<SpecialServiceTypes> serviceType in allowedSpecialServices)
                {
                    SpecialServiceTypes value = serviceType.Value;
                    if (!blockedSpecialServices.Contains(value))
                        specialSrvcs.Add(value);
                }

                hazTypes = GetHaz(specialSrvcs);
                deliveryTimes = GetTimes(specialSrvcs);

                // When hazardous materials is no longer allowed, dry ice is switched off and the
                // hazmat edit command runs. Because DryIce.Enabled is now false, that command sets
                // DisplayDryIce to false.
                if (Shipment != null && Shipment.SpecialServices != null && Shipment.SpecialServices.HazMat != null &&
                    !specialSrvcs.Contains(SpecialServiceTypes.PELVAVIO_HAZARDOUS_MATERIALS))
                {                    
                    Shipment.SpecialServices.HazMat.DryIce.Enabled = false;
                    EditSpecialServiceCommand.Execute(SpecialServiceTypes.PELVAVIO_HAZARDOUS_MATERIALS);
                }

                // An enabled delivery time raises PropertyChanged for "Enabled" on this view
                // model, not on the shipment.
                if (Shipment != null && Shipment.SpecialServices != null && Shipment.SpecialServices.DeliveryTime != null && 
                    Shipment.SpecialServices.DeliveryTime.Enabled)
                {
                    OnPropertyChanged("Enabled");
                }
            }

            AllowedSpecialServices = specialSrvcs;
            // Without an availability service, the delivery and hazmat lists come from the full
            // enum list. HazMatVisible then reflects whether any hazmat type remained.
            DeliveryTimes = _AvailableService != null ? deliveryTimes : GetTimes(specialSrvcs);
            HazTypes = _AvailableService != null ? hazTypes : GetHaz(specialSrvcs);
            HazMatVisible = HazTypes != null && HazTypes.Count > 0;
        }
        
        #endregion

        #region Helper methods

        /// <summary>
        /// Returns all values of an enum as a list
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        private List<T> GetEnums<T>()
        {
            // Values come in Enum.GetValues order, which is sorted by underlying value. T must be
            // an enum type, or GetValues throws.
            List<T> list = new List<T>();

            foreach (Object o in Enum.GetValues(typeof(T)))
            {
                list.Add((T)o);
            }

            return list;
        }

        /// <summary>
        /// Returns a list of allowed hazmat items based on the passed special services
        /// </summary>
        /// <param name="l">Allowed special services</param>
        /// <returns>List of hazardous items</returns>
        private List<HazardousSpecialServiceTypes> GetHaz(List<SpecialServiceTypes> l)
        {
            List<HazardousSpecialServiceTypes> hazl = new List<HazardousSpecialServiceTypes>();

            foreach (Object o in Enum.GetValues(typeof(HazardousSpecialServiceTypes)))
            {
                string s = o.ToString();
                SpecialServiceTypes ty = SpecialServiceTypes.PELVAVIO_COD;
                // The two enums are linked by name. A hazmat member is kept only when its name
                // parses, case-sensitively, to a SpecialServiceTypes value that is in l. A member
                // with no SpecialServiceTypes of the same name fails TryParse and is dropped.
                if (Enum.TryParse(o.ToString(), out ty))
                {
                    if (l.Contains(ty))
                    {
                        hazl.Add((HazardousSpecialServiceTypes)o);
                    }
                }
            }
            return hazl;
        }

        #endregion

        #region Cancel Command

        private RelayCommand _CancelCommand;

        /// <summary>
        /// RelayCommand for CancelCommand
        /// </summary>
        public ICommand CancelCommand
        {
            get
            {

                if (_CancelCommand == null)
                {
                    _CancelCommand = new RelayCommand(param => this.Cancel(), param => true);
                }
                return _CancelCommand;
            }
        }

        /// <summary>
        /// Save also calls this after publishing, so a successful save leaves the form cleared and
        /// minimized.
        /// </summary>
        private void Cancel()
        {
            Clear();
            this.WindowState = PopupWindowState.Minimized;
        }

        #endregion

        #region Clear Command

        private RelayCommand _ClearCommand;

        /// <summary>
        /// RelayCommand for ClearCommand
        /// </summary>
        public ICommand ClearCommand
        {
            get
            {

                if (_ClearCommand == null)
                {
                    _ClearCommand = new RelayCommand(param => this.Clear(), param => true);
                }
                return _ClearCommand;
            }
        }

        /// <summary>
        /// Shipment and Shipment.Returns must be set. The popup's own InvoiceValue, PaymentType,
        /// BillingAccountNumber, NumberOfCopies and SenderID are not reset here.
        /// </summary>
        private void Clear()
        {
            ReturnAddress = new Address();
            Shipment.Reference = "";
            Shipment.DeliveryInstructions = "";
            Shipment.InvoiceValue = new PELVAVIOMoney();
            Shipment.Service = new PELVAVIOServiceType();
            Shipment.PaymentType = BusinessObjects.Enums.PaymentTypes.NONE;
            Shipment.AccountNumber = "";
            Shipment.Returns.MultipleReturns = false;
            Shipment.Returns.ReturnsOnly = false;
        }

        #endregion

        #region PELVAVIOAvailableService Accessible Lists (Haz, Delivery)

        /// <summary>
        /// Returns a list of allowed delivery times based on the passed special services
        /// </summary>
        /// <param name="l">Allowed special services</param>
        /// <returns>List of delivery times</returns>
        private List<DeliverBySpecialServiceOptions> GetTimes(List<SpecialServiceTypes> l)
        {
            List<DeliverBySpecialServiceOptions> times = new List<DeliverBySpecialServiceOptions>();

            foreach (Object o in Enum.GetValues(typeof(DeliverBySpecialServiceOptions)))
            {
                string s = o.ToString();
                SpecialServiceTypes ty = SpecialServiceTypes.PELVAVIO_COD;
                // Uses the same name-based link as GetHaz: a delivery option is kept only when the
                // SpecialServiceTypes value with the same name is in l.
                if (Enum.TryParse(o.ToString(), out ty))
                {
                    if (l.Contains(ty))
                    {
                        times.Add((DeliverBySpecialServiceOptions)o);
                    }
                }
            }
            return times;
        }

        #endregion

        #region Helper

        /// <summary>
        /// Publishes a styled notification through the dispatcher, so it can be called off the UI
        /// thread. It does nothing unless both the aggregator and the dispatcher exist.
        /// </summary>
        private void UpdateNotificationArea(string title, string message, int fontSize, Color color)
        {
            if (_EventAggregator != null && _Dispatcher != null)
            {
                _Dispatcher.BeginInvoke(new Action(() =>
                {
                    _EventAggregator.GetEvent<NotificationAreaEvent>().Publish(new NotificationAreaPayload()
                    {
                        ReadMoreText = message,
                        ReadMoreTextTitle = title,
                        Text = title,
                        FontSize = fontSize,
                        Color = color
                    });
                }));
            }
        }

        /// <summary>
        /// Publishes on the calling thread with default styling. Resolve uses this overload.
        /// </summary>
        private void UpdateNotificationArea(string title, string message)
        {
            if (_EventAggregator != null)
            {
                _EventAggregator.GetEvent<NotificationAreaEvent>().Publish(new NotificationAreaPayload()
                {
                    ReadMoreText = message,
                    ReadMoreTextTitle = title,
                    Text = title
                });
            }
        }

        /// <summary>
        /// Appends a space, the message and a newline for the exception, then does the same for
        /// each inner exception in turn. Example: an outer "A" wrapping "B" appends " A", a
        /// newline, " B" and a newline.
        /// </summary>
        private void FormatException(ref String s, Exception e)
        {
            if (e != null)
                s += " " + e.Message + Environment.NewLine;

            if (e.InnerException != null)
                FormatException(ref s, e.InnerException);
        }

        /// <summary>
        /// Tagged "PELVAVIO Shipping", the same string passed by the direct _Logger calls in
        /// LoadAddress and SetAddress. Without a logger the call does nothing.
        /// </summary>
        public void Log(string message, Priority priority = Priority.High, TraceEventType trace = TraceEventType.Critical, int logNumber = 0)
        {
            if (_Logger != null)
            {
                _Logger.Log(message, "PELVAVIO Shipping", priority, logNumber, trace);
            }
        }

        #endregion

    }
}
