/*
 * Backs a popup that lists saved shipment records, shows the packages and articles of the selected
 * row, and starts follow-up actions on them: tracking, print, ship, edit, delete, batch printing
 * of held shipments, ship-date change, a combined CCI, export and an end-of-day close. Searches
 * run through SearchHistory, which reads the search criteria, narrows access by user and group,
 * loads rows on a background task and refills ShippingHistory on the dispatcher.
 * LoadingShipmentHistory, BatchPrintFromHoldProcessing and _CloseInProcess act as shared gates
 * that keep loads from overlapping. Most actions follow one shape: a Task.Run that fetches full
 * shipments from the shipping provider, then a continuation that moves the result to the UI thread
 * and publishes an event-aggregator event for another module. Setting CloseView switches the same
 * instance into close mode, which narrows the criteria to shipped items of one day and subscribes
 * ContinueClose to the manifest selection event.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Data;
using System.Windows;
using System.Windows.Input;
using Unity;
using Microsoft.Practices.Prism.Events;
using PriraVik.Client.Infrastructure;
using PELVAVIO.Shipping.GUI.Views;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PELVAVIO.Shipping.GUI.Events;
using PELVAVIO.Shipping.GUI.Models;
using PELVAVIO.Shipping.BusinessObjects;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Services.PELVAVIO;
using PELVAVIO.Shipping.BusinessObjects.DataProviders;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Settings;
using PELVAVIO.Shipping.BusinessObjects.Events;
using PriraVik.Client.Infrastructure.Authentication;
using PELVAVIO.Shipping.BusinessObjects.Models;
using PriraVik.Languages.Resources;
using PriraVik.BusinessObjects.PELVAVIO;
using System.Collections.ObjectModel;
using System.Threading;
using System.Text.RegularExpressions;
using System.Windows.Controls;
using PELVAVIO.Shipping.BusinessObjects.Enums;
using PriraVik.BusinessObjects;
using PriraVik.BusinessObjects.Shipping;
using PriraVik.Client.Infrastructure.DataProviders;
using PELVAVIO.Shipping.BusinessObjects.Services;
using PELVAVIO.Shipping.BusinessObjects.Providers;
using PriraVik.BusinessObjects.Enums;
using PELVAVIO.Shipping.BusinessObjects.Integration;

using ITNTShippingProvider = PELVAVIO.Shipping.BusinessObjects.DataProviders.ITNTShippingProvider;
using Package = PELVAVIO.Shipping.BusinessObjects.Package;
using RequestedDocuments = PELVAVIO.Shipping.BusinessObjects.RequestedDocuments;
using ShipmentWriteBackInformation = PELVAVIO.Shipping.BusinessObjects.ShipmentWriteBackInformation;
using CloseReply = PELVAVIO.Shipping.BusinessObjects.CloseReply;
using CloseRequest = PELVAVIO.Shipping.BusinessObjects.CloseRequest;
using Message = PriraVik.Client.Infrastructure.Message;
using ShipmentSearchCriteria = PELVAVIO.Shipping.BusinessObjects.ShipmentSearchCriteria;
using ShipmentStatus = PELVAVIO.Shipping.BusinessObjects.ShipmentStatus;
using Shipment = PELVAVIO.Shipping.BusinessObjects.Shipment;
namespace PELVAVIO.Shipping.GUI.ViewModels
{
    /// <summary>
    /// Window plumbing (Caption, WindowState, Container, OnPropertyChanged) comes from
    /// PopupViewModelBase; this class adds the history data, selection details and commands on top
    /// of it.
    /// </summary>
    public class ShippingHistoryViewModel : PopupViewModelBase, IShippingHistoryViewModel
    {
        /// <summary>
        /// Event bus used for every cross-module request this class makes and for every refresh
        /// trigger it receives.
        /// </summary>
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        /// <summary>
        /// Stored at construction; none of the shown members read it.
        /// </summary>
        private IUserSecurityPermissions _SecurityRegistry;

        /// <summary>
        /// Shipping data provider, resolved in the constructor; every GetAsync load of a full
        /// shipment and every UpdateStatus call in this class goes through it.
        /// </summary>
        private ITNTShippingProvider _ShippingProvider;
        private IApplicationCommands _Commands;
        /// <summary>
        /// Optional process logger; LogPerformance checks it for null before writing.
        /// </summary>
        private ITNTShipmentProcessLogging _ShippingProcessLogger;
        private IAdddressBookProvider2 _AddressProvider;
        /// <summary>
        /// Injected dispatcher that background continuations use to push changes back onto the UI
        /// thread.
        /// </summary>
        private IDispatcher _Dispatcher;
        /// <summary>
        /// Public access to the injected dispatcher; SetPackageItems and SearchHistory go through
        /// this property, the other methods through the field.
        /// </summary>
        public IDispatcher Dispatcher 
        {
            get { return _Dispatcher; }
        }

        /// <summary>
        /// Resolved from the container on every access rather than held in a field, so each delete
        /// step gets whatever IIntegrationHelper registration is current at that moment.
        /// </summary>
        private IIntegrationHelper _LinkIntegration
        {
            get { return _Container.Resolve<IIntegrationHelper>(); }
        }

        /// <summary>
        /// Stores the injected services, subscribes to events, resolves the remaining services and
        /// sets defaults. Any exception thrown here is caught with no handling, so every field
        /// assigned after the failing step stays null for the life of the instance.
        /// </summary>
        public ShippingHistoryViewModel(IShippingHistoryView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry, IApplicationCommands commands, IDispatcher dispatcher)
            : base(view, container, "Shipping History", "PELVAVIO Shipping", "ShippingHistory", PopupWindowState.Normal)
        {
            
            try
            {
                _Commands = commands;

                _EventAggregator = eventaggregator;
                _Container = container;
                _Logger = logger;
                _SecurityRegistry = securityRegistry;
                _Dispatcher = dispatcher;

                // Subscriptions are made before the provider and criteria exist; a handler that
                // ran this early would find SearchHistory returning at its checks on the tab flag
                // or on null criteria.
                RegisterEvents();

                _ShippingProvider = _Container.Resolve<ITNTShippingProvider>();
                // ConfigurationItems is the store CloseShipping and ContinueClose read setting
                // values from, by the keys of the registered configuration items.
                ConfigurationItems = base.Container.Resolve<ITNTConfigurationItems>();
                _ShippingProcessLogger = _Container.Resolve<ITNTShipmentProcessLogging>();
                _AddressProvider = _Container.Resolve<IAdddressBookProvider2>();

                // Starts with the range-start watermark; the CloseView setter swaps it to the
                // single ship-date text in close mode and back when leaving.
                ShipDateWaterMarkText = Resources.ShipDateStart;

                // Criteria object shared with the search: SearchHistory reads its Criteria,
                // AllLocations and DatabaseType, while the SenderID and CloseView setters and
                // Clear write into it.
                ShippingHistorySearchCriteria = new ShipmentHistorySearch(_Container,_EventAggregator);

                // Starts wide enough for the whole virtual desktop; the CloseView setter narrows
                // it to 970.
                MaxWidth = System.Windows.SystemParameters.VirtualScreenWidth;

                // Holds the manifest copy counts that ContinueClose copies into the close request.
                RequestedDocuments = new RequestedDocuments();

                SetTrackingInstalled();
            }
            catch (Exception)
            {
            }

            
        }

        /// <summary>
        /// Search and shipment-changed events both end in SearchHistory, skipped while a load is
        /// already running; address reloads rebuild the sender list; the batch-print completion
        /// event reopens searching; the link edit event opens a shipment for editing.
        /// </summary>
        private void RegisterEvents()
        {
            _EventAggregator.GetEvent<SearchShipmentHistoryEvent>().Subscribe(SearchShipmentHistoryHandler);
            _EventAggregator.GetEvent<PELVAVIOShipmentChangedEvent>().Subscribe(PELVAVIOShipmentChanged);
            _EventAggregator.GetEvent<PELVAVIOAddressesReloadCompleted>().Subscribe(LoadSenders);
            _EventAggregator.GetEvent<BatchPrintFromHoldProcessingCompleteEvent>().Subscribe(ClearBatchPrintFromHoldProcessing);

            _EventAggregator.GetEvent<LinkEditShipmentEvent>().Subscribe(EditItemFromLink);

            
        }

        /// <summary>
        /// Sets TrackingInstalled by asking whether a type can be found for the tracking view model
        /// name that the application commands expose; a null type means no tracking module, and any
        /// exception leaves the flag at its false default.
        /// </summary>
        private void SetTrackingInstalled()
        {
            try
            {
                IApplicationCommands _Commands = _Container.Resolve<IApplicationCommands>();
                System.Type vmTracking = GetTypes.ReturnType(_Commands.ViewModelName_Tracking);
                if (vmTracking == null) TrackingInstalled = false;
                else TrackingInstalled = true;
            }
            catch (Exception)
            {
            }
        }

        private RelayCommand _TrackHistoryItemCommand;
        /// <summary>
        /// Created on first get and always executable; it acts only on string parameters, which are
        /// taken as consignment numbers.
        /// </summary>
        public ICommand TrackHistoryItemCommand
        {
            get
            {
                if (_TrackHistoryItemCommand == null)
                {
                    _TrackHistoryItemCommand = new RelayCommand(
                        param =>
                        {
                            if (param != null && param is string)
                            {
                                Track((string)param);
                            }
                        }
                        , Param => true);
                }
                return _TrackHistoryItemCommand;
            }
        }

        /// <summary>
        /// Builds tracking arguments for the listed row with the given consignment number and
        /// publishes them for the tracking module. The origin country comes from the row itself for
        /// domestic shipments, and from the sender's full address-book entry for others. Any
        /// failure along the way is logged and shown in the notification area instead of reaching
        /// the caller.
        /// </summary>
        private void Track(string consignmentNumber)
        {
            try
            {
                // First, not FirstOrDefault: a number absent from the loaded rows throws here and
                // lands in the catch below. With duplicate numbers the earliest row wins, and rows
                // are held in ship-date order.
                ShipmentWriteBackInformation row = ShippingHistory.First(k => k.ConsignmentNumber == consignmentNumber);
                TrackShipmentEventArgs args = new TrackShipmentEventArgs();
                args.DetailScans = true;
                args.IsPELVAVIO = true;
                args.TrackingNumber = consignmentNumber;

                // Domestic rows carry the origin country directly, so no address lookup is needed.
                if (row.Domestic)
                    args.OriginCountryCode = row.Country;
                else
                {
                    // Looks up the sender code in the shared address book to get its ID, then
                    // loads the full address to read its country; when the provider returns null
                    // the origin country stays unset.
                    IAdddressBookProvider2 _Provider = _Container.Resolve<IAdddressBookProvider2>();
                    AdressBookLookupItem item = _SharedAddressBook.Addresses.FirstOrDefault(k => k.Code == row.SenderID);
                    PriraVik.BusinessObjects.AddressBookItem _Item = _Provider.Get((int)item.ID);
                    if (_Item != null)
                        args.OriginCountryCode = _Item.Address.Country;
                }

                // Domestic flag and account number are copied from the row for both branches.
                args.IsDomestic = row.Domestic;
                args.AccountNumber = row.AccountNumber;

                _EventAggregator.GetEvent<TrackPackageRequested>().Publish(args);
            }
            catch (Exception ex)
            {
                _Logger.Log(Resources.Error + Environment.NewLine + ex.Message, "PELVAVIO Shipping", Priority.Medium, 0, TraceEventType.Error);
                UpdateNotificationArea(Resources.Error, Resources.Error + Environment.NewLine + ex.Message);
            }
        }


        private bool _TrackingInstalled = false;
        /// <summary>
        /// Set once during construction by SetTrackingInstalled.
        /// </summary>
        public bool TrackingInstalled
        {
            get { return _TrackingInstalled; }
            set { _TrackingInstalled = value; OnPropertyChanged("TrackingInstalled"); }
        }

        private ISharedAddressBook _SharedAddressBook;
        /// <summary>
        /// Assigned through its public setter; while null, LoadSenders produces an empty list and
        /// SetUpdateShipDate returns early.
        /// </summary>
        public ISharedAddressBook SharedAddressBook
        {
            get { return _SharedAddressBook; }
            set { _SharedAddressBook = value; OnPropertyChanged("SharedAddressBook"); }
        }

        /// <summary>
        /// Handler for the batch-print completion event: clears the gate BatchPrintHold set, so
        /// SearchHistory stops returning early, then refreshes unless a load is already running.
        /// </summary>
        private void ClearBatchPrintFromHoldProcessing(string s = "")
        {
            BatchPrintFromHoldProcessing = false;
            if (!LoadingShipmentHistory) SearchHistory(s);
        }
        
        /// <summary>
        /// Handler for external search requests; skipped while a load runs so no second load queues
        /// behind the wait loop in SearchHistory.
        /// </summary>
        private void SearchShipmentHistoryHandler(string s)
        {
            if (!LoadingShipmentHistory) SearchHistory(s);
        }
        /// <summary>
        /// Refresh after a shipment was changed elsewhere, under the same in-progress guard.
        /// </summary>
        private void PELVAVIOShipmentChanged(string s)
        {
            if (!LoadingShipmentHistory) SearchHistory(s);
        }

        /// <summary>
        /// Writes a timing marker through the process logger under the fixed tag ShipHistoryVM;
        /// does nothing when that logger was not resolved or the message is null or empty.
        /// </summary>
        public void LogPerformance(string msg)
        {
            if (_ShippingProcessLogger != null && !String.IsNullOrEmpty(msg))
            {
                _ShippingProcessLogger.LogMessage("ShipHistoryVM", msg);
            }
        }

        /// <summary>
        /// Builds the one-line shipment summary for the selected row from localized labels and the
        /// row's own totals. Example: PackageCount 3, TotalWeight 12.5 and TotalVolume 0.2 give
        /// "&lt;Shipment&gt; &lt;TotalPackages&gt;  3  - &lt;TotalWeight&gt;  12.5
        /// &lt;Kilograms&gt; - &lt;TotalVolume&gt;  0.2 &lt;CubicMeter&gt;", with resource texts
        /// shown in angle brackets. With no selection the previous text stays.
        /// </summary>
        private void SetTotalPackagesString()
        {
            if (_SelectedHistoryItem == null) return;
            string TotalPackages = Resources.Shipment + " " + Resources.TotalPackages + "  " + _SelectedHistoryItem.PackageCount.ToString() + " ";
            string TotalWeight = Resources.TotalWeight + "  " + _SelectedHistoryItem.TotalWeight.ToString() + " " + Resources.Kilograms;
            string TotalVolume = Resources.TotalVolume + "  " + _SelectedHistoryItem.TotalVolume.ToString() + " " + Resources.CubicMeter;
            TotalPackagesString = TotalPackages + " - " + TotalWeight + " - " + TotalVolume;
        }

        private string _TotalPackagesString;
        public string TotalPackagesString
        {
            get { return _TotalPackagesString; }
            set { _TotalPackagesString = value; OnPropertyChanged("TotalPackagesString"); }
        }

        /// <summary>
        /// Builds two summary lines: one for the selected shipment's articles and, when a package
        /// is also selected, one for that package. The shipment line uses totals stored on the row,
        /// while the package's customs total is summed here from its articles and printed with two
        /// decimals.
        /// </summary>
        private void SetTotalArticleString()
        {
            if (_SelectedHistoryItem == null) return;
            string TotalPackages = Resources.Shipment + " " + Resources.TotalArticles + "  " + _SelectedHistoryItem.ArticleCount.ToString() + " ";
            string TotalWeight = Resources.TotalWeight + "  " + _SelectedHistoryItem.TotalArticleWeight.ToString() + " " + Resources.Kilograms;
            // Needs Currency to be set, which SetPackageItems does once the selected shipment has
            // loaded.
            string TotalVol = Resources.Total_Customs_Value + "  " + _SelectedHistoryItem.TotalArticleValue.ToString() + " " + Currency.CurrencyAbbrev;
            TotalShipmentArticleString = TotalPackages + " - " + TotalWeight + " - " + TotalVol;

            if (_SelectedPackageItem == null) return;
            // Example: articles with customs amounts 10.5 and 4.25 give 14.75, shown as "14.75";
            // an empty article list gives "0.00".
            decimal totalcustoisvalue = 0;
            foreach (PELVAVIOArticle art in _SelectedPackageItem.Articles)
            {
                totalcustoisvalue += art.CustomsValue.Amount;
            }

            TotalPackages = Resources.Package + " " + Resources.TotalArticles + "  " + _SelectedPackageItem.Articles.Count.ToString() + " ";
            TotalWeight = Resources.TotalWeight + "  " + _SelectedPackageItem.TotalWeight.ToString() + " " + Resources.Kilograms;
            TotalVol = Resources.Total_Customs_Value + "  " + totalcustoisvalue.ToString("0.00") + " " + Currency.CurrencyAbbrev;
            TotalPackageArticleString = TotalPackages + " - " + TotalWeight + " - " + TotalVol;

        }

        private string _TotalShipmentArticleString;
        public string TotalShipmentArticleString
        {
            get { return _TotalShipmentArticleString; }
            set { _TotalShipmentArticleString = value; OnPropertyChanged("TotalShipmentArticleString"); }
        }

        private string _TotalPackageArticleString;
        public string TotalPackageArticleString
        {
            get { return _TotalPackageArticleString; }
            set { _TotalPackageArticleString = value; OnPropertyChanged("TotalPackageArticleString"); }
        }

        private CountryCurrency _Currency;
        /// <summary>
        /// Replaced with the loaded shipment's currency each time SetPackageItems completes for the
        /// still-selected row; read by both article total lines.
        /// </summary>
        public CountryCurrency Currency
        {
            get { return _Currency; }
            set { _Currency = value; OnPropertyChanged("Currency"); }
        }

        private RequestedDocuments _RequestedDocuments;
        /// <summary>
        /// Copy counts for the summary, detailed and PDF manifests, read when a close request is
        /// built.
        /// </summary>
        public RequestedDocuments RequestedDocuments
        {
            get { return _RequestedDocuments; }
            set { _RequestedDocuments = value; OnPropertyChanged("RequestedDocuments"); }
        }

        private string _ShipDateWaterMarkText;
        public string ShipDateWaterMarkText
        {
            get { return _ShipDateWaterMarkText; }
            set { _ShipDateWaterMarkText = value; OnPropertyChanged("ShipDateWaterMarkText"); }
        }

        private ITNTConfigurationItems _ConfigurationItems;
        public ITNTConfigurationItems ConfigurationItems
        {
            get { return _ConfigurationItems; }
            set { _ConfigurationItems = value; OnPropertyChanged("ConfigurationItems"); }
        }

        ObservableCollection<string> _SenderIDs;
        /// <summary>
        /// Sender codes offered for selection; rebuilt as a new collection by LoadSenders and set
        /// to null by Dispose.
        /// </summary>
        public ObservableCollection<string> SenderIDs
        {
            get { return _SenderIDs; }
            set { _SenderIDs = value; OnPropertyChanged("SenderIDs"); }
        }

        string _SenderID;
        public string SenderID
        {
            get { return _SenderID; }
            set {                
                // The criteria get the new sender first, so the search triggered below already
                // filters by it.
                ShippingHistorySearchCriteria.SenderID = value;
                // Compares with the old value still in the field, so a search fires only when a
                // non-empty code actually changes; setting null or the same code, as SearchHistory
                // does for AllLocations, starts none.
                if (!String.IsNullOrEmpty(value) && SenderID != value)
                {
                    if (!_LoadingShipmentHistory) SearchHistory("");
                }

                // Recomputes whether the ship date may be changed for the new sender before the
                // field itself is updated.
                SetUpdateShipDate(value);

                _SenderID = value; 
                OnPropertyChanged("SenderID"); 
            }
        }

        /// <summary>
        /// Handler for the address-reload event: rebuilds SenderIDs from shared address-book
        /// entries whose address type is Both, keeping book order, then selects the first code,
        /// which through the SenderID setter starts a search when it differs from the current one.
        /// With no shared book or no matching entry the list is empty and SenderID keeps its value.
        /// </summary>
        private void LoadSenders(string s)
        {
            ObservableCollection<string> senders = new ObservableCollection<string>();
            if (_SharedAddressBook != null)
            {
                foreach (AdressBookLookupItem item in _SharedAddressBook.Addresses)
                {
                    PELVAVIO.Shipping.BusinessObjects.AddressBookItem address = new PELVAVIO.Shipping.BusinessObjects.AddressBookItem();
                    address.Code = item.Code;
                    address.ID = item.ID;
                    if (item.PELVAVIOAddressType == PriraVik.BusinessObjects.Enums.PELVAVIOAddressTypes.Both) senders.Add(address.Code);
                }
            }

            SenderIDs = senders;
            if (SenderIDs.Count > 0) SenderID = SenderIDs[0];
        }

        bool _AllowShipDateEnabled;
        /// <summary>
        /// External switch for ship-date editing; its setter re-runs SetUpdateShipDate for the
        /// current sender so UpdateShipDateEnabled follows at once.
        /// </summary>
        public bool AllowShipDateEnabled 
        {
            get { return _AllowShipDateEnabled; }
            set { _AllowShipDateEnabled = value; SetUpdateShipDate(SenderID); OnPropertyChanged("AllowShipDateEnabled");  }
        }

        /// <summary>
        /// UpdateShipDateEnabled becomes true only when the sender code is found in the shared
        /// book, that entry's account type is Approved and AllowShipDateEnabled is on; every other
        /// case sets it false. A null sender or a missing book returns early and leaves the current
        /// value unchanged.
        /// </summary>
        private void SetUpdateShipDate(string senderID)
        {
            if (senderID == null || SharedAddressBook == null) return;

            AdressBookLookupItem add = SharedAddressBook.Addresses.FirstOrDefault(k => k.Code == senderID);
            if (add != null && add.PELVAVIOAccountType == PriraVik.BusinessObjects.Enums.PELVAVIOAccountType.Approved && AllowShipDateEnabled)
                UpdateShipDateEnabled = true;
            else UpdateShipDateEnabled = false;
        }

        bool _UpdateShipDateEnabled;
        public bool UpdateShipDateEnabled 
        {
            get { return _UpdateShipDateEnabled; }
            set { _UpdateShipDateEnabled = value; OnPropertyChanged("UpdateShipDateEnabled"); }
        }

        private ObservableCollection<ShipmentWriteBackInformation> _ShippingHistory;
        /// <summary>
        /// Rows shown in the grid; SearchHistory refills the same collection in place, and Track,
        /// the delete helpers, close, export, batch print, ship-date change and CCI all read from
        /// it.
        /// </summary>
        public ObservableCollection<ShipmentWriteBackInformation> ShippingHistory
        {
            get { return _ShippingHistory; }
            set { _ShippingHistory = value; OnPropertyChanged("ShippingHistory"); }
        }

        private ShipmentWriteBackInformation _SelectedHistoryItem;
        public ShipmentWriteBackInformation SelectedHistoryItem
        {
            get { return _SelectedHistoryItem; }
            set
            {
                // The field is written before SetPackageItems starts, so that its background
                // continuation can compare against the current selection and drop stale results.
                _SelectedHistoryItem = value;

                if (value != null)
                {
                    // Starts an asynchronous load, so the package list fills later on the
                    // dispatcher, while the totals line below is built at once from the row's own
                    // counts.
                    SetPackageItems(value.DatabaseID);
                    SetTotalPackagesString();
                }
                else
                {
                    // Clearing raises CollectionChanged, which drives ExpandPackages and
                    // ExpandArticles to false.
                    SelectedItemPackages.Clear();
                    SelectedPackageArticles.Clear();
                }
                // The row's own flags enable the history buttons.
                CanShip = value != null && value.CanShip;
                CanEdit = value != null && value.CanEdit;
                CanPrint = value != null && value.CanPrint;
                CanDelete = value != null && value.CanDelete;

                OnPropertyChanged("SelectedHistoryItem");
            }
        }

        /// <summary>
        /// Loads the full shipment for a history row off the UI thread and fills
        /// SelectedItemPackages. The selection is checked twice, in the continuation and again
        /// inside the dispatched action, so a result that arrives after the user picked another row
        /// is discarded: clicking row 5 and then row 9 before row 5 loads leaves only row 9's
        /// packages. A failed load is logged and reported, and the continuation then sees the
        /// initial Shipment built here.
        /// </summary>
        private void SetPackageItems(int id)
        {
            // Collections are created on first use so Clear and Add have a target; going through
            // the setters also attaches the CollectionChanged handlers.
            if (SelectedItemPackages == null) SelectedItemPackages = new ObservableCollection<Package>();
            if (SelectedPackageArticles == null) SelectedPackageArticles = new ObservableCollection<PELVAVIOArticle>();

            SelectedItemPackages.Clear();
            SelectedPackageArticles.Clear();

            Shipment shipment = new Shipment();
   
            DatabaseMessage<ShipmentWriteBackInformation> results = new DatabaseMessage<ShipmentWriteBackInformation>();  
            Task.Run(() => 
                {
                    try
                    {
                        results = _ShippingProvider.GetAsync(id).GetAwaiter().GetResult();
                        shipment = results.Result.Shipment;
                    }
                    catch (Exception ex)
                    {
                        _Logger.Log(Resources.Error + Environment.NewLine + ex.Message, "PELVAVIO Shipping", Priority.Medium, 0, TraceEventType.Error);
                        UpdateNotificationArea(Resources.Error, Resources.Error + Environment.NewLine + ex.Message);
                    }
                }
            ).ContinueWith( antecedent =>
                {
                    // Continues only when the load produced packages and the same row is still
                    // selected.
                    if (shipment != null && shipment.Packages != null && _SelectedHistoryItem != null && _SelectedHistoryItem.DatabaseID == id)
                    {
                        if (Currency == null) Currency = new CountryCurrency();
                        // Currency is assigned from the background continuation, before the
                        // package list is filled on the dispatcher.
                        Currency = shipment.Currency;

                        Dispatcher.BeginInvoke((Action)(() =>
                        {
                            // Second selection check, because the selection may change between
                            // queuing this action and running it.
                            if (_SelectedHistoryItem == null || _SelectedHistoryItem.DatabaseID != id) return;
                            foreach (Package package in shipment.Packages)
                            {
                                SelectedItemPackages.Add(package);
                            }
                        }));
                    }
                }
            , TaskContinuationOptions.OnlyOnRanToCompletion);
        }


        private Package _SelectedPackageItem;
        public Package SelectedPackageItem
        {
            get { return _SelectedPackageItem; }
            set
            {
                _SelectedPackageItem = value; 
                // A null selection leaves the article list and totals as they were; only a
                // non-null package reloads articles and recomputes both total lines.
                if (value != null)
                { 
                    SetArticleItems(value);
                    SetTotalArticleString();
                }
                OnPropertyChanged("SelectedPackageItem");
            }
        }

        private ObservableCollection<Package> _SelectedItemPackages;
        public ObservableCollection<Package> SelectedItemPackages
        {
            get { return _SelectedItemPackages; }
            set 
            {
                // Moves the handler from the old collection to the new one, so ExpandPackages
                // follows whichever collection is current and a replaced collection no longer
                // calls back; assigning null only detaches.
                if (_SelectedItemPackages != null) _SelectedItemPackages.CollectionChanged -= _SelectedItemPackages_CollectionChanged; 
                _SelectedItemPackages = value;
                if (_SelectedItemPackages != null) _SelectedItemPackages.CollectionChanged += _SelectedItemPackages_CollectionChanged;
                
                OnPropertyChanged("SelectedItemPackages"); 
            }
        }

        /// <summary>
        /// Keeps the packages section expanded exactly while at least one package is listed: Clear
        /// sets it false, the first Add sets it true.
        /// </summary>
        private void _SelectedItemPackages_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            ExpandPackages = SelectedItemPackages.Count > 0;
        }

        /// <summary>
        /// Copies the package's articles into SelectedPackageArticles synchronously; a package
        /// whose Articles is null leaves the list empty.
        /// </summary>
        private void SetArticleItems(Package p)
        {
            if (SelectedPackageArticles == null) SelectedPackageArticles = new ObservableCollection<PELVAVIOArticle>();
            SelectedPackageArticles.Clear();

            try
            {
                if (p.Articles != null)
                {
                    foreach (PELVAVIOArticle article in p.Articles)
                    {
                        SelectedPackageArticles.Add(article);
                    }
                }
            }
            catch (Exception ex)
            {
                _Logger.Log(Resources.Error + Environment.NewLine + ex.Message, "PELVAVIO Shipping", Priority.Medium, 0, TraceEventType.Error);
                UpdateNotificationArea(Resources.Error, Resources.Error + Environment.NewLine + ex.Message);
            }
        }

        private ObservableCollection<PELVAVIOArticle> _SelectedPackageArticles;
        public ObservableCollection<PELVAVIOArticle> SelectedPackageArticles
        {
            get { return _SelectedPackageArticles; }
            set
            {
                // Same handler swap as SelectedItemPackages, here driving ExpandArticles.
                if (_SelectedPackageArticles != null) _SelectedPackageArticles.CollectionChanged -= _SelectedPackageArticles_CollectionChanged; 
                _SelectedPackageArticles = value;
                if (_SelectedPackageArticles != null) _SelectedPackageArticles.CollectionChanged += _SelectedPackageArticles_CollectionChanged; 
                OnPropertyChanged("SelectedPackageArticles"); 
            }
        }

        private void _SelectedPackageArticles_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // ExpandArticles is true while at least one article is listed.
            ExpandArticles = SelectedPackageArticles.Count > 0;
        }


        private bool _ExpandPackages = false;
        /// <summary>
        /// Driven only by the package collection's change handler.
        /// </summary>
        public bool ExpandPackages
        {
            get { return _ExpandPackages; }
            set { _ExpandPackages = value;  OnPropertyChanged("ExpandPackages"); }
        }

        private bool _ExpandArticles = false;
        public bool ExpandArticles
        {
            get { return _ExpandArticles; }
            set { _ExpandArticles = value;  OnPropertyChanged("ExpandArticles"); }
        }

        /// <summary>
        /// Publishes a notification whose title also serves as the read-more title; skipped when
        /// the event aggregator was never assigned, as after an early construction failure.
        /// </summary>
        private void UpdateNotificationArea(string title, string message)
        {
            if (_EventAggregator != null)
            {
                _EventAggregator.GetEvent<NotificationAreaEvent>().Publish(new NotificationAreaPayload() { Text = title, ReadMoreText = message, ReadMoreTextTitle = title });
            }
        }

        private RelayCommand _HistorySearchCommand;
        public ICommand HistorySearchCommand
        {
            get
            {
                if (_HistorySearchCommand == null)
                {
                    // Manual search button; ignored while a load is running.
                    _HistorySearchCommand = new RelayCommand(
                        param => 
                        {
                            if (!_LoadingShipmentHistory) SearchHistory();
                        }
                        , Param => true);
                }
                return _HistorySearchCommand;
            }
        }

        private RelayCommand _ChangeShipDateCommand;
        public ICommand ChangeShipDateCommand
        {
            get
            {
                if (_ChangeShipDateCommand == null)
                {
                    _ChangeShipDateCommand = new RelayCommand(
                        param =>
                        {
                            ChangeShipDate();
                        }
                        , Param => true);
                }
                return _ChangeShipDateCommand;
            }
        }

        /// <summary>
        /// Collects full shipments for every listed row whose status is Shipped or Hold, then opens
        /// the change-ship-date popup with them on the UI thread. A failed load for one row is
        /// remembered and the loop goes on; only the last such error is logged, after the popup
        /// step. With no eligible rows, or all loads failing, no popup opens.
        /// </summary>
        private void ChangeShipDate()
        {
            List<Shipment> shipments = new List<Shipment>();
            DatabaseMessage<ShipmentWriteBackInformation> results = new DatabaseMessage<ShipmentWriteBackInformation>();
            Exception exOutput = null;
            try
            {
                // An empty or missing list starts no background work at all.
                if (ShippingHistory != null && ShippingHistory.Count > 0)
                {
                    
                    Task.Run(() =>
                    {
                        foreach (ShipmentWriteBackInformation item in ShippingHistory)
                        {
                            // Only Shipped and Hold rows are eligible; for example, rows Shipped,
                            // PendingDeletion and Hold load two shipments.
                            if (item.ShipmentStatus == ShipmentStatus.Shipped ||
                                item.ShipmentStatus == ShipmentStatus.Hold)
                            {
                                try
                                {
                                    // Rows whose load returns no Result are skipped without an
                                    // error.
                                    results = _ShippingProvider.GetAsync(item.DatabaseID).GetAwaiter().GetResult();
                                    if (results.Result != null)
                                    {
                                        shipments.Add(results.Result.Shipment);
                                    }
                                }
                                catch (Exception ex)
                                {
                                    exOutput = ex;
                                }
                            } //if
                        }//for
                    }
                        ).ContinueWith(antecedent =>
                        {
                            _Dispatcher.BeginInvoke((Action)(() =>
                            {
                                if (shipments != null && shipments.Count > 0)
                                {
                                    // A fresh popup view model receives the collected list and is
                                    // opened through OpenPopupWindow.
                                    ChangeShipDateViewModel _Layout = _Container.Resolve<ChangeShipDateViewModel>();
                                    _Layout.Shipments = shipments;
                                    _EventAggregator.GetEvent<OpenPopupWindow>().Publish(_Layout);
                                }
                            }));

                            if (exOutput != null)
                            {
                                string methodName = System.Reflection.MethodBase.GetCurrentMethod().Name;
                                _Logger.Log(methodName + Environment.NewLine + exOutput.Message, "PELVAVIO Shipping", Priority.Medium, 0, TraceEventType.Error);
                            }
                        }
                        , TaskContinuationOptions.OnlyOnRanToCompletion);

                }                
            }
            catch (Exception ex)
            {
                string methodName = System.Reflection.MethodBase.GetCurrentMethod().Name;
                _Logger.Log(methodName + Environment.NewLine + ex.Message, "PELVAVIO Shipping", Priority.Medium, 0, TraceEventType.Error);
                _Commands.DisplayMessage(Resources.Error, ex.Message);
            }
        }
        

        private bool _LoadingShipmentHistory = false;
        /// <summary>
        /// Gate around SearchHistory: set true before the background load starts and false in its
        /// continuation. Most callers check it and skip, while SearchHistory itself waits for it to
        /// clear.
        /// </summary>
        public bool LoadingShipmentHistory 
        {
            get { return _LoadingShipmentHistory; }
            set { _LoadingShipmentHistory = value; OnPropertyChanged("LoadingShipmentHistory"); }
        }
        bool _TabShippingHistorySelected;
        /// <summary>
        /// Also enables SearchHistory, which returns at once unless this flag or CloseView is true;
        /// selecting the tab searches only when SearchHistoryOnTabSelected is set, and without
        /// checking the load gate.
        /// </summary>
        public bool TabShippingHistorySelected 
        {
            get { return _TabShippingHistorySelected; }
            set 
            { 
                _TabShippingHistorySelected = value;
                OnPropertyChanged("TabShippingHistorySelected");
                if (value && SearchHistoryOnTabSelected)
                {
                    SearchHistory();
                }
            }
        }
        bool _SearchHistoryOnTabSelected;
        /// <summary>
        /// Plain flag with no change notification; read only by the tab setter.
        /// </summary>
        public bool SearchHistoryOnTabSelected
        {
            get { return _SearchHistoryOnTabSelected; }
            set { _SearchHistoryOnTabSelected = value; }
        }

        ShipmentHistorySearch _ShippingHistoryCriteria;
        /// <summary>
        /// Set to null by Dispose, after which SearchHistory returns at its null check.
        /// </summary>
        public ShipmentHistorySearch ShippingHistorySearchCriteria
        {
            get { return _ShippingHistoryCriteria; }
            set { _ShippingHistoryCriteria = value; OnPropertyChanged("ShippingHistorySearchCriteria"); }
        }

        private bool _BatchPrintFromHoldProcessing = false;
        /// <summary>
        /// Set by BatchPrintHold once held shipments are sent for printing and cleared by
        /// ClearBatchPrintFromHoldProcessing; while set, SearchHistory does nothing, so the grid is
        /// not reloaded during the batch.
        /// </summary>
        public bool BatchPrintFromHoldProcessing
        {
            get { return _BatchPrintFromHoldProcessing; }
            set { _BatchPrintFromHoldProcessing = value; OnPropertyChanged("BatchPrintFromHoldProcessing"); }
        }

        /// <summary>
        /// Runs one history search. It returns at once unless the history tab is selected or the
        /// view is in close mode, and also while a hold batch print or a close is running or when
        /// criteria are missing. It derives the access scope, waits for any previous load, fetches
        /// rows on a background task and refills ShippingHistory on the dispatcher in ship-date
        /// order.
        /// </summary>
        private void SearchHistory(string search="")
        {
            if (!TabShippingHistorySelected && !CloseView) return;
            if (BatchPrintFromHoldProcessing) return;
            if (_CloseInProcess) return;
            if (ShippingHistorySearchCriteria == null) return;

            try
            {  
                List<ShipmentSearchCriteria> criteria = ShippingHistorySearchCriteria.Criteria;

                //user level access rights
                bool global = true;
                int? UserId = null;
                List<int> groups = new List<int>();

                // An authenticated user contributes its user ID and every group ID that has a
                // value; an unauthenticated or unresolved user leaves UserId null and the group
                // list empty.
                IUser user = _Container.Resolve<IUser>();
                if (user != null)
                {
                    if (user.IsAuthenticated)
                    {
                        UserId = user.UserId;
                        foreach (PriraVik.Client.Infrastructure.Authentication.Group g in user.Groups) if (g.GroupId.HasValue) groups.Add(g.GroupId.Value);
                    }
                }

                if (ShippingHistorySearchCriteria != null)
                {
                    // An all-locations search clears the sender; through the SenderID setter this
                    // also clears the criteria's sender and starts no extra search because the
                    // value is null.
                    if (ShippingHistorySearchCriteria.AllLocations)
                        SenderID = null;

                    // Maps the chosen scope onto provider arguments: GlobalUserGroup keeps global
                    // with user and groups; Global drops user and groups; Group searches only the
                    // criteria's group ID with global off; User keeps only the user ID with global
                    // off. Any other scope keeps the defaults, which match GlobalUserGroup.
                    // Example: a user in groups 4 and 7 choosing Group with ID 7 searches with
                    // global false, UserId null and groups [7].
                    switch (ShippingHistorySearchCriteria.DatabaseType.SelectedType)
                    {
                        case DatabaseTypes.GlobalUserGroup:
                            global = true;
                            break;
                        case DatabaseTypes.Global:
                            global = true;
                            UserId = null;
                            groups.Clear();
                            break;
                        case DatabaseTypes.Group:
                            global = false;
                            UserId = null;
                            groups.Clear();
                            groups.Add(ShippingHistorySearchCriteria.DatabaseType.ID);
                            break;
                        case DatabaseTypes.User:
                            groups.Clear();
                            global = false;
                            break;
                    }
                }


                List<ShipmentWriteBackInformation> information = new List<ShipmentWriteBackInformation>();

                DatabaseMessage<List<ShipmentWriteBackInformation>> results = new DatabaseMessage<List<ShipmentWriteBackInformation>>();

                // Status text goes through the application dispatcher, so this line works from any
                // calling thread.
                UpdateShipmentStatusMessage("Searching Shipping History. Please Wait...");

                // Blocks the calling thread in 300 ms steps until an earlier load's continuation
                // clears the flag; callers that check the flag first never wait here, but the tab
                // setter calls without checking.
                while (LoadingShipmentHistory)
                {
                    System.Threading.Thread.Sleep(300);
                }
                LoadingShipmentHistory = true;

                // A provider failure is logged and reported; the continuation then runs with the
                // initial message, and if its Result is null the list is cleared and shows no
                // rows.
                Task.Run(() =>
                    {
                        try
                        {
                            results = _ShippingProvider.GetAsync(criteria, UserId, groups, global, true).GetAwaiter().GetResult();
                        }
                        catch (Exception ex)
                        {
                            _Logger.Log(Resources.Error + Environment.NewLine + ex.Message, "PELVAVIO Shipping", Priority.Medium, 0, TraceEventType.Error);
                            UpdateNotificationArea(Resources.Error, Resources.Error + Environment.NewLine + ex.Message);
                        }                    
                    }
                    ).ContinueWith( antecedent =>
                        {
                            if (results != null && results.Result != null)
                            {
                                information = results.Result;                                
                            }

                            Dispatcher.BeginInvoke((Action)(() =>
                            {
                                // Refilled in place on the UI thread, so anything holding this
                                // collection instance sees the new rows.
                                if (ShippingHistory == null) ShippingHistory = new ObservableCollection<ShipmentWriteBackInformation>();
                                ShippingHistory.Clear();
                                // Rows are sorted by ShipDate ascending, which is the order
                                // Track's lookup and the close request later see.
                                foreach (ShipmentWriteBackInformation item in information.OrderBy(k => k.ShipDate))
                                {
                                    // In close mode rows are read-only: all four action flags are
                                    // cleared, and RETURN and FreightWeb shipments are left out,
                                    // so they are also left out of the consignment list
                                    // ContinueClose sends.
                                    if (CloseView)
                                    {
                                        item.CanDelete = false;
                                        item.CanEdit = false;
                                        item.CanPrint = false;
                                        item.CanShip = false;

                                        if (item.ShipmentType != ShimentType.RETURN && item.ShipmentType != ShimentType.FreightWeb) ShippingHistory.Add(item);
                                    }
                                    else ShippingHistory.Add(item);
                                }
                                
                                // Counts what was actually added: 10 rows fetched with 2 of type
                                // RETURN give 8 in close mode.
                                TotalRecords = ShippingHistory.Count();
                            }));

                            // Both lines run on the continuation thread right after the UI update
                            // was queued, so the load gate can turn false a moment before the rows
                            // appear.
                            UpdateShipmentStatusMessage("Search Complete");
                            LoadingShipmentHistory = false;
                            
                        }
                        , TaskContinuationOptions.OnlyOnRanToCompletion);

            }
            catch (Exception ex)
            {
                // Clears the gate when setup fails before the background task takes over, so later
                // searches are not blocked.
                LoadingShipmentHistory = false;
            }
        }

        private int _TotalRecords = 0;
        /// <summary>
        /// Number of rows shown after close-mode filtering; set on the UI thread by SearchHistory.
        /// </summary>
        public int TotalRecords 
        {
            get { return _TotalRecords; }
            set { _TotalRecords = value; OnPropertyChanged("TotalRecords"); }
        }

        /// <summary>
        /// Posts the text asynchronously through the application's UI dispatcher rather than the
        /// injected one, so calls from background continuations are moved to the UI thread too.
        /// </summary>
        private void UpdateShipmentStatusMessage(string s)
        {
            Application.Current.Dispatcher.BeginInvoke((Action)(() =>
            {
                ShipmentStatusMessage = s;
            }));
        }

        private string _ShipmentStatusMessage = "";
        public string ShipmentStatusMessage
        {
            get { return _ShipmentStatusMessage; }
            set { _ShipmentStatusMessage = value; OnPropertyChanged("ShipmentStatusMessage"); }
        }


        #region Clear Command
        RelayCommand _ClearCommand;
        public ICommand ClearCommand
        {
            get
            {
                if (_ClearCommand == null)
                {
                    // Resets the search form through Clear; always executable.
                    _ClearCommand = new RelayCommand(
                        param =>
                        {
                            Clear();
                        }
                        , Param => true);
                }
                return _ClearCommand;
            }
        }

        #endregion

        #region BatchPrint Command
        RelayCommand _BatchPrintHoldCommand;
        public ICommand BatchPrintHoldCommand
        {
            get
            {
                if (_BatchPrintHoldCommand == null)
                {
                    // Prints all held shipments in the grid's current order after a confirmation.
                    // Nothing happens when the list is null or has no Hold rows; the dialog is
                    // shown from a background task, and only an OK answer with a DataGrid
                    // parameter starts BatchPrintHold.
                    _BatchPrintHoldCommand = new RelayCommand(
                        param =>
                        {
                            //check if the message needs to pop up
                            if (ShippingHistory == null) return;
                            if (ShippingHistory.Count(k => k.ShipmentStatus == ShipmentStatus.Hold) == 0) return;

                            Exception exOutput = null;
                            // Starts as NoSelection, so a dialog failure, which is only stored in
                            // exOutput, counts as not confirmed.
                            DialogBoxStatus status = DialogBoxStatus.NoSelection;
                            Task.Run(() =>
                                {
                                    try
                                    {
                                        DialogBoxService dialogBoxService = _Container.Resolve<DialogBoxService>();
                                        DialogBox dialogBox = new DialogBox();
                                        dialogBox.Title = Resources.ClickOKToConfirm;
                                        dialogBox.Message = Resources.AreYouSureYouWishToPrintAllHoldShipments + "?";
                                        dialogBox.Buttons = new DisplayedMessageButtons();
                                        dialogBox.Buttons.Ok = true;
                                        dialogBox.Buttons.Cancel = true;
                                        status = dialogBoxService.Show(dialogBox);
                                    }
                                    catch (Exception ex)
                                    {
                                        exOutput = ex;
                                    }
                                }
                            ).ContinueWith(antecedent =>
                            {
                                if (status == DialogBoxStatus.Ok)
                                {
                                    
                                    if (param != null && param is DataGrid)
                                    {
                                        DataGrid dg = (DataGrid)param;
                                        BatchPrintHold(dg);

                                    }
                                }
                            }
                                
                                , TaskContinuationOptions.OnlyOnRanToCompletion);


                        }
                        , Param => true);
                }
                return _BatchPrintHoldCommand;
            }
        }

        /// <summary>
        /// Sends held shipments to batch printing in the order the user sees. It reads the grid's
        /// items and first sort column on the grid's own dispatcher, sorts again by that property
        /// by reflection, loads each Hold row's full shipment and keeps those whose provider status
        /// is true, then publishes them and raises BatchPrintFromHoldProcessing. An exception stops
        /// the loop, and shipments already collected are still published.
        /// </summary>
        private void BatchPrintHold(DataGrid grid)
        {
            List<Shipment> holdItems = new List<Shipment>();
            Exception exOutput = null;
            Task.Run(() =>
            {
                try
                {
                    //get the order items were placed in, so the send order is preserved
                    string sortColumn = "";
                    string sortDirection = "";
                    List<ShipmentWriteBackInformation> orderedItems = new List<ShipmentWriteBackInformation>();

                    // Invoke is synchronous, so sortColumn and orderedItems are filled before the
                    // code below reads them; grid items may only be touched on the grid's thread.
                    grid.Dispatcher.Invoke((Action)(() =>
                    {
                    // Only the first sort description is read; any further sort columns play no
                    // part in the re-sort below.
                    if (grid.Items.SortDescriptions.Count > 0) //there was at least 1 column sorted
                    {
                        sortColumn = grid.Items.SortDescriptions[0].PropertyName;
                        sortDirection = grid.Items.SortDescriptions[0].Direction.ToString();
                    }

                    foreach (object o in grid.Items)
                    {
                        orderedItems.Add((ShipmentWriteBackInformation)o);
                    }
                    }));

                    if (sortColumn != "")
                    {
                        // ListSortDirection prints as Ascending or Descending, so the upper-case
                        // compare picks ascending and anything else sorts descending. Example: a
                        // grid sorted descending by ShipDate puts the newest held shipment first.
                        if (sortDirection.ToUpper() == "ASCENDING")
                        {
                            // OrderBy is stable, so rows with equal values in the sort column keep
                            // the order they had in the grid.
                            orderedItems = orderedItems.OrderBy(k => k.GetType().GetProperty(sortColumn).GetValue(k, null)).ToList();
                        }
                        else
                        {
                            orderedItems = orderedItems.OrderByDescending(k => k.GetType().GetProperty(sortColumn).GetValue(k, null)).ToList();
                        }
                    }

                    foreach (ShipmentWriteBackInformation i in orderedItems)
                    {
                        // Non-held rows are skipped here, matching the Hold count the command
                        // checked before asking.
                        if (i.ShipmentStatus == ShipmentStatus.Hold)
                        {
                            DatabaseMessage<ShipmentWriteBackInformation> results = _ShippingProvider.GetAsync(i.DatabaseID).GetAwaiter().GetResult();
                            // Rows whose load reports a false status are left out of the batch
                            // without an error.
                            if (results.Status == true)
                            {
                                holdItems.Add(results.Result.Shipment);
                            }
                        }
                    }

                }
                catch (Exception ex)
                {
                    exOutput = ex;
                }
            }
            ).ContinueWith(
                antecedent =>
                {
                    _Dispatcher.BeginInvoke((Action)(() =>
                    {
                        if (holdItems.Count > 0)
                        {
                            PELVAVIOBatchPrintFromHoldPayload payload = new PELVAVIOBatchPrintFromHoldPayload();
                            payload.Items = holdItems;
                            _EventAggregator.GetEvent<PELVAVIOBatchPrintFromHold>().Publish(payload);
                            // Set on the UI thread after publishing; SearchHistory then stays idle
                            // until the batch completion event clears it.
                            BatchPrintFromHoldProcessing = true;
                        }
                    }));

                    if (exOutput != null)
                    {
                        string methodName = System.Reflection.MethodBase.GetCurrentMethod().Name;
                        _Logger.Log(methodName + Environment.NewLine + exOutput.Message, "PELVAVIO Shipping", Priority.Medium, 0, TraceEventType.Error);
                        
                    } 
                }
                , TaskContinuationOptions.OnlyOnRanToCompletion);
        }





        #endregion
        #region Close Command
        RelayCommand _CloseCommand;
        public ICommand CloseCommand
        {
            get
            {
                if (_CloseCommand == null)
                {
                    // Starts the close flow through CloseShipping; always executable.
                    _CloseCommand = new RelayCommand(
                        param =>
                        {
                            CloseShipping();
                        }
                        , Param => true);
                }
                return _CloseCommand;
            }
        }

        #endregion

        RelayCommand _CallCloseCommand;
        public ICommand CallCloseCommand
        {
            get
            {
                if (_CallCloseCommand == null)
                {
                    // Closes nothing itself; publishes CallCloseCommandEvent with an empty string
                    // for a listener elsewhere.
                    _CallCloseCommand = new RelayCommand(
                        param =>
                        {
                            _EventAggregator.GetEvent<CallCloseCommandEvent>().Publish("");
                        }
                        , Param => true);
                }
                return _CallCloseCommand;
            }
        }

        #region ReUploadEDI Command
        RelayCommand _ReUploadEDICommand;
        public ICommand ReUploadEDICommand
        {
            get
            {
                if (_ReUploadEDICommand == null)
                {
                    // Opens the EDI re-upload popup by resolving a fresh view model and publishing
                    // it through OpenPopupWindow.
                    _ReUploadEDICommand = new RelayCommand(
                        param =>
                        {
                            EDIReuploadPopupViewModel view = _Container.Resolve<EDIReuploadPopupViewModel>();
                            _EventAggregator.GetEvent<OpenPopupWindow>().Publish(view);
                        }
                        , Param => true);
                }
                return _ReUploadEDICommand;
            }
        }
        #endregion

        /// <summary>
        /// Resets the reprint flag and the criteria, asks the user-profile handler to reapply
        /// defaults with the Clear message, forces Shipped status back in close mode, then searches
        /// unless a load is running.
        /// </summary>
        private void Clear()
        {
            Reprint = false;

            ShippingHistorySearchCriteria.Clear();
            _EventAggregator.GetEvent<ApplyUserProfile>().Publish("Clear");
            // Re-applied after the profile request so close mode keeps searching shipped items
            // only.
            if (CloseView) ShippingHistorySearchCriteria.ShipmentStatus = ShipmentStatus.Shipped;

            if (!LoadingShipmentHistory) SearchHistory();
        }

        /// <summary>
        /// True from the start of ContinueClose until its continuation finishes; SearchHistory
        /// returns early meanwhile, so the list being closed is not reloaded.
        /// </summary>
        bool _CloseInProcess = false;

        /// <summary>
        /// Reads the summary, detailed and PDF417 manifest print options from configuration and
        /// either prompts or closes directly. If any option is Optional, the prompt popup opens and
        /// the close resumes when ManifestOptionalPrintSelectionEvent reaches ContinueClose through
        /// the subscription made in the CloseView setter; otherwise a payload with only the
        /// Mandatory documents turned on goes to ContinueClose at once. With no configuration items
        /// registered nothing happens.
        /// </summary>
        private void CloseShipping()
        {
            IEnumerable<ITNTConfigurationItem> configurationItems = Container.ResolveAll<ITNTConfigurationItem>();

            try
            {
                if (configurationItems != null && configurationItems.Count() > 0)
                {
                    ITNTConfigurationItem configurationItem = configurationItems.FirstOrDefault(k => k.Key == "PELVAVIO_20190723_SummaryManifestPrintOption");
                    ManifestPrintOptionType summaryManifestPrintOptionType = ManifestPrintOptionType.None;
                    // The stored setting is parsed by name into ManifestPrintOptionType; the
                    // values used below are None, Optional and Mandatory.
                    Enum.TryParse<ManifestPrintOptionType>(ConfigurationItems.GetValue(configurationItem.Key).ToString(), out summaryManifestPrintOptionType);

                    configurationItem = configurationItems.FirstOrDefault(k => k.Key == "PELVAVIO_20190723_DetailedManifestPrintOption");
                    ManifestPrintOptionType detailedManifestPrintOptionType = ManifestPrintOptionType.None;
                    Enum.TryParse<ManifestPrintOptionType>(ConfigurationItems.GetValue(configurationItem.Key).ToString(), out detailedManifestPrintOptionType);

                    configurationItem = configurationItems.FirstOrDefault(k => k.Key == "PELVAVIO_20190723_PDF417ManifestPrintOption");
                    ManifestPrintOptionType pdf417ManifestPrintOptionType = ManifestPrintOptionType.None;
                    Enum.TryParse<ManifestPrintOptionType>(ConfigurationItems.GetValue(configurationItem.Key).ToString(), out pdf417ManifestPrintOptionType);

                    if ((detailedManifestPrintOptionType == ManifestPrintOptionType.Optional) ||
                        (summaryManifestPrintOptionType == ManifestPrintOptionType.Optional) ||
                        (pdf417ManifestPrintOptionType == ManifestPrintOptionType.Optional))
                    {
                        ManifestPrintPromptPopupViewModel popup = _Container.Resolve<ManifestPrintPromptPopupViewModel>();

                        // The popup offers a choice only for documents whose option is Optional.
                        popup.ShowDetailManifest = detailedManifestPrintOptionType == ManifestPrintOptionType.Optional;
                        popup.ShowSummaryManifest = summaryManifestPrintOptionType == ManifestPrintOptionType.Optional;
                        popup.ShowPDF417Manifest = pdf417ManifestPrintOptionType == ManifestPrintOptionType.Optional;

                        // Detailed and PDF417 presets: None forces off, Mandatory forces on, and
                        // Optional keeps the popup's own default. The summary preset differs:
                        // anything other than None, Optional included, is preset to print.
                        if (detailedManifestPrintOptionType == ManifestPrintOptionType.None) popup.PrintDetailManifest = false;
                        else if (detailedManifestPrintOptionType == ManifestPrintOptionType.Mandatory) popup.PrintDetailManifest = true;

                        if (summaryManifestPrintOptionType == ManifestPrintOptionType.None) popup.PrintSummaryManifest = false;
                        else popup.PrintSummaryManifest = true;

                        if (pdf417ManifestPrintOptionType == ManifestPrintOptionType.None) popup.PrintPDF417Manifest = false;
                        else if (pdf417ManifestPrintOptionType == ManifestPrintOptionType.Mandatory) popup.PrintPDF417Manifest = true;

                        _EventAggregator.GetEvent<OpenPopupWindow>().Publish(popup);
                    }
                    else
                    {
                        //none are optional. no need to prompt

                        Events.ManifestOptionalPrintSelectionEventPayload payload = new Events.ManifestOptionalPrintSelectionEventPayload();
                        // Example: detailed Mandatory, summary None and PDF417 Mandatory give a
                        // payload printing the detailed and PDF417 manifests only; flags not set
                        // keep the payload's defaults.
                        if (detailedManifestPrintOptionType == ManifestPrintOptionType.Mandatory) payload.PrintDetailManifest = true;
                        if (summaryManifestPrintOptionType == ManifestPrintOptionType.Mandatory) payload.PrintSummaryManifest = true;
                        if (pdf417ManifestPrintOptionType == ManifestPrintOptionType.Mandatory) payload.PrintPDF417Manifest = true;

                        ContinueClose(payload);
                    }
                }
            }
            catch (Exception ex)
            {
                _Logger.Log(Resources.Error + Environment.NewLine + ex.Message, "PELVAVIO Shipping", Priority.Medium, 0, TraceEventType.Error);
                UpdateNotificationArea(Resources.Error, Resources.Error + Environment.NewLine + ex.Message);
            }
        }


        /// <summary>
        /// Performs the end-of-day close for every consignment now listed. It runs only in close
        /// mode: it sets _CloseInProcess, opens a status dialog keyed by a new GUID, builds the
        /// request from the copy counts, the print selection and the PDF417 format, sends it on a
        /// background task, then reports EDI and report failures, closes the dialog, clears the
        /// flag and searches again. A null payload prints all three manifests.
        /// </summary>
        private void ContinueClose(Events.ManifestOptionalPrintSelectionEventPayload payload=null)
        {
            LogPerformance("START Continue Close");
            if (!CloseView) return;
            _CloseInProcess = true;
            #region close
            List<string> cons = new List<string>();
            CloseRequest request = new CloseRequest();
            CloseReply reply = new CloseReply();
            Exception closeError = null;
            ITNTShip ship = _Container.Resolve<ITNTShip>();
            // The GUID ties OpenStatus and CloseStatus to the same status dialog.
            string processID = Guid.NewGuid().ToString();

            if (RequestedDocuments != null)
            {
                request.SummarymanifestCopies = RequestedDocuments.SummaryManifestCopies;
                request.DetailedManifestCopies = RequestedDocuments.DetailedManifestCopies;
                request.PDFManifestCopies = RequestedDocuments.PDFManifestCopies;
            }

            OpenStatus(Resources.ProcessingManifest, Resources.EndOfDayClose, processID);

            // No payload means no selection was made, so every manifest is requested.
            if (payload == null)
            {
                request.PrintDetailManifest = true;
                request.PrintSummaryManifest = true;
                request.PrintPDF417Manifest = true;
            }
            else
            {
                request.PrintDetailManifest = payload.PrintDetailManifest;
                request.PrintSummaryManifest = payload.PrintSummaryManifest;
                request.PrintPDF417Manifest = payload.PrintPDF417Manifest;
            }

            IEnumerable<ITNTConfigurationItem> configurationItems = Container.ResolveAll<ITNTConfigurationItem>();
            if (configurationItems != null && configurationItems.Count() > 0)
            {
                // The PDF417 layout setting is parsed the same way as the print options and placed
                // on the request.
                ITNTConfigurationItem configurationItem = configurationItems.FirstOrDefault(k => k.Key == "PELVAVIO_20190723_PDF417FormatOption");
                PDF417FormatOptionType pdf417FormatOptionType = PDF417FormatOptionType.Vertical;
                Enum.TryParse<PDF417FormatOptionType>(ConfigurationItems.GetValue(configurationItem.Key).ToString(), out pdf417FormatOptionType);
                request.PDF417Type = pdf417FormatOptionType;
            }

            Task.Run(() =>
            {
                try
                {
                    // Consignment numbers come from the rows on screen, so in close mode they
                    // exclude the RETURN and FreightWeb rows SearchHistory filtered out.
                    foreach (ShipmentWriteBackInformation i in ShippingHistory)
                    {
                        cons.Add(i.ConsignmentNumber);
                    }
                    request.CloseMethod = CloseMethodType.ConsignmentNumbers;
                    request.ConsignmentNumbers = cons;
                    // The close call runs synchronously on this background thread; its reply is
                    // read in the continuation.
                    reply = ship.Close(request);

                }
                catch (Exception ex)
                {
                    closeError = ex;
                    _Logger.Log(Resources.Error + Environment.NewLine + ex.Message, "PELVAVIO Shipping", Priority.Medium, 0, TraceEventType.Error);
                    UpdateNotificationArea(Resources.Error, Resources.Error + Environment.NewLine + ex.Message);
                }
            }
            ).ContinueWith(antecedent =>
                {

                    #region check for edi/reports errors
                    // Reply details are read only when Close returned without throwing; a failure
                    // was already reported in the catch, and the status dialog is still closed
                    // below.
                    if (closeError == null)
                    {
                    string ediErrors = "";
                    // Collects the message of each failed EDI upload, one per line, but only when
                    // the request asked for an upload.
                    if (request.UploadEDI && reply.EDIStatus.Count > 0)
                    {
                        foreach (DropProviderUploadStatus status in reply.EDIStatus)
                        {
                            if (!status.Status)
                            {
                                ediErrors += status.Message + Environment.NewLine;
                            }
                        }
                    }

                    string printReportErrors = "";
                    // Report print failures are collected only when at least one manifest was
                    // requested; each unprinted report adds its message on its own line.
                    if ((request.PrintDetailManifest || request.PrintSummaryManifest || request.PrintPDF417Manifest) && reply.ReportsStatus.Count > 0)
                    {
                        foreach (CloseReportsPrintStatus status in reply.ReportsStatus)
                        {
                            if (!status.Printed)
                            {
                                printReportErrors += status.Message + Environment.NewLine;
                            }
                        }
                    }

                    string message = ediErrors + printReportErrors;
                    // With no failures the close-complete text is shown; otherwise EDI failures
                    // come first, then report failures. Example: one failed upload and no report
                    // errors show just that upload's message.
                    if (message == "") message = Resources.CloseComplete;
                    Message msg = new Message() { Title = Resources.EndOfDayClose, MessageContents = message };
                    _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(msg);
                    }

                    #endregion

                    // Runs whether or not Close failed, so the status dialog closes and searching
                    // is unblocked in both cases.
                    CloseStatus(processID);
                    _CloseInProcess = false;
                    if (!_LoadingShipmentHistory)
                    {
                        // The refresh shows the state of the listed shipments after the close.
                        SearchHistory();
                    }
                    LogPerformance("END Continue Close");
                }
                , TaskContinuationOptions.OnlyOnRanToCompletion);

            #endregion
        }

        #region Export Command
        RelayCommand _ExportCommand;
        public ICommand ExportCommand
        {
            get
            {
                if (_ExportCommand == null)
                {
                    // Loads the full shipment for every listed row on a background task and
                    // publishes them as an object list of Shipment type for the export handler. A
                    // load error stops the loop and is logged, but whatever was collected before
                    // it is still exported.
                    _ExportCommand = new RelayCommand(
                        param =>
                        {
                            try
                            {
                                Exception exOutput = null;                                
                                List<object> objects = new List<object>();

                                Task.Run(() => 
                                    {
                                        try
                                        {
                                            foreach (ShipmentWriteBackInformation i in ShippingHistory)
                                            {
                                                DatabaseMessage<ShipmentWriteBackInformation> results = _ShippingProvider.GetAsync(i.DatabaseID).GetAwaiter().GetResult();
                                                if (results != null && results.Result != null)
                                                {
                                                    objects.Add(results.Result.Shipment);
                                                }
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            exOutput = ex;
                                        }   
                                    }
                                    ).ContinueWith(antecedent =>
                                        {
                                            // Published on the UI thread; DataTableToExport and
                                            // ItemToExport are null because the data travels in
                                            // ItemsToExport.
                                            _Dispatcher.BeginInvoke((Action)(() =>
                                                {
                                                    ExportEvent exportEvent = new ExportEvent();
                                                    exportEvent.DataTableToExport = null;                                                    
                                                    exportEvent.ExportObjectType = ExportEvent.ExportTypes.ObjectList;
                                                    exportEvent.ExportType = typeof(Shipment);
                                                    exportEvent.ItemsToExport = objects;
                                                    exportEvent.ItemToExport = null;

                                                    _EventAggregator.GetEvent<ExportRequested>().Publish(exportEvent);
                                                }));

                                            if (exOutput != null)
                                            {
                                                string methodName = System.Reflection.MethodBase.GetCurrentMethod().Name;
                                                _Logger.Log(methodName + Environment.NewLine + exOutput.Message, "PELVAVIO Shipping", Priority.Medium, 0, TraceEventType.Error);
                                            }                                            
                                       }
                                        , TaskContinuationOptions.OnlyOnRanToCompletion);
                              
                                
                            }
                            catch (Exception ex)
                            {
                                string s = ex.Message.ToString();
                            }
                        }
                        );
                }
                return _ExportCommand;
            }
        }
        #endregion

        string _UKNationalConsignmentNumber;
        /// <summary>
        /// Stores the raw number; every read passes it through AddCheckDigit, so the stored value
        /// never holds the check digit.
        /// </summary>
        public string UKNationalConsignmentNumber
        {
            get { return AddCheckDigit(_UKNationalConsignmentNumber); }
            set { _UKNationalConsignmentNumber = value; }
        }

        /// <summary>
        /// Appends a mod-7 check digit to an eight-character number: the remainder of the number
        /// divided by 7. Example: "12345678" gives 12345678 - 1763668 * 7 = 2 and returns
        /// "123456782". Null and strings of any other length come back unchanged; an
        /// eight-character string that is not an integer makes Convert.ToInt32 throw.
        /// </summary>
        private string AddCheckDigit(string conNumber)
        {
            if (conNumber != null && conNumber.Length == 8)
            {
                int con = Convert.ToInt32(conNumber);
                int check = (con / 7) * 7;
                int checkdigit = con - check;
                conNumber += checkdigit.ToString();
            }

            return conNumber;
        }

        /// <summary>
        /// Writes to the injected logger under the module name, defaulting to low priority and the
        /// Error trace type; skipped when no logger was assigned.
        /// </summary>
        private void Log(string message, Priority priority = Priority.Low, TraceEventType trace = TraceEventType.Error, int logNumber = 0)
        {
            if (_Logger != null)
            {
                _Logger.Log(message, "PELVAVIO Shipping", priority, logNumber, trace);
            }
        }

        /// <summary>
        /// Rows chosen by the last run of the delete command, keyed by DatabaseID; recreated on
        /// each run and read later by Delete for after-delete integration events and reporting.
        /// </summary>
        private Dictionary<int, ShipmentWriteBackInformation> _itemsBeingDeleted;
        RelayCommand _DeleteHistoryItemCommand;
        public ICommand DeleteHistoryItemCommand
        {
            get
            {
                if (_DeleteHistoryItemCommand == null)
                {
                    _DeleteHistoryItemCommand = new RelayCommand(
                    param =>
                    {
                        // Collects rows to delete either from all selected rows of the DataGrid
                        // parameter or, without a grid, from SelectedHistoryItem. Each candidate
                        // passes through the before-delete integration hook, which may cancel it,
                        // and only rows that pass reach Delete.
                        List<int> toDelete = new List<int>();
                        _itemsBeingDeleted = new Dictionary<int, ShipmentWriteBackInformation>();

                        if (param != null && param is DataGrid)
                        {
                            
                            
                            //we want to be able to delete multiple item stat once
                            DataGrid grid = (DataGrid)param;
                            foreach (object selectedItem in grid.SelectedItems)
                            {
                                if (selectedItem is ShipmentWriteBackInformation)
                                {
                                    ShipmentWriteBackInformation swi = (ShipmentWriteBackInformation)selectedItem;
                                    // Rows that may not be deleted, or are already pending
                                    // deletion, are skipped without any message.
                                    if (!swi.CanDelete || swi.ShipmentStatus == ShipmentStatus.PendingDeletion)
                                    {
                                        continue;// do nothing
                                    }

                                    if (_itemsBeingDeleted == null) _itemsBeingDeleted = new Dictionary<int, ShipmentWriteBackInformation>();
                                    // Duplicate IDs are ignored, so each row fires one
                                    // after-event. A row the integration cancels still stays in
                                    // this map, but Delete reads only entries whose IDs it was
                                    // given.
                                    if (!_itemsBeingDeleted.ContainsKey(swi.DatabaseID)) _itemsBeingDeleted.Add(swi.DatabaseID, swi);

                                    Dictionary<string, object> parameters = new Dictionary<string, object>();
                                    parameters.Add("Object", swi);
                                    // The before-event receives the row under the key Object and
                                    // returns false to veto the delete.
                                    bool toContinue = _LinkIntegration.FireBeforeEvent(parameters, "PELVAVIO_BEFORE_SHIPMENT_HISTORY_DELETE");
                                    if (!toContinue)
                                    {
                                        Log("Delete History Item canceled by integration");
                                    }

                                    if (toContinue)
                                    {
                                        toDelete.Add(swi.DatabaseID);
                                    }
                                }
                            }
                        }
                        else if (SelectedHistoryItem != null)
                        {
                            if (_itemsBeingDeleted == null) _itemsBeingDeleted = new Dictionary<int, ShipmentWriteBackInformation>();
                            if (!_itemsBeingDeleted.ContainsKey(SelectedHistoryItem.DatabaseID)) _itemsBeingDeleted.Add(SelectedHistoryItem.DatabaseID, SelectedHistoryItem);

                            Dictionary<string, object> parameters = new Dictionary<string, object>();
                            parameters.Add("Object", SelectedHistoryItem);
                            bool toContinue = _LinkIntegration.FireBeforeEvent(parameters, "PELVAVIO_BEFORE_SHIPMENT_HISTORY_DELETE");
                            if (!toContinue)
                            {
                                Log("Delete History Item canceled by integration");
                            }

                            if (toContinue)
                            {
                                toDelete.Add(SelectedHistoryItem.DatabaseID);
                            }

                        }
                        
                        // With no row left after filtering and vetoes, no confirmation dialog
                        // appears.
                        if (toDelete.Count > 0)
                        {                            
                            Delete(toDelete);                            
                        }
                    }
                    , Param => true);
                }
                return _DeleteHistoryItemCommand;
            }
        }

        RelayCommand _DeleteKeyPressedCommand;
        public ICommand DeleteKeyPressedCommand
        {
            get
            {
                if (_DeleteKeyPressedCommand == null)
                {
                    _DeleteKeyPressedCommand = new RelayCommand(
                    param =>
                    {
                        // The Delete key does not delete directly; it publishes a press of the
                        // delete button name through the integration event for whatever handles
                        // that button.
                        _EventAggregator.GetEvent<IntegrationPressButton>().Publish("PELVAVIO_BUTTON_DELETE"); 
                    }
                        , Param => true);
                }
                return _DeleteKeyPressedCommand;
            }
        }
    
        /// <summary>
        /// Asks for confirmation on a background task; on OK it marks all given IDs PendingDeletion
        /// in one provider call and, for each ID found in _itemsBeingDeleted, fires the
        /// after-delete integration event and publishes a Delete transaction with the row's package
        /// count and service code. Cancel, or a dialog error, marks nothing.
        /// </summary>
        private void Delete(List<int> IDs)
        {
            Exception exOutput = null;
            DialogBoxStatus status = DialogBoxStatus.NoSelection;
            Task.Run(() =>
            {
                try
                {
                    DialogBoxService dialogBoxService = _Container.Resolve<DialogBoxService>();
                    global::PriraVik.Client.Infrastructure.Services.DialogBox dialogBox = new global::PriraVik.Client.Infrastructure.Services.DialogBox();
                    dialogBox.Title = Resources.ClickOKToConfirm;
                    dialogBox.Message = Resources.AreYouSureYouWishToDelete+"?";
                    dialogBox.Buttons = new DisplayedMessageButtons();
                    dialogBox.Buttons.Ok = true;
                    dialogBox.Buttons.Cancel = true;
                    status = dialogBoxService.Show(dialogBox);
                }
                catch (Exception ex)
                {
                    exOutput = ex;
                }
            }
            ).ContinueWith(antecedent =>
                {
                    if (status == DialogBoxStatus.Ok)
                    {

                        // Marks rather than removes; rows in this state are skipped if the delete
                        // command meets them again.
                        DatabaseMessage<string> results = _ShippingProvider.UpdateStatus(IDs, ShipmentStatus.PendingDeletion).GetAwaiter().GetResult();

                        foreach (int k in IDs)
                        {
                            if (_itemsBeingDeleted != null && _itemsBeingDeleted.ContainsKey(k))
                            {
                                Dictionary<string, object> parameters = new Dictionary<string, object>();
                                parameters.Add("Object", _itemsBeingDeleted[k]);
                                _LinkIntegration.FireAfterEvent(parameters, "PELVAVIO_AFTER_SHIPMENT_HISTORY_DELETE");

                                TransactionEventArgs args = new TransactionEventArgs();
                                // Counts come from ShippingHistory as loaded; example: a row with
                                // PackageCount 3 reports 3 labels.
                                args.ReportingServiceData.Count = GetDeletedLabelCount(k);
                                args.ReportingServiceData.IsEnabled = true;
                                args.ReportingServiceData.ModuleName = "PELVAVIO Shipping";
                                args.ReportingServiceData.Source = "PELVAVIO";
                                args.ReportingServiceData.Service = GetPELVAVIOServiceCode(k);
                                args.Transacation = "";
                                args.TransacationSource = "Delete";
                                args.TransacationType = TransacationType.Delete;

                                _EventAggregator.GetEvent<TransacationSentReceivedEvent>().Publish(args);


                            }
                        }
                    }
                    if (exOutput != null)
                    {
                        string methodName = System.Reflection.MethodBase.GetCurrentMethod().Name;
                        _Logger.Log(methodName + Environment.NewLine + exOutput.Message, "PELVAVIO Shipping", Priority.Medium, 0, TraceEventType.Error);
                    }
                }
                , TaskContinuationOptions.OnlyOnRanToCompletion);
        }
        

        /// <summary>
        /// Returns the package count of the listed row with this ID, or 0 when no listed row has
        /// it.
        /// </summary>
        private int GetDeletedLabelCount(int id)
        {
            int labels = 0;
            ShipmentWriteBackInformation item = _ShippingHistory.FirstOrDefault(k => k.DatabaseID == id);
            if (item != null) labels = item.PackageCount.Value;
            return labels;
        }

        /// <summary>
        /// Returns the listed row's service code, or an empty string when no listed row has the ID.
        /// </summary>
        private string GetPELVAVIOServiceCode(int id)
        {
            string s = "";
            ShipmentWriteBackInformation item = _ShippingHistory.FirstOrDefault(k => k.DatabaseID == id);
            if (item != null) s = item.ServiceCode;
            return s;
        }

        private bool _CanDelete;
        /// <summary>
        /// Mirrors the selected row's CanDelete flag, set by the SelectedHistoryItem setter.
        /// </summary>
        public bool CanDelete 
        {
            get { return _CanDelete; }
            set { _CanDelete = value; OnPropertyChanged("CanDelete"); }
        }

        
        // Command to print BarCode
        ICommand _PrintItemCommand;
        public ICommand PrintItemCommand
        {
            get
            {
                if (_PrintItemCommand == null)
                {
                    _PrintItemCommand = new RelayCommand(
                    param =>
                    {
                        //print barcode from saved data
                        PrintItem();
                    });
                }
                return _PrintItemCommand;
            }
        }

        ICommand _CCICommand;
        public ICommand CCICommand
        {
            get
            {
                if (_CCICommand == null)
                {
                    // Runs BuildCCI over the listed shipments.
                    _CCICommand = new RelayCommand(
                    param =>
                    {
                        BuildCCI();
                    });
                }
                return _CCICommand;
            }
        }

        /// <summary>
        /// Checks that the listed shipments can share one CCI, then merges all Shipped ones into a
        /// single shipment for the CI popup. Destinations pass when all rows share one country,
        /// when every SHIPMENT row is in the IEUCountries list or is GB with a postcode starting
        /// JE, BT or GY, or when the first is CH or LI and all are CH or LI. Otherwise an error
        /// message is shown and nothing is loaded; with no SHIPMENT rows nothing happens at all.
        /// </summary>
        private void BuildCCI()
        {
            Shipment CCIShipment = new Shipment();
            List<Shipment> shipments = new List<Shipment>();
            DatabaseMessage<ShipmentWriteBackInformation> results = new DatabaseMessage<ShipmentWriteBackInformation>();
            Exception exOutput = null;
            try
            {
                IEUCountries ucs = _Container.Resolve<IEUCountries>();
                List<ShipmentWriteBackInformation> euShipments = new List<ShipmentWriteBackInformation>();
                euShipments = ShippingHistory.Where(k => k.ShipmentType == ShimentType.SHIPMENT).Select(j => j).ToList();
                if (euShipments != null && euShipments.Count() > 0)
                {
                    string country = euShipments[0].Country;
                    bool allEUCountries = false;
                    bool allCHandLI = false;

                    // When the first destination is CH or LI, the mixed-country allowance needs
                    // every SHIPMENT row to be CH or LI: CH, LI, CH passes, CH, DE does not.
                    if (country == "CH" || country == "LI")
                    {
                        if (euShipments.All(k => k.Country == "CH" || k.Country == "LI")) allCHandLI = true;
                        else allCHandLI = false;
                    }
                    else
                    {
                        // Each row must match the IEUCountries list or the GB postcode exception;
                        // the first row that fails sets the flag false and stops the loop, so the
                        // flag stays true only when all rows passed.
                        foreach (ShipmentWriteBackInformation file in euShipments)
                        {
                            if (ucs.Countries.Any(k => k.Code.ToUpper() == file.Country.ToUpper()))
                            {
                                allEUCountries = true;
                            }
                            else if (file.Country == "GB")
                            {
                                // The two-character prefix is upper-cased first, so lower-case
                                // postcodes count the same.
                                if (file.PostalCode.Substring(0, 2).ToUpper() == "JE" ||
                                    file.PostalCode.Substring(0, 2).ToUpper() == "BT" ||
                                    (file.PostalCode.Substring(0, 2).ToUpper() == "GY"))
                                {
                                    allEUCountries = true;
                                }
                                else
                                {
                                    allEUCountries = false;
                                    break;
                                }
                            }
                            else
                            {
                                allEUCountries = false;
                                break;
                            }
                        }
                    }

                    // Runs over all listed rows, not only SHIPMENT ones, comparing
                    // case-insensitively with the first SHIPMENT row's country; a single-country
                    // list passes even when neither flag was set.
                    if (ShippingHistory.Any(k => k.Country.ToUpper() != country.ToUpper()) && !allEUCountries && !allCHandLI)
                    {
                        Message msg = new Message() { Title = Resources.CCIErrorTitle, MessageContents = Resources.CCICountryError };
                        _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(msg);
                        return;
                    }

                    Task.Run(() =>
                    {
                        // Only Shipped rows are merged; a load error for one row is kept and the
                        // loop goes on.
                        foreach (ShipmentWriteBackInformation i in ShippingHistory)
                        {
                            if (i.ShipmentStatus == ShipmentStatus.Shipped)
                            {
                                try
                                {
                                    results = _ShippingProvider.GetAsync(i.DatabaseID).GetAwaiter().GetResult();
                                    if (results.Result != null)
                                    {
                                        shipments.Add(results.Result.Shipment);
                                    }
                                }
                                catch (Exception ex)
                                {
                                    exOutput = ex;
                                }
                            } //if
                        }//for
                    }
                        ).ContinueWith(antecedent =>
                        {
                            _Dispatcher.BeginInvoke((Action)(() =>
                            {
                                if (shipments != null && shipments.Count > 0)
                                {
                                    
                                    CIPopupViewModel _Layout = _Container.Resolve<CIPopupViewModel>();
                                    _Layout.CCIEnabled = true;
                                    // Packages from every shipment are appended to one shipment,
                                    // and weights, counts, volume and customs value are summed;
                                    // the destination shown is the last shipment's receiver
                                    // country. Example: customs values 100 and 50 give
                                    // TotalCustomsValue 150.
                                    decimal tcv = 0;
                                    foreach (Shipment s in shipments)
                                    {
                                        foreach (Package p in s.Packages)
                                        {
                                            CCIShipment.Packages.Add(p);
                                        }
                                        CCIShipment.TotalArticleWeight += s.TotalArticleWeight;
                                        CCIShipment.TotalCount += s.TotalCount;
                                        tcv += s.TotalCustomsValue;
                                        CCIShipment.TotalVolume += s.TotalVolume;
                                        CCIShipment.TotalWeight += s.TotalWeight;
                                        _Layout.CCIDestinationCountry = s.Receiver.Country;
                                    }
                                    _Layout.ShipDate = DateTime.Now.ToShortDateString();
                                    _Layout.CCIShipment = CCIShipment.CloneObject();
                                    _Layout.TotalCustomsValue = tcv;
                                    // Tells the popup whether the EU rule or the CH and LI rule
                                    // let the mixed destinations through.
                                    _Layout.NonEUCountries = !allEUCountries;
                                    _Layout.AllCHandLIShipments = allCHandLI;

                                    _EventAggregator.GetEvent<OpenPopupWindow>().Publish(_Layout);
                                }
                            }));

                            if (exOutput != null)
                            {
                                string methodName = System.Reflection.MethodBase.GetCurrentMethod().Name;
                                _Logger.Log(methodName + Environment.NewLine + exOutput.Message, "PELVAVIO Shipping", Priority.Medium, 0, TraceEventType.Error);
                            }
                        }
                        , TaskContinuationOptions.OnlyOnRanToCompletion);
                }
            }
            catch (Exception ex)
            {
                string methodName = System.Reflection.MethodBase.GetCurrentMethod().Name;
                _Logger.Log(methodName + Environment.NewLine + ex.Message, "PELVAVIO Shipping", Priority.Medium, 0, TraceEventType.Error);
                _Commands.DisplayMessage(Resources.Error, ex.Message);
            }
        }

        bool _Reprint = false;
        /// <summary>
        /// Set by PrintItem and ShipItem from their payload and reset by Clear.
        /// </summary>
        public bool Reprint 
        {
            get { return _Reprint; }
            set { _Reprint = value; OnPropertyChanged("Reprint"); }
        }

        bool _CCIEnabled = false;
        /// <summary>
        /// Always false in close mode whatever value is assigned; outside it, stores the assigned
        /// value.
        /// </summary>
        public bool CCIEnabled 
        {
            get { return _CCIEnabled; }
            set { _CCIEnabled = !CloseView && value; OnPropertyChanged("CCIEnabled"); }
        }

        /// <summary>
        /// Loads the selected row's full shipment, clones it and publishes it as a
        /// ship-from-history request. RePrint stays true unless the shipment is a return, which
        /// gets a single returns copy, or any package is still NOT_PRINTED. Example: three packages
        /// with the second NOT_PRINTED give RePrint false.
        /// </summary>
        private void PrintItem()
        {
            Shipment shipment = new Shipment();
            Exception exOutput = null;
            Task.Run(() =>
                {
                    try
                    {
                        if (SelectedHistoryItem != null)
                        {
                            LogPerformance("Start PrintItem GetShipment ");
                            DatabaseMessage<ShipmentWriteBackInformation> results = _ShippingProvider.GetAsync(SelectedHistoryItem.DatabaseID).GetAwaiter().GetResult();
                            if (results != null && results.Result != null)
                            {
                                shipment = results.Result.Shipment.CloneObject();
                            }
                            LogPerformance("END PrintItem GetShipment ");
                        }
                    }
                    catch (Exception ex)
                    {
                        exOutput = ex;
                    }
                }).ContinueWith(antecedent =>
                    {
                        ShipFromHistoryEventPayload payload = new ShipFromHistoryEventPayload();
                        payload.Shipment = shipment;
                        payload.RePrint = true;
                        if (shipment.ShipmentType == ShimentType.RETURN)
                        {
                            shipment.Returns.Copies = 1;
                        }

                        else
                        {
                            foreach (Package package in shipment.Packages)
                            {
                                if (package.PrintStatus == PrintStatus.NOT_PRINTED)
                                {
                                    payload.RePrint = false;
                                    break;
                                }
                            }
                        }

                        // Exposes the decision to the view before the request is published.
                        Reprint = payload.RePrint;

                        _EventAggregator.GetEvent<ShipFromHistoryEvent>().Publish(payload);

                        if (exOutput != null)
                        {
                            string methodName = System.Reflection.MethodBase.GetCurrentMethod().Name;
                            _Logger.Log(methodName + Environment.NewLine + exOutput.Message, "PELVAVIO Shipping", Priority.Medium, 0, TraceEventType.Error);
                        } 
                    }
                , TaskContinuationOptions.OnlyOnRanToCompletion);
        }

        private bool _CanPrint;
        public bool CanPrint
        {
            get { return _CanPrint; }
            set { _CanPrint = value; OnPropertyChanged("CanPrint"); }
        }

        ICommand _ShipItemCommand;
        public ICommand ShipItemCommand
        {
            get
            {
                if (_ShipItemCommand == null)
                {
                    _ShipItemCommand = new RelayCommand(
                    param =>
                    {
                        ShipItem();
                    });
                }
                return _ShipItemCommand;
            }
        }

        /// <summary>
        /// Like PrintItem, but publishes the cloned shipment without looking at its packages, so
        /// RePrint and Reprint take the payload's default value.
        /// </summary>
        private void ShipItem()
        {
            Shipment shipment = new Shipment();
            Exception exOutput = null;
            Task.Run(() =>
                {
                    try
                    {
                        if (SelectedHistoryItem != null)
                        {
                            DatabaseMessage<ShipmentWriteBackInformation> results = _ShippingProvider.GetAsync(SelectedHistoryItem.DatabaseID).GetAwaiter().GetResult();
                            if (results != null && results.Result != null)
                            {
                                shipment = results.Result.Shipment.CloneObject();
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        exOutput = ex;
                    }
                }).ContinueWith(antecedent =>
                    {
                        ShipFromHistoryEventPayload payload = new ShipFromHistoryEventPayload();
                        payload.Shipment = shipment;

                        Reprint = payload.RePrint;

                        _EventAggregator.GetEvent<ShipFromHistoryEvent>().Publish(payload);

                        if (exOutput != null)
                        {
                            string methodName = System.Reflection.MethodBase.GetCurrentMethod().Name;
                            _Logger.Log(methodName + Environment.NewLine + exOutput.Message, "PELVAVIO Shipping", Priority.Medium, 0, TraceEventType.Error);
                        } 
                    }
                , TaskContinuationOptions.OnlyOnRanToCompletion);
        }

        private bool _CanShip;
        /// <summary>
        /// Mirrors the selected row's CanShip flag.
        /// </summary>
        public bool CanShip
        {
            get { return _CanShip; }
            set { _CanShip = value; OnPropertyChanged("CanShip"); }
        }

        // Command to open edit
        ICommand _EditItemCommand;
        public ICommand EditItemCommand
        {
            get
            {
                if (_EditItemCommand == null)
                {
                    _EditItemCommand = new RelayCommand(
                    param =>
                    {
                        EditItem();
                    });
                }
                return _EditItemCommand;
            }
        }

        /// <summary>
        /// Handler for the link edit event: selecting the row first starts its package load and
        /// updates the action flags, then EditItem reads the same selection.
        /// </summary>
        private void EditItemFromLink(ShipmentWriteBackInformation swi)
        {
            SelectedHistoryItem = swi;
            EditItem();
        }

        /// <summary>
        /// Opens the selected shipment in the editor. A held shipment goes back as it is, with its
        /// consignment number cleared unless pre-assigned. Any other shipment needs the user to
        /// confirm delete-and-reship first; on OK the stored original is marked PendingDeletion and
        /// the copy becomes a new in-process shipment with no database ID, a fresh unique ID and
        /// every package unprinted.
        /// </summary>
        private void EditItem()
        {
            Shipment shipment = new Shipment();
            Exception exOutput = null;
            DialogBoxStatus status = DialogBoxStatus.NoSelection;
            Task.Run(() =>
            {
                try
                {
                    if (SelectedHistoryItem != null)
                    {
                        DatabaseMessage<ShipmentWriteBackInformation> results = _ShippingProvider.GetAsync(SelectedHistoryItem.DatabaseID).GetAwaiter().GetResult();
                        if (results != null && results.Result != null)
                        {
                            shipment = results.Result.Shipment.CloneObject();
                            // The dialog appears only for non-held shipments, judged by the stored
                            // record's status.
                            if (results.Result.ShipmentStatus != ShipmentStatus.Hold)
                            {
                                DialogBoxService dialogBoxService = _Container.Resolve<DialogBoxService>();
                                DialogBox dialogBox = new DialogBox();
                                dialogBox.Title = Resources.ClickOKToConfirm;
                                dialogBox.Message = Resources.DeleteReship;
                                dialogBox.Buttons = new DisplayedMessageButtons();
                                dialogBox.Buttons.Ok = true;
                                dialogBox.Buttons.Cancel = true;
                                status = dialogBoxService.Show(dialogBox);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    exOutput = ex;
                }
            }
            ).ContinueWith(antecedent =>
                {
                    // When the loaded shipment is not held and the user did not confirm, neither
                    // branch runs and nothing is published.
                    if (shipment.Status != ShipmentStatus.Hold && status == DialogBoxStatus.Ok)
                    {
                        List<int> IDs = new List<int>();
                        IDs.Add((int)shipment.DatabaseID);

                        //update the orginal to deleted so it will not go to the DPM
                        DatabaseMessage<string> results = _ShippingProvider.UpdateStatus(IDs, ShipmentStatus.PendingDeletion).GetAwaiter().GetResult();

                        // A pre-assigned consignment number is kept; any other number is blanked
                        // on the copy.
                        if (!shipment.PreAssignedConsignmentNumber) shipment.ConsignmentNumber = "";
                        shipment.DatabaseID = null;
                        shipment.Status = ShipmentStatus.InProcess;
                        shipment.UniqueID = Guid.NewGuid().ToString();//also change the probably ID so that it doesn't show in the PendingDeleted info
                        for (int i = 0; i < shipment.Packages.Count(); i++)
                        {
                            // Every package of the copy starts unprinted again.
                            shipment.Packages[i].PrintStatus = PrintStatus.NOT_PRINTED;
                        }
                        _EventAggregator.GetEvent<UpdateShipmentEvent>().Publish(shipment);
                    }
                    else if (shipment.Status == ShipmentStatus.Hold)
                    {
                        if (!shipment.PreAssignedConsignmentNumber) shipment.ConsignmentNumber = "";
                        // A held shipment keeps its database ID and status, so the editor receives
                        // the same stored record.
                        _EventAggregator.GetEvent<UpdateShipmentEvent>().Publish(shipment);
                    }

                    if (exOutput != null)
                    {
                        string methodName = System.Reflection.MethodBase.GetCurrentMethod().Name;
                        _Logger.Log(methodName + Environment.NewLine + exOutput.Message, "PELVAVIO Shipping", Priority.Medium, 0, TraceEventType.Error);
                    }
                }
                , TaskContinuationOptions.OnlyOnRanToCompletion);
        }

        private bool _CanEdit;
        public bool CanEdit
        {
            get { return _CanEdit; }
            set { _CanEdit = value; OnPropertyChanged("CanEdit"); }
        }

        double _MaxWidth;
        /// <summary>
        /// Virtual screen width normally, 970 in close mode.
        /// </summary>
        public double MaxWidth
        {
            get { return _MaxWidth; }
            set { _MaxWidth = value; OnPropertyChanged("MaxWidth"); }
        }
        bool _CloseView = false;
        public bool CloseView 
        {
            get { return _CloseView; }
            set 
            { 
                _CloseView = value; 
                OnPropertyChanged("CloseView");
                // Keeps the criteria's own CloseView flag in step with this one.
                if (ShippingHistorySearchCriteria != null) ShippingHistorySearchCriteria.CloseView = CloseView;
                
                if (CloseView)
                {
                    // Close mode: narrower window, close caption, shipped status only, and an end
                    // date equal to the start date, so the search covers a single ship date.
                    MaxWidth = 970;
                    base.Caption = Resources.EndOfDayClose;
                    ShipDateWaterMarkText = Resources.ShipDate;
                    if (ShippingHistorySearchCriteria != null)
                    {
                        ShippingHistorySearchCriteria.ShipmentStatus = ShipmentStatus.Shipped;
                        ShippingHistorySearchCriteria.ShipDateEnd = ShippingHistorySearchCriteria.ShipDate;
                    }

                    // From here on a manifest selection event reaches ContinueClose; Dispose
                    // removes this subscription only while CloseView is still true.
                    _EventAggregator.GetEvent<ManifestOptionalPrintSelectionEvent>().Subscribe(ContinueClose);
                    if (!LoadingShipmentHistory) SearchHistory();
                }
                else
                {
                    // Leaving close mode restores only the watermark; width, caption, criteria and
                    // the subscription stay as they were.
                    ShipDateWaterMarkText = Resources.ShipDateStart;
                }
            }
        }

        ICommand _CancelCommand;
        public ICommand CancelCommand
        {
            get
            {
                if (_CancelCommand == null)
                {
                    _CancelCommand = new RelayCommand(
                    param =>
                    {
                        // Dispose runs first, so the popup closes only after its
                        // collections and subscriptions have been released.
                        Dispose();
                        WindowState = PopupWindowState.Closed;
                    });
                }
                return _CancelCommand;
            }
        }

        /// <summary>
        /// Opens a non-cancelable status dialog on the UI thread; the processID becomes the JobGUID
        /// that later updates and CloseStatus must repeat.
        /// </summary>
        private void OpenStatus(string message, string title, string processID)
        {
            _Dispatcher.BeginInvoke((Action)(() =>
                {
                    _EventAggregator.GetEvent<StatusDialogOpen>().Publish(new OpenStatusEvent() { JobGUID = processID, AllowCancel = false, Message = message, Title = title });
                }));
        }
        /// <summary>
        /// Posts a progress message to the status dialog with the given job ID.
        /// </summary>
        private void UpdateStatus(string processId, string message)
        {
            _Dispatcher.BeginInvoke((Action)(() =>
            {
                _EventAggregator.GetEvent<StatusDialogUpdate>().Publish(new StatusUpdateMessage() { JobGUID = processId, Message = message });
            }));
        }
        /// <summary>
        /// Closes the status dialog by publishing a cancel for the job ID.
        /// </summary>
        private void CloseStatus(string processId)
        {
            _Dispatcher.BeginInvoke((Action)(() =>
            {
                _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel() { JobGUID = processId });
            }));
        }


        /// <summary>
        /// Releases the lists and event subscriptions. Setting the package and article collections
        /// to null runs their setters, which detach the CollectionChanged handlers. The manifest
        /// subscription is removed only while CloseView is true, matching where the CloseView
        /// setter added it.
        /// </summary>
        public void Dispose()
        {
            ShippingHistory = null;
            SenderIDs = null;
            ShippingHistorySearchCriteria = null;
            SelectedItemPackages = null;
            SelectedPackageArticles = null;
            _EventAggregator.GetEvent<SearchShipmentHistoryEvent>().Unsubscribe(SearchHistory);
            _EventAggregator.GetEvent<PELVAVIOShipmentChangedEvent>().Unsubscribe(SearchHistory);
            _EventAggregator.GetEvent<PELVAVIOAddressesReloadCompleted>().Unsubscribe(LoadSenders);
            _EventAggregator.GetEvent<BatchPrintFromHoldProcessingCompleteEvent>().Unsubscribe(ClearBatchPrintFromHoldProcessing);
            if (CloseView) _EventAggregator.GetEvent<ManifestOptionalPrintSelectionEvent>().Unsubscribe(ContinueClose);
            _EventAggregator.GetEvent<LinkEditShipmentEvent>().Unsubscribe(EditItemFromLink);
        }
    }
}
