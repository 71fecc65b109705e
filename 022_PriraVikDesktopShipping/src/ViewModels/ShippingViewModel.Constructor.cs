namespace PriraVik.Desktop.Shipping.ViewModels
{
	///using directives
	using System;
	using System.Collections.Generic;
	using System.Collections.ObjectModel;
	using System.IO;
	using System.Linq;
	using System.Printing;
	using System.Security.Cryptography;
	using PriraVik.BusinessObjects;
	using PriraVik.BusinessObjects.Shipping;
	using PriraVik.BusinessObjects.Shipping.Enums;
	using PriraVik.BusinessObjects.Shipping.Events;
	using PriraVik.Client.Infrastructure;
	using PriraVik.Client.Infrastructure.Adapters;
	using PriraVik.Client.Infrastructure.Adapters.Logging;
	using PriraVik.Client.Infrastructure.BatchService;
	using PriraVik.Client.Infrastructure.Events;
	using PriraVik.Client.Infrastructure.Models;
	using PriraVik.Client.Infrastructure.Services;
	using PriraVik.Client.Infrastructure.Settings;
	using PriraVik.Client.Infrastructure.Utility;
	using PriraVik.Desktop.Shipping;
	using PriraVik.Desktop.Shipping.Converters;
	using PriraVik.Desktop.Shipping.Events;
	using PriraVik.Desktop.Shipping.Integration;
	using PriraVik.Desktop.Shipping.Models;
	using PriraVik.Desktop.Shipping.Views;
	using PriraVik.Shipping.Integration;
	using PriraVik.Shipping.ServiceAvailability;
	using Microsoft.Practices.Prism;
	using Microsoft.Practices.Prism.Events;
	using Unity;
	using Dimensions = PriraVik.BusinessObjects.Shipping.Dimensions;
	using References = PriraVik.BusinessObjects.Shipping.References;
	using ScaleReadEvent = PriraVik.Client.Infrastructure.Events.ScaleReadEvent;
	using WebServiceSettings = PriraVik.Client.Infrastructure.Settings.WebServiceSettings;

	/// <summary>
	/// Main screen controller for the shipping screen and integrationbase class
	/// </summary>
	/// <remarks>The base class is an inherited class in support of the LDL.  This model retains the same name to reduce
	/// the number of changes that was made for the dot net 3.0 implementation.</remarks>
	public partial class ShippingViewModel : Client.Infrastructure.ViewModelBase, IShippingViewModel
	{
		#region Private members
		private string _ShippingScreenGUID = "ShipCore5A-4BCA-AE6E-A7E666ED5157";
		private string _ReturnsScreenGUID = "RtnShip-4053-9DF1-8AB203C60DE6";
		private List<AmPm> _AmPms = new List<AmPm>();
		private Boolean _ShipmentSetToScreenComplete = false;
		private Boolean _Button1Enabled = true;
		private Boolean _Button2Enabled = true;
		private Boolean _Button3Enabled = true;
		private Boolean _Button4Enabled = true;
		private String _Button1Text = "Button 1";
		private String _Button2Text = "Button 2";
		private String _Button3Text = "Button 3";
		private String _Button4Text = "Button 4";
		private CoreButtonsEnabledState _ButtonState = new CoreButtonsEnabledState();
		private CoreButtonsEnabledState _ButtonEnabled = new CoreButtonsEnabledState();
		private bool _InsertCommoditesAtUserLevel = false;
		private bool _InsertAddressesAtUserLevel = false;
		private bool _CanAddCommodity = true;
		private String _ShipButtonText = "";
		private String _AddressBookName = "Address";
		private String _IntegrationName = "Integration ID";
		private String _HoldFileName = "Hold File";
		private String _CurrentSenderName = "Current Sender";
		private int? _ReturnAddressCurrentSenderID = -15000;
		private String _PackageWeightName = "Package Weight";
		private String _TotalWeightName = "Shipment Weight";
		private String _PackageDVName = "Declared Value";
		private String _ShipmentDVName = "Total Dec. Value";
		private Boolean _LoadingShipment = false;
		private String _TransactionIDReturns = "";
		private Boolean _DocumentsRadioButtonEnabled = true;
		private bool _HoldFileLoadRunning = false;
		private String _ShippingAddressCheckerGUID = "";
		private bool AddFromHistoryScreen = false;
        private bool _RepeatButtonVisible = true;
		private bool _LoadingThreadedProfile = false;
		private bool _LoadingProfiles = false;
		private string _Key1 = "";
        #endregion

        #region Constructors
        /// <summary>
        /// Default constructor
        /// </summary>
        /// <param name="view">view interface</param>
        /// <param name="eventAggregator">message pump</param>
        /// <param name="container">IoC container</param>
        /// <param name="logger">Logger public class</param>
        /// <param name="securityRegistry">security manager access</param>
        public ShippingViewModel(IShippingView view, IEventAggregator eventAggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
            : base(view, container, "Shipping")
        {
            // The fields are assigned first because the integration base created below is handed
            // these same instances, and the other members of this class read them.
            _eventaggregator = eventAggregator;
            _container = container;
            _logger = logger;
            _securityRegistry = securityRegistry;

            //instantiate the shipping integration class
            _baseIntegration = new ShippingIntegrationBase(_eventaggregator, _container, _logger, _securityRegistry);

            //Set new PO number and selected grid to empty
            _LTLPONumber = "";
            _SelectedGrid = "";

            // The profile service is resolved here, before the defaults and user settings that are
            // loaded further down.
            _ProfileService = _container.Resolve<IProfileSettingsService>();
            //Start the clock that keeps the time and date used on this screen
            StartTimer();

            //Create an empty sender public class - makes the Preview non-null if it is defined that
            //way.
            CurrentSender = new Sender();

            //Initially empty
            DateForegroundColor = "Gray";

            //Retrieve the shortcut keys from the settings
            SetShipFKey();

            // These collections are created before PopulateDefaults and LoadUserSettings run, so
            // those calls have somewhere to put their entries.
            AddressBookIDs = new ObservableCollection<string>();

            //Create default special services
            //Populate lists with hold file IDs
            ShipmentSpecialServices = new ShipmentSpecialServices(_EventAggregator, _container);
            // Hold file IDs are kept in separate lists for the parcel, freight and returns forms.
            HoldFileIDs = new ObservableCollection<string>();
            HoldFileLTLIDs = new ObservableCollection<string>();
            HoldFileReturnsIDs = new ObservableCollection<string>();

            // The declaration choices are added in a fixed order, and the list shows them in that
            // order, with Unknown first.
            FIMSDeclarations = new ObservableCollection<FIMS_Declaration>();
            FIMSDeclarations.Add(FIMS_Declaration.Unknown);
            FIMSDeclarations.Add(FIMS_Declaration.NotRequired);
            FIMSDeclarations.Add(FIMS_Declaration.Risk);
            FIMSDeclarations.Add(FIMS_Declaration.Customs);
            FIMSDeclarations.Add(FIMS_Declaration.CustomsNotRequired);

            //Default is not allowed
            FIMSAllowed = false;

            //Create the fims public class
            FIMS = new PriraVik.Desktop.Shipping.Models.FIMS();

            // Multi-piece shipments start out allowed and freight packaging starts out enabled.
            // Settings loaded later may change either.
            LANNEVELAllowed = true;

            LTLPackagingEnabled = true;

            //by default enable all tabs
            TabShipEnabled = true;
            TabLTLEnabled = true;
            TabReturnsEnabled = true;
            TabHistoryEnabled = true;
            TabBatchEnabled = true;

            #region LTL default settings
            // LTL default settings
            LTL = new LTL();

            // The freight defaults are set one by one so every freight field has a value before
            // the first load or clear touches it.
            LTLLineItems = new ObservableCollection<LTLLineItem>();
            LTLLineItem = new LTLLineItem();
            LTLItemsList = new ObservableCollection<LTLLineItem>();
            LTLVolumeType = LTLVolumeType.CubicFeet;
            LTLServiceTypes = new ObservableCollection<ServiceType>();

            LTLPayorRoleType = FreightPayorRoleType.Shipper;
            LTLPaymentType = PaymentTypesLTL.Prepaid;
            LTLBOLType = LTLBOLFormat.NONE;
            LTLExcessLiabilityAmount = default(decimal);
            LTLDeclaredValueUnits = "";
            LTLTotalHandlingUnits = 0;
            LTLShipperNumber1 = "";
            LTLShipperNumber2 = "";
            LTLSpecialServices = new LTLSpecialServices();
            LTLBOLNumber = "";
            LTLDeclaredValue = default(decimal);
            LTLTabVisible = "Collapsed";
            LTLBOLNumberOfCopies = 0;
            LTLLabelNumberOfCopies = 0;
            LTLAccountNumber = "";

            // Hours and minutes are loaded before the pickup is created so the pickup time lists
            // are already filled.
            LoadHoursMinutes();
            LTLPickup = new LTLPickup();
			#endregion LTL default settings

            // The heading text is fixed here and stays until other code replaces it.
            DisplayedSenderAddressHeader = "Sender Address:";

            //create observable collections
            HoldFileGridList = new ObservableCollection<HoldFileShipment>();
            ShipScreenFocusManager = new PriraVik.Desktop.Shipping.Models.ShipScreenFocus();
            Packages = new ObservableCollection<LANNEVELPackage>();

            //We need a new returns public class - we might want a constructor for model which is basically an identical punchin
            ReturnItem = new Returns(_container, _eventaggregator);

            //Create collections
            _References = new ObservableCollection<string>();
            TrackingNumbers = new ObservableCollection<ShipmentTrackingNumbers>();
            States = new ObservableCollection<State>();
            Countries = new List<Country>();
            References = new ObservableCollection<string>();
            PONumbers = new ObservableCollection<string>();
            InvoiceNumbers = new ObservableCollection<string>();
            Departments = new ObservableCollection<string>();
            DimensionList = new ObservableCollection<Dimensions>();
            BoxList = new ObservableCollection<Boxes>();
            RMANumbers = new ObservableCollection<string>();
            Accounts = new ObservableCollection<ThirdPartyAccount>();
            CustomLabel = new CustomLabel();
            CustomDocTab = new CustomDocTab();
            CityNames = new List<City>();
            CityProviderAvailable = false;
            CityStZipCheckOK = false;
            CityStateZipCheckEnabled = false;
            IntegrationExtendedInformation = new ExtendedInformation();
            SmartPostSupported = false;
            UseIPDPortRouting = false;
            International = new Models.International();

            // This entry is the placeholder at the top of the image choices. It has no path and a
            // database ID of -1.
            _EmptyImage = new ImageItem() { Name = "Select Image", Path = "", DatabaseID = -1 };

            //create a link back to the web service configuration for database querying.
            _webServiceSettings = WebServiceSettings.GetSettings(_container);

            //populate the available databases
            LoadDatabases();

            //Populate combo box lists and text defaults
            PopulateDefaults();

            // The next open ship index is fetched after the defaults are in place.
            GetNextOpenShipIndex();

            // This sets the integration field visible only for now. It is set to false again
            // further down, and that later value is the one the screen starts with.
            IntegrationVisible = true;
            ReturnIntegrationVisible = true;
            LTLIntegrationVisible = true;

            // Both the returns and freight forms start with the default integration field name.
            CurrentAddressIntegrationNameReturns = _IntegrationName;
            CurrentAddressIntegrationNameLTL = _IntegrationName;

            //This is the default shipping history search/sort/filter public class
            ShippingHistorySearchCriteria = new ShipmentHistorySearch(_container, _eventaggregator);

            //Subscribe to the event that will set the batch ID information
            _eventaggregator.GetEvent<SetBatchGUIDEvent>().Subscribe(SetBatchGUID);

            //When the event to set the screen by tabname is fired - pick it up and set the tab name
            _eventaggregator.GetEvent<SelectShippingTabByNameEvent>().Subscribe(SetShippingTab);

            // The subscriptions from here on route messages from the address book, batch runs,
            // dialogs and integrations to handlers on this screen. They are wired before
            // SenderChanged is called below.
            _eventaggregator.GetEvent<ReturnStateSet>().Subscribe(SetReturnState);

            //address book sets this calls when a sender is selected to send
            _eventaggregator.GetEvent<SendAddressToShipEvent>().Subscribe(this.SendAddressToShipEvent);

            //this subscribes to the global sender change
            _eventaggregator.GetEvent<SelectedSenderIDChanged>().Subscribe(SenderChanged);
            
            //Called when settings are saved to reload the changes
            _eventaggregator.GetEvent<SettingsSaved>().Subscribe(ReloadSettings);

            //Changes to package address will be coordinated to be placed in the address book
            _eventaggregator.GetEvent<AddressVerificationCheckScreenEvent>().Subscribe(AddressCheckFromIntegration);

            //Subscribe to the shutdown message sent from the main controller.
            _eventaggregator.GetEvent<CloseShippingEvent>().Subscribe(Close);

            //Subscribes to the scan engine event to get updates about the scale if it's connected
            _eventaggregator.GetEvent<ScaleReadEvent>().Subscribe(HandleScaleRead);

            //Populate the current sender as a safety
            SenderChanged(null);

            //Fill timestamp
            ShipDate = DateTime.Now;

            // The screen opens with the address book shown and the integration field hidden.
            AddressBookVisible = true;
            IntegrationVisible = false;
			
            //To allow calling a scale read from the popup addin.
            _eventaggregator.GetEvent<ScaleForceRead>().Subscribe(ForceReadScale);

            //This determines if the address checker is visbile - only if there is a valid address integration.
            DetermineIfAddressCheckerVisible();

			//Subscribes to the batch events
            _eventaggregator.GetEvent<BatchStatusUpdateEvent>().Subscribe(BatchStatusUpdate);
			// The batch start, complete, item, error and reload messages all update the batch list
			// state on this screen.
			_eventaggregator.GetEvent<BatchStarted>().Subscribe(BatchStarted);
			_eventaggregator.GetEvent<BatchComplete>().Subscribe(BatchComplete);
            _eventaggregator.GetEvent<BatchItemProcessed>().Subscribe(BatchRecordProcessed);
			// This subscription and the next go through _EventAggregator rather than
			// _eventaggregator.
			_EventAggregator.GetEvent<BatchItemProcessedError>().Subscribe(BatchErrorRecordProcessed);
			_EventAggregator.GetEvent<ReloadBatchListEvent>().Subscribe(ReloadBatches);

            //Subscribe to the get and set state event
            _eventaggregator.GetEvent<SetStateEvent>().Subscribe(SetStateEvent);

            _eventaggregator.GetEvent<SetCountryEvent>().Subscribe(SetCountryEvent);

            //This message locks the quick links display on the shipping screen
            _eventaggregator.GetEvent<QuickLinksClosed>().Publish("Shipping");

            // A completed shipment can push changes to its address back into the address book.
            _eventaggregator.GetEvent<ShipmentCompleteUpdateAddressEvent>().Subscribe(ShipmentCompletedUpdateAddressEvent);

            _eventaggregator.GetEvent<ProcessLANNEVELEvent>().Subscribe(HandleLANNEVELForm);
            _eventaggregator.GetEvent<PrintAsYouGoNotificationEvent>().Subscribe(HandlePrintAsYouGoSelectedEvent);

            // Broker select changes come in three parts: the selection, adding the broker to the
            // database, and the broker email.
            _eventaggregator.GetEvent<UpdateBrokerSelect>().Subscribe(UpdateBSO);
            _eventaggregator.GetEvent<AddBrokerToDatabase>().Subscribe(this.AddBrokerToDatabase);
            _eventaggregator.GetEvent<UpdateBorkerEmail>().Subscribe(UpdateBSOEmail);
            _eventaggregator.GetEvent<PublishObjectEvent>().Subscribe(PublishObjectEventHandler);

            _eventaggregator.GetEvent<UpdateETDEvent>().Subscribe(ElectronicTradeDocumentsUpdated);
            _eventaggregator.GetEvent<ActivateShippingIntegrationFieldEvent>().Subscribe(ActivateShippingIntegrationField);

            // Special-service dialogs report their results back through the update messages below,
            // one message per service.
            _eventaggregator.GetEvent<AddressBookSendAddressToScreen>().Subscribe(AddressSendToScreen);
            _eventaggregator.GetEvent<ChangeServiceEvent>().Subscribe(ChangeService);

            _eventaggregator.GetEvent<AddressBookReloadCompleted>().Subscribe(RebindAddressBook);

            _eventaggregator.GetEvent<AddressesAddedEvent>().Subscribe(AddressBookChanged);
            // Added, deleted and updated addresses all go to one handler, so any change to the
            // address book reaches the screen.
            _eventaggregator.GetEvent<AddressesDeletedEvent>().Subscribe(AddressBookChanged);
            _eventaggregator.GetEvent<AddressesUpdatedEvent>().Subscribe(AddressBookChanged);

            _eventaggregator.GetEvent<AfterShipmentEventEvent>().Subscribe(CaptureShipmentTrackingNumber);
            _eventaggregator.GetEvent<AfterIPDDatabaseEvent>().Subscribe(LoadIPD2);

            _eventaggregator.GetEvent<DeleteShipmentOrPackageEvent>().Subscribe(Delete);
            _eventaggregator.GetEvent<ShippingStatusUpdateEvent>().Subscribe(UpdateShipmentStatusMessage);

            _eventaggregator.GetEvent<UpdateIOREvent>().Subscribe(UpdateIOR);
            _eventaggregator.GetEvent<UpdateCODEvent>().Subscribe(UpdateCOD);
            _eventaggregator.GetEvent<UpdateDryIceShipmentEvent>().Subscribe(UpdateDryIce);

            _eventaggregator.GetEvent<UpdateHoldAtLocationEvent>().Subscribe(UpdateHoldAtLocation);
            _eventaggregator.GetEvent<HomeDeliveryUpdateEvent>().Subscribe(UpdateHomeDelivery);
            _eventaggregator.GetEvent<UpdateLTLCustomDeliveryOptionsEvent>().Subscribe(UpdateLTLCustomDelivery);
            _eventaggregator.GetEvent<UpdateLTLAddressLabelOptionsEvent>().Subscribe(UpdateLTLAddressLabel);
            _eventaggregator.GetEvent<UpdateLTLEmailDocumentsEvent>().Subscribe(UpdateLTLEmailDocuments);
            _eventaggregator.GetEvent<UpdateLTLBillingAddressEvent>().Subscribe(UpdateLTLBillingAddress);
            _eventaggregator.GetEvent<UpdateLTLShippingAddressEvent>().Subscribe(UpdateLTLShippingAddress);
            _eventaggregator.GetEvent<CreateLTLPickupReplyEvent>().Subscribe(HandleLTLPickupReply);

            _eventaggregator.GetEvent<UpdateExtendedInformationEvent>().Subscribe(UpdateExtendedSettings);
            _eventaggregator.GetEvent<UpdateCustomLabelEvent>().Subscribe(UpdateCustomLabel);

            _eventaggregator.GetEvent<AddPackageToShipmentFormEvent>().Subscribe(AddPackageToShipment);
            // A confirm from history and a confirm of an open shipment edit both run
            // ConfirmHistoryItem.
            _eventaggregator.GetEvent<ProcessShipmentConfirmEvent>().Subscribe(ConfirmHistoryItem);
            _eventaggregator.GetEvent<ClearBatchCollectionsEvent>().Subscribe(ClearBatchCollections);
            _eventaggregator.GetEvent<ConfirmOpenShipmentEditEvent>().Subscribe(ConfirmHistoryItem);

            _eventaggregator.GetEvent<UpdatePriorityAlertEvent>().Subscribe(UpdatePriorityAlert);
            _eventaggregator.GetEvent<UpdatePreassignedTrackingNumbersShipment>().Subscribe(UpdatePreassignedTrackingNumber);
            _eventaggregator.GetEvent<UpdateShipmentHandlingCharges>().Subscribe(AdditionalHandlingUpdate);
            
            _eventaggregator.GetEvent<UpdateHazMatEvent>().Subscribe(UpdateHazMat);

            // The profile list reload and the single profile reload are separate messages with
            // separate handlers.
            _eventaggregator.GetEvent<UserProfileReloadList>().Subscribe(ReloadShippingProfile);
            _eventaggregator.GetEvent<UserProfileReloadProfile>().Subscribe(UpdateProfile);
            _eventaggregator.GetEvent<ClearScreenEvent>().Subscribe(ClearScreenEvent);

            _eventaggregator.GetEvent<UpdateHoldFileItemEvent>().Subscribe(UpdateHoldFileStatus);

            _eventaggregator.GetEvent<SearchShipmentHistoryEvent>().Subscribe(SearchHistory);
            _eventaggregator.GetEvent<SearchHoldFileEvent>().Subscribe(SearchHoldFile);
            _eventaggregator.GetEvent<LoadStatesReturnsEvent>().Subscribe(LoadStatesReturns);
            _eventaggregator.GetEvent<SetInternationalReturnsEvent>().Subscribe(SetInternationalReturns);

            // The returns copy message and the integration wizard reload below also go through
            // _EventAggregator. The wizard reload reuses ReloadBatches.
            _eventaggregator.GetEvent<DatabaseUpdateEvent>().Subscribe(HandleDatabaseUpdate);
            _EventAggregator.GetEvent<CopyShipmentFromReturnEvent>().Subscribe(CopyShipmentToReturn);
            _EventAggregator.GetEvent<ReloadIntegrationWizard>().Subscribe(ReloadBatches);

            int? DefaultShippingMenuProfileID = _container.Resolve<DefaultUserProfileEnabledSettings>().DefaultUserProfileName;

            //hot keys
            _EventAggregator.GetEvent<FunctionKeyDownEvent>().Subscribe(HotKeyPressed);

            _integration = _container.Resolve<IShippingIntegrationInteractions>();
            // The integration may resolve to null, so the handler is attached only when there is
            // an instance. Once attached, the integration holds a reference to this view model
            // through the handler.
            if (_integration != null)
            {
                // Integrations ask this screen for its current shipping objects through this
                // event.
                _integration.GetShippingObjects += new GetObjectFromScreenEvent(integration_GetShippingObjects);
            }



            //Create the observable collection
            BatchSuccess = new ObservableCollection<BatchSuccess>();

            //Set the item to manage the hold file search
            this.HoldFileSearchCriteria = new HoldFileSearch(_container, _eventaggregator);


            // The batches are read before the user settings, whose profile may name the batch to select.
            ReloadBatches(null);

            // User settings are loaded after the defaults and the collections above are in place.
            LoadUserSettings();

            //Set the default country code
            SetCountry("US", true);

            // Resolve can throw when no city service is registered. Both a throw and a null result
            // leave city lookup marked unavailable, so a missing service does not stop the screen
            // from opening.
            try
            {
                _CityService = _container.Resolve<ICityService>();
                if (_CityService != null)
                {
                    _CityProviderAvailable = true;
                }
                else
                {
                    _CityProviderAvailable = false;
                }
            }
            catch
            {
                _CityProviderAvailable = false;
            }

            // The scale is set up after the scale read subscriptions above, so readings it
            // produces have a handler waiting.
            SetupScale();

            // Focus changes are watched only now, after the focus manager and the forms are set
            // up.
            ShipScreenFocusManager.PropertyChanged += ShipScreenFocusManager_PropertyChanged;

            // This announces ShippingViewModel as the module now selected.
            _EventAggregator.GetEvent<SelectModuleTypeName>().Publish("ShippingViewModel");

            _eventaggregator.GetEvent<IntegrationWizardObjectLoadedEvent>().Subscribe(LoadIntegrationWizardObject);

            DutiesTaxesAccountNumber = "";
            // An empty batch error item is created up front so the batch error view always has an
            // object to bind to.
            _CurrentBatchErrorItem = new BatchErrorItem();

            // The returns form is cleared, the country is set to US again, and then the main form
            // is cleared. This runs last, after all loading and wiring, so the screen opens on
            // empty forms.
            ClearReturns(true);
            SetCountry("US", true);
            Clear(true);
            // Link's "Shipping: after start or clear" event, once the screen's databases are loaded.
            _eventaggregator.GetEvent<PriraVik.BusinessObjects.Shipping.Events.CallIntegrationLookupBox>().Publish("LoadDatabases");
            // Hold file batch shipping starts idle, with its button reading "Ship All".
            BatchFromHoldButtonText = "Ship All";

            BatchFromHoldProcessing = false;
            }

        #endregion
    }
}
