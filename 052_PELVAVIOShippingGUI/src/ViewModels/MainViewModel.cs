/*
 * Main view model for a shipping screen, built on Prism commands and events and a Unity container.
 * It keeps the shipment being edited, the package being added and the running totals for weight,
 * volume and package count. It also holds currency lists, address-book data, tab state, template
 * selection and button state. A change on the pending package raises its PropertyChanged event,
 * which recalculates the totals and caps the package count at 99. Services are either held in
 * fields or resolved from the container when needed. A dispatcher timer asks the update service to
 * check for a new version every six hours.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Printing;
using System.Reflection;
using System.Threading;
using System.Timers;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using PriraVik.BusinessObjects;
using PriraVik.BusinessObjects.Shipping;
using PriraVik.BusinessObjects.PELVAVIO;
using PriraVik.BusinessObjects.UserProfile;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Services.PELVAVIO;
using PriraVik.Languages.Resources;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Events;
using Unity;
using PELVAVIO.Shipping.BusinessObjects;
using PELVAVIO.Shipping.BusinessObjects.DataProviders;
using PELVAVIO.Shipping.BusinessObjects.Enums;
using PELVAVIO.Shipping.BusinessObjects.Integration;
using PELVAVIO.Shipping.BusinessObjects.Models;
using PELVAVIO.Shipping.BusinessObjects.Providers;
using PELVAVIO.Shipping.BusinessObjects.Rate;
using PELVAVIO.Shipping.BusinessObjects.Services;
using PELVAVIO.Shipping.GUI.Models;
using PELVAVIO.Shipping.ServiceAvailability.Services;

using Address = PELVAVIO.Shipping.BusinessObjects.Address;
using AddressBookItem = PriraVik.BusinessObjects.AddressBookItem;
using EnumListItem = PELVAVIO.Shipping.GUI.Models.EnumListItem;
using ILocationProvider = PriraVik.Client.Infrastructure.Services.PELVAVIO.ILocationProvider;
using IProfileSettingsService = PELVAVIO.Shipping.BusinessObjects.IProfileSettingsService;
using ITNTShippingProvider = PELVAVIO.Shipping.BusinessObjects.DataProviders.ITNTShippingProvider;
using SpecialServiceTypes = PELVAVIO.Shipping.BusinessObjects.Enums.SpecialServiceTypes;
using Message = PriraVik.Client.Infrastructure.Message;
namespace PELVAVIO.Shipping.GUI.ViewModels
{
    public partial class MainViewModel : ViewModelBase, IMainViewModel, IBatchHelper
    {
        #region Private and Public Variables


        /// <summary>
        /// Backing field for BatchViewModel; its setter may pass this view model's process logger
        /// on to it.
        /// </summary>
        private BatchPopupViewModel _BatchViewModel;
        /// <summary>
        /// Used to publish DisplayMessageEvent, for example when a shipment would go past 99
        /// packages.
        /// </summary>
        private IEventAggregator _EventAggregator = null;
        /// <summary>
        /// Container used to resolve ILocaleService, IDownloadUpdates and ICurrencyProvider when
        /// they are needed, rather than holding them all in fields.
        /// </summary>
        IUnityContainer _Container;
        
        /// <summary>
        /// Process logger that the BatchViewModel setter copies into the batch view model.
        /// </summary>
        private ITNTShipmentProcessLogging _ShippingProcessLogger;
        private IIntegrationHelper _LinkIntegration;


        private ILogger _Logger = null;
        private IUserSecurityPermissions _SecurityRegistry = null;
        private ObservableCollection<string> _SenderIDs = new ObservableCollection<string>();
        private ObservableCollection<string> _RecipientIDs = new ObservableCollection<string>();
        private ITNTShippingProvider _PELVAVIOShippingProvider;
        private ITNTTemplatesProvider _TemplateProvider;
        private ITNTConfigurationItems _Configuration;
        private IAdddressBookProvider2 _AddressProvider = null;
        private ITNTArticlesProvider _ArticlesProvider;
        private ITNTConsignmentNumbersProvider _ConsignmentProvider;
        private ITNTShipmentValidation _ShipmentValidation;
        private ITNTAvailableService _AvailableService;
        private IEUCountries _EUCountries;
        private IApplicationCommands _Commands = null;
        private IDispatcher _Dispatcher = null;
        private ITNTShip _ShippingProvider;
        private ISharedAddressBook _SharedAddressBook;
        private ObservableCollection<AddressBookItem> _AddressBook = new ObservableCollection<AddressBookItem>();
        private string _SenderID;
        private string _RecipientID;
        private List<EnumListItem> _DocumentOrCommodity = null;
        private List<EnumListItem> _PaymentTypes = null;
        private CertificateOfOrigin _CertificateOfOrigin;
        private ExportDeclaration _ExportDeclaration;
        /// <summary>
        /// Resolved from the container in LoadCurrencies if it is still null. SetDefaultCurrency
        /// and GetDefaultCurrency use it to look up the locale's currency.
        /// </summary>
        private ICurrencyProvider _CurrencyProvider = null;
        /// <summary>
        /// Working list of currencies with unique abbreviations, filled by LoadCurrencies.
        /// CurrencyTypes gets a sorted copy of it.
        /// </summary>
        private ObservableCollection<CountryCurrency> _Currencies = new ObservableCollection<CountryCurrency>();
        /// <summary>
        /// City lookup service that GBAddressCityLookup uses to fill in the city and routing depots
        /// from a postcode.
        /// </summary>
        private ILocationProvider _CityService;
        private List<string> Debug_ShipmentOutput;
        private List<string> Debug_ShipmentInput;
        private IPricingBuilder _RateBuilder;
        private ITNTPricingAPIManager _RateService;
        public IEventAggregator EventAggregator
        {
            get { return _EventAggregator; }
        }

        public ILogger Logger
        {
            get { return _Logger; }
        }

        public IApplicationCommands Commands
        {
            get { return _Commands; }
        }

        public IDispatcher Dispatcher
        {
            get { return _Dispatcher; }
        }

        public ITNTShipmentProcessLogging ShippingProcessLogger
        {
            get { return _ShippingProcessLogger; }
        }

        public IIntegrationHelper LinkIntegration
        {
            get { return _LinkIntegration; }
        }

        public ITNTTemplatesProvider TemplateProvider
        {
            get { return _TemplateProvider; }
        }


        /// <summary>
        /// Setting this property raises PropertyChanged, so views bound to it refresh. The other
        /// three credential properties below work the same way.
        /// </summary>
        public string Rating_UserNameFromSettings
        {
            get { return _Rating_UserNameFromSettings; }
            set
            {
                _Rating_UserNameFromSettings = value;
                OnPropertyChanged("Rating_UserNameFromSettings");
            }
        }
        public string Rating_PasswordFromSettings
        {
            get { return _Rating_PasswordFromSettings; }
            set
            {
                _Rating_PasswordFromSettings = value;
                OnPropertyChanged("Rating_PasswordFromSettings");
            }
        }

        public string Tracking_UserNameFromSettings
        {
            get { return _Tracking_UserNameFromSettings; }
            set
            {
                _Tracking_UserNameFromSettings = value;
                OnPropertyChanged("Tracking_UserNameFromSettings");
            }
        }
        public string Tracking_PasswordFromSettings
        {
            get { return _Tracking_PasswordFromSettings; }
            set
            {
                _Tracking_PasswordFromSettings = value;
                OnPropertyChanged("Tracking_PasswordFromSettings");
            }
        }

        private string _Rating_UserNameFromSettings;
        private string _Rating_PasswordFromSettings;
        private string _Tracking_UserNameFromSettings;
        private string _Tracking_PasswordFromSettings;





        private bool _Button1Enabled;
        private bool _Button2Enabled;
        private bool _Button3Enabled;
        private bool _Button4Enabled;
        /// <summary>
        /// The four button properties hold a visible text and an enabled flag for each button. Each
        /// setter raises PropertyChanged under its own property name.
        /// </summary>
        public bool Button1Enabled
        {
            get { return _Button1Enabled; }
            set
            {
                _Button1Enabled = value;
                OnPropertyChanged("Button1Enabled");
            }
        }

        public bool Button2Enabled
        {
            get { return _Button2Enabled; }
            set
            {
                _Button2Enabled = value;
                OnPropertyChanged("Button2Enabled");
            }
        }

        public bool Button3Enabled
        {
            get { return _Button3Enabled; }
            set
            {
                _Button3Enabled = value;
                OnPropertyChanged("Button3Enabled");
            }
        }

        public bool Button4Enabled
        {
            get { return _Button4Enabled; }
            set
            {
                _Button4Enabled = value;
                OnPropertyChanged("Button4Enabled");
            }
        }
        public string Button1Text
        {
            get { return _Button1Text; }
            set
            {
                _Button1Text = value;
                OnPropertyChanged("Button1Text");
            }
        }
        public string Button2Text
        {
            get { return _Button2Text; }
            set
            {
                _Button2Text = value;
                OnPropertyChanged("Button2Text");
            }
        }
        public string Button3Text
        {
            get { return _Button3Text; }
            set
            {
                _Button3Text = value;
                OnPropertyChanged("Button3Text");
            }
        }

        public string Button4Text
        {
            get { return _Button4Text; }
            set
            {
                _Button4Text = value;
                OnPropertyChanged("Button4Text");
            }
        }

        public string PropName
        {
            get { return _PropName; }
            set
            {
                _PropName = value;
                OnPropertyChanged("PropName");
            }
        }
        /// <summary>
        /// A DispatcherTimer raises Tick on the UI thread, so the handler runs on the same thread
        /// as the bindings.
        /// </summary>
        private DispatcherTimer _downloadTimer;
        private string _PropName;
        /// <summary>
        /// Creates the six-hour update-check timer. Any earlier timer is disabled first, so a
        /// second call does not leave two timers checking for updates.
        /// </summary>
        private void SetupDownloadTimer()
        {
            if (_downloadTimer != null)
            {
                _downloadTimer.IsEnabled = false;
                _downloadTimer = null;
            }
            _downloadTimer = new DispatcherTimer();
            _downloadTimer.Tick += _scaleTimer_Tick;
            // TimeSpan(6, 0, 0) means six hours, zero minutes and zero seconds between checks.
            _downloadTimer.Interval = new TimeSpan(6, 0, 0);
            _downloadTimer.IsEnabled = true;
            _downloadTimer.Start();

        }

        /// <summary>
        /// Timer tick handler. It resolves the update service again on every tick and forces an
        /// update check. All exceptions are swallowed, so a failed check does nothing visible and
        /// the next try comes at the following tick.
        /// </summary>
        private void _scaleTimer_Tick(object sender, EventArgs e)
        {
            try
            {
                IDownloadUpdates downloadUpdatesProvider = _Container.Resolve<IDownloadUpdates>();
                downloadUpdatesProvider.ForceApplicationUpdateCheck();
            }
            catch (Exception ex)
            {
            }
        }

        


        private bool _AllowManualConsignmentEntry;


        public bool AllowManualConsignmentEntry
        {
            get { return _AllowManualConsignmentEntry; }
            set
            {
                _AllowManualConsignmentEntry = value;
                OnPropertyChanged("AllowManualConsignmentEntry");
            }
        }

        private string _IntegrationID;
        public string IntegrationID
        {
            get { return _IntegrationID; }
            set
            {
                _IntegrationID = value;
                OnPropertyChanged("IntegrationID");
            }
        }

        private IProfileSettingsService _ProfileService;

        /// <summary>
        /// Sets the shipment's invoice currency. With an empty code it picks the entry in
        /// CurrencyTypes whose abbreviation matches the locale country's currency. If there is no
        /// locale currency or no list, it uses a new blank currency. With a code, the match ignores
        /// case and trims the code. For example, " eur " becomes "EUR" and matches an entry whose
        /// abbreviation is "Eur". In both branches FirstOrDefault leaves the currency null when
        /// nothing matches.
        /// </summary>
        private void SetDefaultCurrency(string code)
        {
            try
            {
                ILocaleService _localeSVC = _Container.Resolve<ILocaleService>();
                CountryCurrency currentCurrency = _CurrencyProvider.Currency_GetByCountryCode(_localeSVC.CountryCode);
                if (string.IsNullOrEmpty(code))
                {
                    if (currentCurrency != null && CurrencyTypes != null && CurrencyTypes.Count > 0)
                        Shipment.InvoiceValue.Currency = CurrencyTypes.FirstOrDefault(k => k.CurrencyAbbrev == currentCurrency.CurrencyAbbrev);
                    else
                        Shipment.InvoiceValue.Currency = new CountryCurrency();
                }
                else
                {
                    Shipment.InvoiceValue.Currency = CurrencyTypes.FirstOrDefault(k => k.CurrencyAbbrev.ToUpper() == code.ToUpper().Trim());

                }
            }
            catch (Exception ex)
            {
                // The log text starts with the current method name, and FormatException then adds
                // the exception details to it.
                string msg = "Method: " + MethodBase.GetCurrentMethod().Name + Environment.NewLine + "Error" + Environment.NewLine;
                FormatException(ref msg, ex);
                Log(msg, Priority.High, TraceEventType.Error, 0);

            }
        }

        /// <summary>
        /// Runs the postcode city lookup on the receiver address and then on the delivery address.
        /// A null shipment is ignored.
        /// </summary>
        public void GBCityLookup(BusinessObjects.Shipment shipment)
        {
            if (shipment == null) return;

            GBAddressCityLookup(shipment.Receiver);
            GBAddressCityLookup(shipment.Delivery);

        }

        /// <summary>
        /// Fills in the city and domestic routing depots from the postcode. It only acts when the
        /// address has LookupCityFromPostal set, the country trims to "GB" in any case, and the
        /// postcode has at least 3 characters.
        /// </summary>
        private void GBAddressCityLookup(Address address)
        {
            if (address == null) return;
            if (!address.LookupCityFromPostal) return;
            if (string.IsNullOrEmpty(address.Country) || address.Country.Trim().ToUpper() != "GB") return;
            if (string.IsNullOrEmpty(address.PostalCode) || address.PostalCode.Length < 3) return;

            CitySearchCriteria citySC = new CitySearchCriteria();
            citySC.CountryCode = address.Country.Trim();
            citySC.PostalCode = address.PostalCode.Trim();
            List<City> oCA = new List<City>();

            try
            {
                // An exception from the service is swallowed, and oCA keeps its previous value.
                // For the first call that value is an empty list, which sends control to the
                // fallback below.
                oCA = _CityService.GetCities(citySC);
            }
            catch (Exception ex) { }

            if (oCA == null || oCA.Count < 1)
            {
                // Fallback query: the last two characters of the trimmed postcode are replaced
                // with "AA". For example, "AB12 3CD" becomes "AB12 3AA".
                citySC.PostalCode = citySC.PostalCode.Substring(0, citySC.PostalCode.Length - 2) + "AA";
                try
                {
                    oCA = _CityService.GetCities(citySC);
                }
                catch (Exception ex) { }
            }

            // Only the first returned city is used. Its name and all four origin and destination
            // depot codes are copied onto the address.
            if (oCA?.Count > 0)
            {
                address.City = oCA[0].CityName;
                address.Routing.DomDestinationDepotAlpha = oCA[0].DomDestinationDepotAlpha;
                address.Routing.DomDestinationDepotNumeric = oCA[0].DomDestinationDepotNumeric;
                address.Routing.DomOriginDepotAlpha = oCA[0].DomOriginDepotAlpha;
                address.Routing.DomOriginDepotNumeric = oCA[0].DomOriginDepotNumeric;

            }
        }

        /// <summary>
        /// Same choice as the empty-code branch of SetDefaultCurrency, but the currency is returned
        /// instead of assigned, and no exception is caught here. It returns null when the locale
        /// currency is not in CurrencyTypes.
        /// </summary>
        private CountryCurrency GetDefaultCurrency()
        {
            ILocaleService _localeSVC = _Container.Resolve<ILocaleService>();
            CountryCurrency currentCurrency = _CurrencyProvider.Currency_GetByCountryCode(_localeSVC.CountryCode);
            if ((currentCurrency != null) && (CurrencyTypes != null) && (CurrencyTypes.Count > 0))
                return CurrencyTypes.FirstOrDefault(k => k.CurrencyAbbrev == currentCurrency.CurrencyAbbrev);

            return new CountryCurrency();
        }

        private bool _ShowTemplate;
        /// <summary>
        /// Each time this is set, the switch icon's tooltip is set to one of two resource strings
        /// based on the new value, so the tooltip always matches ShowTemplate.
        /// </summary>
        public bool ShowTemplate
        {
            get { return _ShowTemplate; }
            set
            {
                _ShowTemplate = value;
                if (value)
                    SwitchIconToolTipText = PriraVik.Languages.Resources.Resources.ShowLinkOrderID;
                else
                    SwitchIconToolTipText = PriraVik.Languages.Resources.Resources.ShowTemplateDropDown;
                OnPropertyChanged("ShowTemplate");
            }
        }
        private string _SwitchIconToolTipText;
        public string SwitchIconToolTipText
        {
            get { return _SwitchIconToolTipText; }
            set
            {
                _SwitchIconToolTipText = value;
                OnPropertyChanged("SwitchIconToolTipText");
            }
        }
        private RelayCommand _ToggleLookupCommand;
        /// <summary>
        /// Created on first access and always executable. It flips ShowTemplate, and that setter
        /// also updates the tooltip.
        /// </summary>
        public ICommand ToggleLookupCommand
        {
            get
            {
                if (_ToggleLookupCommand == null)
                {
                    _ToggleLookupCommand = new RelayCommand(
                        (param) =>
                        {
                            ShowTemplate = !ShowTemplate;
                        },
                        (param) => true);
                }
                return _ToggleLookupCommand;
            }
        }

        private ShippingTemplatesPopupViewModel _TemplateViewModel;
        public ShippingTemplatesPopupViewModel TemplateViewModel
        {
            get { return _TemplateViewModel; }
            set
            {
                _TemplateViewModel = value;
                OnPropertyChanged("TemplateViewModel");
            }
        }

        /// <summary>
        /// The new batch view model's logger is replaced with this one's, but only when it already
        /// has a non-null logger.
        /// </summary>
        public BatchPopupViewModel BatchViewModel
        {
            get { return _BatchViewModel; }
            set
            {
                _BatchViewModel = value;
                if (_BatchViewModel.ShippingProcessLogger != null) _BatchViewModel.ShippingProcessLogger = _ShippingProcessLogger;
                OnPropertyChanged("BatchViewModel");
            }
        }

        private bool _TabsVisible;
        public bool TabsVisible
        {
            get { return _TabsVisible; }
            set
            {
                _TabsVisible = value;
                OnPropertyChanged("TabsVisible");
            }
        }

        private ShippingHistoryViewModel _HistoryViewModel;
        public ShippingHistoryViewModel HistoryViewModel
        {
            get { return _HistoryViewModel; }
            set
            {
                _HistoryViewModel = value;
                OnPropertyChanged("HistoryViewModel");

            }
        }
        private bool _TabShipSelected;
        /// <summary>
        /// Selecting the ship tab calls SetCursorField before the change is announced. Deselecting
        /// only stores the value.
        /// </summary>
        public bool TabShipSelected
        {
            get { return _TabShipSelected; }
            set
            {
                _TabShipSelected = value;
                if (value) SetCursorField();
                OnPropertyChanged("TabShipSelected");
            }
        }

        private bool _TabBatchSelected;
        public bool TabBatchSelected
        {
            get { return _TabBatchSelected; }
            set
            {
                _TabBatchSelected = value;
                OnPropertyChanged("TabBatchSelected");

            }
        }

        private bool _TabTemplatesSelected;
        public bool TabTemplatesSelected
        {
            get { return _TabTemplatesSelected; }
            set
            {
                _TabTemplatesSelected = value;
                OnPropertyChanged("TabTemplatesSelected");

            }
        }

        private bool _TabHistorySelected;
        /// <summary>
        /// The selection state is passed on to HistoryViewModel, so HistoryViewModel must already
        /// be assigned before this is set.
        /// </summary>
        public bool TabHistorySelected
        {

            get { return _TabHistorySelected; }
            set
            {
                _TabHistorySelected = value;
                HistoryViewModel.TabShippingHistorySelected = value;
                OnPropertyChanged("TabHistorySelected");

            }
        }
        private List<PELVAVIOServiceType> _ServiceTypes;
        private string _UniqueShippingID;
        public string UniqueShippingID
        {
            get { return _UniqueShippingID; }
            set
            {
                _UniqueShippingID = value;
                OnPropertyChanged("UniqueShippingID");
            }
        }
        private TemplateItem _SelectedTemplate;
        /// <summary>
        /// Change notification is raised first. ShipTemplate is called only when the template has a
        /// database ID, so selecting an item without one, or clearing the selection, just updates
        /// the binding.
        /// </summary>
        public TemplateItem SelectedTemplate
        {
            get { return _SelectedTemplate; }
            set
            {
                _SelectedTemplate = value;
                OnPropertyChanged("SelectedTemplate");

                if (value != null && value.DatabaseID.HasValue)
                {
                    ShipTemplate(value.DatabaseID.Value);
                }
            }

        }

        /// <summary>
        /// Adds each currency from the provider whose abbreviation is not already in _Currencies.
        /// This avoids duplicates within one result and across repeated calls. For example, USD,
        /// EUR, USD gives _Currencies USD, EUR and CurrencyTypes EUR, USD, because CurrencyTypes is
        /// a new list sorted by abbreviation.
        /// </summary>
        private void LoadCurrencies()
        {
            if (_CurrencyProvider == null) _CurrencyProvider = _Container.Resolve<ICurrencyProvider>();
            var currency_list = _CurrencyProvider.Currency_Get();
            foreach (CountryCurrency cc in currency_list)
            {
                int ix = _Currencies.Count(k => k.CurrencyAbbrev == cc.CurrencyAbbrev);
                if (ix == 0) _Currencies.Add(cc);
            }
            CurrencyTypes = _Currencies.OrderBy(k => k.CurrencyAbbrev).ToList();
        }

        private List<HazardousSpecialServiceTypes> _HazTypes;
        public List<HazardousSpecialServiceTypes> HazTypes
        {
            get { return _HazTypes; }
            set
            {
                _HazTypes = value;
                OnPropertyChanged("HazTypes");

            }
        }

        private bool _TemplateUI;
        public bool TemplateUI
        {
            get { return _TemplateUI; }
            set
            {
                _TemplateUI = value;
                OnPropertyChanged("TemplateUI");
            }
        }

        private GUIPackage _NewPackage;

        /// <summary>
        /// Unhooks the change handler from the old package and hooks it to the new one, so only the
        /// current package drives the totals. When there was no previous package, package templates
        /// are enabled.
        /// </summary>
        public GUIPackage NewPackage
        {
            get { return _NewPackage; }
            set
            {
                if (_NewPackage != null) _NewPackage.PropertyChanged -= _NewPackage_PropertyChanged;
                else EnablePackageTemplate = true;
                _NewPackage = value;
                OnPropertyChanged("NewPackage");
                if (value != null) _NewPackage.PropertyChanged += _NewPackage_PropertyChanged;
            }
        }


        /// <summary>
        /// Recalculates totals as the pending package changes. Property names are compared in upper
        /// case, and &amp;&amp; binds tighter than ||. So a TotalVolume change counts only when
        /// Volume has a value, and a TotalWeight change only when Weight has a value.
        /// </summary>
        private void _NewPackage_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName.ToUpper() == "TOTALVOLUME" && NewPackage.Volume.HasValue ||
                e.PropertyName.ToUpper() == "TOTALWEIGHT" && NewPackage.Weight.HasValue)
            {
                // Projected package count is the new package quantity plus the packages already on
                // the shipment. For example, 95 existing plus a quantity of 5 gives 100, which
                // goes over the 99 limit.
                TotalShipmentPackages = NewPackage.Quantity + Shipment.TotalPackages;
                if (TotalShipmentPackages > 99)
                {
                    // Over the limit, the user is warned and focus moves back to the quantity
                    // field. The totals go back to the shipment's own values and the box selection
                    // is cleared.
                    Message m = new Message { Title = PriraVik.Languages.Resources.Resources.PackageCountExceeded, MessageContents = PriraVik.Languages.Resources.Resources.PackageCountMax99 };
                    _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(m);
                    NewPackage.QtyFocus = true;
                    //Reset everything on exceeding max.
                    TotalShipmentPackages = Shipment.TotalPackages;
                    TotalShipmentVolume = Shipment.TotalVolume;
                    TotalShipmentWeight = Shipment.TotalWeight;
                    NewPackage.Box = new PELVAVIOBoxItem();
                }
                else
                {
                    // Under the limit, both the volume and the weight totals are recalculated,
                    // whichever of the two changed.
                    CalcShipmentTotals("TOTALVOLUME");
                    CalcShipmentTotals("TOTALWEIGHT");
                }
            }
            else if (e.PropertyName.ToUpper() == "QUANTITY" && NewPackage.Quantity > 0)
            {
                // A positive quantity change recalculates all totals, including the package count.
                CalcShipmentTotals();
            }
        }


        /// <summary>
        /// Recalculates the displayed totals as the shipment totals plus the pending package's
        /// totals. "ALL" covers both volume and weight, and "TOTALVOLUME" or "TOTALWEIGHT" covers
        /// only one of them.
        /// </summary>
        private void CalcShipmentTotals(string property = "ALL")
        {
            int nQty = 0;
            if (NewPackage == null)
            {
                // Creates a blank pending package if there is none. It has no box, is flagged as
                // new and is indexed after the existing packages. Setting NewPackage also hooks up
                // its change handler.
                NewPackage = new GUIPackage();
                NewPackage.Box = null;
                NewPackage.NewPackage = true;
                NewPackage.Index = Shipment.Packages.Count;
            }
            if (Shipment == null) Shipment = new Models.Shipment();

            // Whichever of these the chosen case does not set stays zero, and the check below then
            // leaves that displayed total unchanged.
            decimal Weight = default(decimal);
            decimal Volume = default(decimal);
            switch (property)
            {
                case "ALL":
                    if (NewPackage.TotalVolume.HasValue) Volume = NewPackage.TotalVolume.Value + Shipment.TotalVolume;
                    else Volume = Shipment.TotalVolume;
                    if (NewPackage.TotalWeight.HasValue) Weight = NewPackage.TotalWeight.Value + Shipment.TotalWeight;
                    else Weight = Shipment.TotalWeight;
                    break;
                case "TOTALVOLUME":
                    if (NewPackage.TotalVolume.HasValue) Volume = NewPackage.TotalVolume.Value + Shipment.TotalVolume;
                    else Volume = Shipment.TotalVolume;
                    break;
                case "TOTALWEIGHT":
                    if (NewPackage.TotalWeight.HasValue) Weight = NewPackage.TotalWeight.Value + Shipment.TotalWeight;
                    else Weight = Shipment.TotalWeight;
                    break;
                default:
                    break;
            }
            // Truncates, rather than rounds, to three decimal places. For example, 12.34567
            // becomes 12.345. A result of exactly zero leaves the previous total in place.
            if (Volume != decimal.Zero) TotalShipmentVolume = Math.Truncate(Volume * 1000) / 1000;
            if (Weight != decimal.Zero) TotalShipmentWeight = Math.Truncate(Weight * 1000) / 1000;
            // The pending quantity is counted only outside an add-package operation and only when
            // the package has a weight or a volume total. Otherwise the count is the shipment's
            // packages alone.
            if (!AddingPackage && (NewPackage.TotalWeight.HasValue || NewPackage.TotalVolume.HasValue)) nQty = NewPackage.Quantity;
            TotalShipmentPackages = Shipment.TotalPackages + nQty;
            // Commercial invoice totals are recalculated after every change to the shipment
            // totals.
            CalcCommericialInvoiceTotals();
        }


        private decimal _TotalShipmentWeight;
        /// <summary>
        /// Displayed running weight, including the pending package. It is set by CalcShipmentTotals
        /// and reset when the 99-package limit is exceeded.
        /// </summary>
        public decimal TotalShipmentWeight
        {
            get { return _TotalShipmentWeight; }
            set
            {
                _TotalShipmentWeight = value;
                OnPropertyChanged("TotalShipmentWeight");
            }
        }

        private decimal _TotalShipmentVolume;
        public decimal TotalShipmentVolume
        {
            get { return _TotalShipmentVolume; }
            set
            {
                _TotalShipmentVolume = value;
                OnPropertyChanged("TotalShipmentVolume");
            }
        }

        private int _TotalShipmentPackages;
        /// <summary>
        /// Displayed package count. It can include the pending package's quantity before that
        /// package is added to the shipment.
        /// </summary>
        public int TotalShipmentPackages
        {
            get { return _TotalShipmentPackages; }
            set
            {
                _TotalShipmentPackages = value;
                OnPropertyChanged("TotalShipmentPackages");
            }
        }

        private bool _EnablePackageTemplate;

        private bool _EnablePrintAllButton;

        private bool _EnablePrintSomeButton;

        private bool _EnableSaveButton;



        private List<LithiumBatteryCategories> _LithiumBatteryTypes;

        private List<EnumListItem> _CustomsControlled;


        private string _RecipientCompany;


        private string _RecipientCompany2;


        private string _RecipientContact;


        private string _RecipientContact2;

        private string _RecipientID2;

        private string _SenderCompany;

        private string _SenderContact;

        private ShipScreenFocus _ShipScreenFocusManager;
        private ObservableCollection<PELVAVIOBoxItem> _BoxList;


        private bool _ShowDimensionsCodeFirst;

        private ObservableCollection<string> _SenderCompanies;



        private ObservableCollection<string> _SenderContacts;


        private string _DeliveryInstructionsCaption;
        private string _RequiredSpecialInstructions;



        private bool _DeliveryInstructionsVisible;


        private ObservableCollection<string> _RecipientCompanies;

        private ObservableCollection<string> _RecipientContacts;


        private RelayCommand _RebindSpecialServicesTextCommand;

        private bool _DisplayInsurance;

        /// <summary>
        /// Shipment being edited. Its totals are the base for all the running totals above.
        /// </summary>
        private Models.Shipment _Shipment;



        private ICommand _DeleteGroupReceiverItemCommand;

        private bool _IsRecieverPaymentType;
        private bool _AllowSenderEdit;

        private bool _RalriNiaEnabled;

        private ObservableCollection<ProcessingMethod> _ProcessingMethods;

        private ProcessingMethod _ProcessingMethod;

        private bool _EnablePaymentType;

        private int _DeliveryInstructionsMaxLength;

        private bool _EnableACSDocument;

        private string _RemainingConsignmentNumbers;

        private bool _LoadingTemplate;

        private bool _TemplateView;


        private bool _HistoryVisible;




        private bool _TemplatesVisible;



        private bool _BatchVisible;

        private bool _EnableCustomsControlledCheckbox;

        /// <summary>
        /// While this is set, CalcShipmentTotals leaves the pending package's quantity out of
        /// TotalShipmentPackages.
        /// </summary>
        private bool _AddingPackage;




        private Address _SelectedGroupReceiver;

        private bool _GroupShipmentComplete;

        private bool _OutboundWithReturnComplete;

        private bool _CancelReturn;

        private GroupShipSortType _GroupSortType;

        private List<string> _GroupShipmentErrors;

        private bool _IsBatchPrintFromHold;

        private bool _RatingEnabled;

        #endregion


        List<string> _ArticleDescriptions;



        private bool _UseNewShippingService;





        private RelayCommand _AddPackageCommand;

        private RelayCommand _EditCommoditiesCommand;

        private RelayCommand _ClearCommand;

        private string _SystemID;

        private RelayCommand _EDICommand;

        private RelayCommand _ExportCommand;

        private Dictionary<string, string> _YesNo;

        /// <summary>
        /// Sorted currency list rebuilt by LoadCurrencies and searched by abbreviation when a
        /// currency is chosen.
        /// </summary>
        private List<CountryCurrency> _CurrencyTypes;




        private List<DeliverBySpecialServiceOptions> _DeliveryTimes;


        private List<SpecialServiceTypes> _AllowedSpecialServices;


        private bool _DoClear;

        private bool _PrintFromShipForm;

        private Address _BatchSender;

        private bool _Reprint;

        private RelayCommand _SearchAddressCommand;

        private bool _DisplayDryIce;

        private RelayCommand _EditSpecialServiceCommand;

        private bool _DefaultSenderSet;

        private bool _LoadingAddressBooks;

        private bool _FocusStart;

        MRN _TDocMRN;

        private int _TotalGroupReceivers;


        private RelayCommand _EditAddressCommand;

        private ICommand _CloseCommand;

        private ICommand _CommercialInvoiceCommand;

        private bool _Consolidate;

        private bool _FromHistory;

        private bool _ConsolidationPrompt;

        private ObservableCollection<Profile> _UserProfiles;

        private Profile _UserProfile;

        private CursorFieldOnClear _SetCursorFieldOnClear;



        private List<ProfileItem> _UserProfileItems;

        private bool _CIView;

        /// <summary>
        /// Unlike _downloadTimer, a System.Timers.Timer raises Elapsed on a thread-pool thread by
        /// default, not on the UI dispatcher.
        /// </summary>
        private System.Timers.Timer _timer;
    }
}
