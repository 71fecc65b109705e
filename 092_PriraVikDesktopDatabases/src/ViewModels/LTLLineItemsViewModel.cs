/*
 * Backs a WPF screen for a freight line item database: it lists saved line items for a chosen
 * owner scope (global, group, user or the combined view) and edits one entry through bound fields.
 * Setting SelectedSecuredList starts LoadItems, which resolves the freight and dimension
 * providers, applies the security lookup for that scope, fetches both lists on a BackgroundWorker
 * and fills Items with DatabaseItem rows labeled by owner. The entry fields are a flattened copy
 * of a PriraVikFreightLineItem: CurrentItem builds one from them or loads them from one, and
 * AddCommand inserts or updates depending on CanEditName, which EditCommand turns off. Import,
 * export and purge are requested through Prism aggregator events. GUIDs kept in _ImportGUID and
 * _PurgeID make sure only replies to this instance's own requests are acted on, and Dispose drops
 * those subscriptions.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Collections.ObjectModel;
using PriraVik.Desktop.Databases.Views;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Regions;
using Unity;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Authentication;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.DataProviders;


using System.Windows.Input;
using PriraVik.Desktop.Databases.Models;
using PriraVik.Desktop.Databases.Events;
using PriraVik.BusinessObjects;
using PriraVik.BusinessObjects.Enums;

using PriraVik.Client.Infrastructure.Adapters.Logging;


namespace PriraVik.Desktop.Databases.ViewModels
{
    /// <summary>
    /// View model for the line item screen; ViewModelBase supplies OnPropertyChanged, and the
    /// constructor passes the view, the container and a display string to it.
    /// </summary>
    public class LTLLineItemsViewModel : ViewModelBase, ILTLLineItemsViewModel, IDisposable
    {
        #region Properties and Variables

        // Wire the interface and globals
        private IEventAggregator _eventaggregator;
        private IUnityContainer _container;
        private ILogger _logger;
        private IUserSecurityPermissions _securityRegistry;

        /// <summary>
        /// Backing list of rows shown in the view; it is replaced only through the Items setter, so
        /// the CollectionChanged handler always follows the current instance.
        /// </summary>
        private ObservableCollection<DatabaseItem> _Items;
        /// <summary>
        /// The setter detaches the handler from the old collection before attaching it to the new
        /// one. An old list that is still referenced elsewhere then no longer raises Items
        /// notifications here, and assigning null only detaches.
        /// </summary>
        public ObservableCollection<DatabaseItem> Items
        {
            get
            {
                return _Items;
            }
            set
            {
                if (_Items != null)
                {
                    // Unsubscribe to the old listbox change event
                    _Items.CollectionChanged -= _Items_CollectionChanged;
                }
                _Items = value;

                OnPropertyChanged("Items");

                if (_Items != null)
                {
                    // Subscribe to the new listbox change event
                    _Items.CollectionChanged += _Items_CollectionChanged;
                }
            }
        }
        /// <summary>
        /// Re-raises a property change for Items on every add, remove or clear, so bindings that
        /// read the whole list refresh even though the collection reference did not change.
        /// </summary>
        private void _Items_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            OnPropertyChanged("Items");
        }

        /// <summary>
        /// Label for the add button; ClearEntry restores "Add" and EditCommand switches it to
        /// "Update".
        /// </summary>
        private string _AddCommandButtonName = "Add";
        public string AddCommandButtonName
        {
            get
            {
                return _AddCommandButtonName;
            }
            set
            {
                _AddCommandButtonName = value;
                OnPropertyChanged("AddCommandButtonName");
            }
        }

        /// <summary>
        /// True while the entry is a new item and false while an existing one is being edited.
        /// AddCommand uses it to choose between Insert and Update, so it is more than a lock on the
        /// name field.
        /// </summary>
        private bool _CanEditName = true;
        public bool CanEditName
        {
            get
            {
                return _CanEditName;
            }
            set
            {
                _CanEditName = value;
                OnPropertyChanged("CanEditName");
            }
        }

        /// <summary>
        /// Bound to the view to move keyboard focus to the name field. The constructor raises it
        /// about 100 ms after construction, and ClearEntry sets it as its last step.
        /// </summary>
        private bool _FocusName = false;
        public bool FocusName
        {
            get
            {
                return _FocusName;
            }
            set
            {
                _FocusName = value;
                OnPropertyChanged("FocusName");
            }
        }

        /// <summary>
        /// Set by EditCommand, and by the CurrentItem setter when the loaded item has an empty
        /// name, so that input resumes at the length field.
        /// </summary>
        private bool _FocusLength = false;
        public bool FocusLength
        {
            get
            {
                return _FocusLength;
            }
            set
            {
                _FocusLength = value;
                OnPropertyChanged("FocusLength");
            }
        }

        /// <summary>
        /// Each read builds a new PriraVikFreightLineItem from the entry fields, so changes made to
        /// the returned object are not written back to the view model. Dimensions, Weight and
        /// ShipmentVolume are always new, non-null objects, and a null field leaves that member at
        /// its default. Example: Length 48, Height null and Width 40 in INCHES give Dimensions with
        /// Length 48, Width 40, Height left at the Dimensions default and Units INCHES.
        /// </summary>
        public PriraVikFreightLineItem CurrentItem
        {
            get
            {
                PriraVikFreightLineItem i = new PriraVikFreightLineItem();
                i.DatabaseID = this.ID;
                i.Description = this.Description;
                i.Dimensions = new Dimensions();
                i.GuaranteedServicesUpgrade = this.GuaranteedServicesUpgrade;
                i.HazMatFlag = this.HazMatFlag;
                i.Name = this.Name;
                i.NMFCClass = this.NMFCClass;
                i.NMFCItemNumber = this.NMFCItemNumber;
                i.NumberOfHandlingUnits = this.NumberOfHandlingUnits;
                i.NumberOfPackages = this.NumberOfPackages;
                i.ShipmentVolume = new Volume();
                if (this.ShipmentVolume.HasValue) i.ShipmentVolume.Amount = this.ShipmentVolume.Value;
                i.ShipmentVolume.Units = this.VolumeUnits;
                i.Weight = new Weights();
                if (this.Weight.HasValue) i.Weight.Weight = this.Weight.Value;
                i.Weight.Units = this.WeightType;
                if (this.Height.HasValue) i.Dimensions.Height = this.Height.Value;
                if (this.Length.HasValue) i.Dimensions.Length = this.Length.Value;
                if (this.Width.HasValue) i.Dimensions.Width = this.Width.Value;
                i.Dimensions.Units = this.DimensionType;                
                i.Packaging = this.Packaging;
                i.GuaranteedServicesUpgrade = this.GuaranteedServicesUpgrade;
                i.HazMatFlag = this.HazMatFlag;

                return i;
            }
            // The setter first clears the whole entry through ClearEntry, which also sets
            // CanEditName back to true and the button label back to "Add", so callers that edit
            // must change those after assigning. A null value only clears. Counts and sizes are
            // copied only when positive, so a stored Height of 0 or a package count of 0 leaves
            // that field null, that is blank.
            set
            {
                // Clear out any information but set focus to the name
                FocusLength = false;
                FocusName = false;

                ClearEntry();

                OnPropertyChanged("CurrentItem");

                if (value != null)
                {
                    this.ID = value.DatabaseID;
                    if (value.Name != null) this.Name = value.Name;
                    if (value.Description != null) this.Description = value.Description;
                    if (value.NMFCItemNumber != null) this.NMFCItemNumber = value.NMFCItemNumber;
                    if (value.NumberOfHandlingUnits.HasValue && value.NumberOfHandlingUnits.Value > 0) this.NumberOfHandlingUnits = value.NumberOfHandlingUnits;
                    if (value.NumberOfPackages.HasValue && value.NumberOfPackages.Value > 0) this.NumberOfPackages = value.NumberOfPackages;
                    this.Packaging = value.Packaging;
                    this.GuaranteedServicesUpgrade = value.GuaranteedServicesUpgrade;
                    this.HazMatFlag = value.HazMatFlag;
                    this.NMFCClass = value.NMFCClass;

                    // Each nested object is optional. When it is null, its units keep their
                    // previous value, because ClearEntry does not reset units.
                    if (value.Dimensions != null)
                    {
                        if (value.Dimensions.Height > 0) this.Height = value.Dimensions.Height;
                        if (value.Dimensions.Length > 0) this.Length = value.Dimensions.Length;
                        if (value.Dimensions.Width > 0) this.Width = value.Dimensions.Width;
                        this.DimensionType = value.Dimensions.Units;
                    }
                    if (value.Weight != null)
                    {
                        if (value.Weight.Weight > 0) this.Weight = value.Weight.Weight;
                        this.WeightType = value.Weight.Units;
                    }
                    if (value.ShipmentVolume != null)
                    {
                        if (value.ShipmentVolume.Amount > 0) this.ShipmentVolume = value.ShipmentVolume.Amount;
                        this.VolumeUnits = value.ShipmentVolume.Units;
                    }
                    this.GuaranteedServicesUpgrade = value.GuaranteedServicesUpgrade;
                    this.HazMatFlag = value.HazMatFlag;

                    // if the name is empty set the focus to the length, otherwise to the name
                    if (Name == null || Name.Trim() == "") FocusLength = true;
                    else FocusName = true;
                }
            }

        }

        // Dimensions database provider
        private IDimensionProvider _DimensionsDatabase;
        /// <summary>
        /// Freight provider used by AddCommand and DeleteCommand; those commands and LoadItems each
        /// resolve it again from the container before use.
        /// </summary>
        private IFreightLineItemsProvider _FreightProvider;

        // If we are loading the databse
        private bool _LoadingDatabase = false;
        /// <summary>
        /// Set when LoadItems is called while a load is running; the completion handler clears it
        /// and starts one more load. Because it is a bool, any number of calls during one load
        /// collapse into a single reload.
        /// </summary>
        private bool _ReloadPending;
        /// <summary>
        /// True from just before a load's worker starts until its completion handler has filled
        /// Items; LoadItems returns early while it is set.
        /// </summary>
        public bool LoadingDatabase
        {
            get
            {
                return _LoadingDatabase;
            }
            set
            {
                _LoadingDatabase = value;
                OnPropertyChanged("LoadingDatabase");
            }
        }

        /// <summary>
        /// GUID of the import this instance requested, copied from the ImportEvent. Status, start,
        /// completion and cancel messages are matched against it, and it is null until the first
        /// import is requested.
        /// </summary>
        private string _ImportGUID = null;

        // Controls Command buttons
        private bool _CanAdd = false;
        /// <summary>
        /// CanAdd and CanEdit come from the security lookup for the selected source in LoadItems.
        /// CanAdd is set false at the start of each load, so adding stays off until the lookup has
        /// run.
        /// </summary>
        public bool CanAdd
        {
            get
            {
                return _CanAdd;
            }
            set
            {
                _CanAdd = value;
                OnPropertyChanged("CanAdd");
            }
        }

        private bool _CanEdit = false;
        public bool CanEdit
        {
            get
            {
                return _CanEdit;
            }
            set
            {
                _CanEdit = value;
                OnPropertyChanged("CanEdit");
            }
        }


        // List of User, Groups, and Self for the Assign To: list
        private ObservableCollection<DatabaseType> _SecuredSourceList;
        /// <summary>
        /// Filled by PopulateUserGroupList. LoadItems and the commands search it by type and ID to
        /// label owners and to pick the user ID for adds and imports in the combined scope.
        /// </summary>
        public ObservableCollection<DatabaseType> SecuredSourceList
        {
            get
            {
                return _SecuredSourceList;
            }
            set
            {
                _SecuredSourceList = value;
                OnPropertyChanged("SecuredSourceList");
            }
        }

        // Currently selected assign to: item
        private DatabaseType _SelectedSecuredList;
        /// <summary>
        /// Any new selection reloads the list for that source. If a load is already running, that
        /// reload runs once it ends.
        /// </summary>
        public DatabaseType SelectedSecuredList
        {
            get
            {
                return _SelectedSecuredList;
            }
            set
            {
                _SelectedSecuredList = value;
                OnPropertyChanged("SelectedSecuredList");
                LoadItems();
            }
        }

        /// <summary>
        /// Holds the DatabaseItem ID of the row being edited; EditCommand sets it and ClearEntry
        /// resets it to empty.
        /// </summary>
        private string _EditingID = ""; // the node being edited's ID

        /// <summary>
        /// Each command is created on the first read of its property and reused afterwards.
        /// </summary>
        private RelayCommand _ImportCommand = null;
        private RelayCommand _ExportCommand = null;
        private RelayCommand _AddCommand = null;
        private RelayCommand _DeleteCommand = null;
        private RelayCommand _EditCommand = null;
        private RelayCommand _DuplicateCommand = null;
        private RelayCommand _ClearCommand = null;

        /// <summary>
        /// Flattened entry fields bound to the form. A null number means blank input, which
        /// CurrentItem turns into a default value on the nested object.
        /// </summary>
        private int? _Length;
        private int? _Height;
        private int? _Width;
        private double? _Weight;
        private WeightType _WeightType;
        private string _Name;
        private int? _ID;

        private DimensionMeasurementType _DimensionType;
        private int? _NumberOfHandlingUnits;

        private NMFCClassType _NMFCClass;
        private string _NMFCItemNumber;
        private PriraVikFreightPackageTypes _Packaging;
        private string _Description;
        private int? _NumberOfPackages;
        private bool _HazMatFlag;
        private double? _ShipmentVolume;
        private PriraVikFreightGuarnteedServiceTypes _GuaranteedServicesUpgrade;

        private VolumeType _VolumeUnits;

        private List<DimensionMeasurementType> _DimTypes;

        public VolumeType VolumeUnits
        {
            get
            {
                return _VolumeUnits;
            }
            set
            {
                _VolumeUnits = value;
                OnPropertyChanged("VolumeUnits");
            }
        }

        #endregion

        public string Name
        {
            get
            {
                return _Name;
            }
            set
            {
                _Name = value;
                OnPropertyChanged("Name");
            }
        }
        /// <summary>
        /// The Description attributes from System.ComponentModel attach readable labels to the
        /// fields a line item carries. Each setter raises a change notification even when the value
        /// is unchanged.
        /// </summary>
        [Description("Number of Handling Units")]
        public int? NumberOfHandlingUnits
        {
            get
            {
                return _NumberOfHandlingUnits;
            }
            set
            {
                _NumberOfHandlingUnits = value;
                OnPropertyChanged("NumberOfHandlingUnits");
            }
        }
        [Description("Shipment Volume")]
        public double? ShipmentVolume
        {
            get
            {
                return _ShipmentVolume;
            }
            set
            {
                _ShipmentVolume = value;
                OnPropertyChanged("ShipmentVolume");
            }
        }

        [Description("NMFC Class")]
        public NMFCClassType NMFCClass
        {
            get
            {
                return _NMFCClass;
            }
            set
            {
                _NMFCClass = value;
                OnPropertyChanged("NMFCClass");
            }
        }

        [Description("NMFC Item Number")]
        public string NMFCItemNumber
        {
            get
            {
                return _NMFCItemNumber;
            }
            set
            {
                _NMFCItemNumber = value;
                OnPropertyChanged("NMFCItemNumber");
            }
        }

        [Description("LTL Packaging")]
        public PriraVikFreightPackageTypes Packaging
        {
            get
            {
                return _Packaging;
            }
            set
            {
                _Packaging = value;
                OnPropertyChanged("Packaging");
            }
        }

        [Description("LTL Line Item Description")]
        public string Description
        {
            get
            {
                return _Description;
            }
            set
            {
                _Description = value;
                OnPropertyChanged("Description");
            }
        }

        [Description("LTL Number of Packages")]
        public int? NumberOfPackages
        {
            get
            {
                return _NumberOfPackages;
            }
            set
            {
                _NumberOfPackages = value;
                OnPropertyChanged("NumberOfPackages");
            }
        }

        [Description("LTL Guaranteed Services Upgrade")]
        public PriraVikFreightGuarnteedServiceTypes GuaranteedServicesUpgrade
        {
            get
            {
                return _GuaranteedServicesUpgrade;
            }
            set
            {
                _GuaranteedServicesUpgrade = value;
                OnPropertyChanged("GuaranteedServicesUpgrade");
            }

        }

        [Description("HazMat Flag")]
        public bool HazMatFlag
        {
            get
            {
                return _HazMatFlag;
            }
            set
            {
                _HazMatFlag = value;
                OnPropertyChanged("HazMatFlag");
            }
        }

        public List<DimensionMeasurementType> DimTypes
        {
            get
            {
                return _DimTypes;
            }
            set
            {
                _DimTypes = value;
                OnPropertyChanged("DimTypes");
            }
        }
        public DimensionMeasurementType DimensionType
        {
            get
            {
                return _DimensionType;
            }
            set
            {
                _DimensionType = value;
                OnPropertyChanged("DimensionType");
            }
        }

        /// <summary>
        /// Database ID of the item being edited, null for a new entry. CurrentItem copies it into
        /// DatabaseID, and the update path in AddCommand matches rows by it.
        /// </summary>
        public int? ID
        {
            get
            {
                return _ID;
            }
            set
            {
                _ID = value;
                OnPropertyChanged("ID");
            }
        }

        public WeightType WeightType
        {
            get
            {
                return _WeightType;
            }
            set
            {
                _WeightType = value;
                OnPropertyChanged("WeightType");
            }
        }

        public double? Weight
        {
            get
            {
                return _Weight;
            }
            set
            {
                _Weight = value;
                OnPropertyChanged("Weight");
            }
        }

        public int? Width
        {
            get
            {
                return _Width;
            }
            set
            {
                _Width = value;
                OnPropertyChanged("Width");
            }
        }

        public int? Height
        {
            get
            {
                return _Height;
            }
            set
            {
                _Height = value;
                OnPropertyChanged("Height");
            }
        }

        public int? Length
        {
            get
            {
                return _Length;
            }
            set
            {
                _Length = value;
                OnPropertyChanged("Length");
            }
        }



        /// <summary>
        /// Order matters here. Items is created before LoadItems clears it, and this first
        /// LoadItems finds no selection yet, so it only clears the list and resolves the providers,
        /// or publishes a message if the dimensions provider is missing.
        /// PopulateUserGroupList(null) then sets SelectedSecuredList, and that setter starts the
        /// real load.
        /// </summary>
        public LTLLineItemsViewModel(ILTLLineItemsView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry) : base(view, container, "Freight Line Items Database")
        {
            _securityRegistry = securityRegistry;


            _container = container;
            _eventaggregator = eventaggregator;
            _logger = logger;

            Items = new ObservableCollection<DatabaseItem>();

            LoadItems();
            ClearEntry();

            PopulateUserGroupList(null);

            // Subscribe to the status event for changes to the current ligt being displayed
            _eventaggregator.GetEvent<ImportStatusUpdateEvent>().Subscribe(this.UpdateImportMessage);
            _eventaggregator.GetEvent<ImportStarted>().Subscribe(this.EnableImport);
            _eventaggregator.GetEvent<ImportCompleted>().Subscribe(this.ImportComplete);

            // Dispose removes each of these subscriptions. The handlers ignore any payload whose
            // ID does not match this instance's own import or purge GUID.
            _eventaggregator.GetEvent<PurgeDatabaseEvent>().Subscribe(Purge);

            WeightType = WeightType.POUNDS;
            FocusName = false;

            // The worker only sleeps 100 ms off the UI thread. Its completion callback then sets
            // FocusName true, so the focus request is raised after construction rather than during
            // it.
            BackgroundWorker bg = new BackgroundWorker();
            bg.WorkerReportsProgress = true;
            bg.WorkerSupportsCancellation = false;
            bg.DoWork += (s, args) =>
            {
                System.Threading.Thread.Sleep(100);
            };
            bg.RunWorkerCompleted += (s, args) =>
            {
                FocusName = true;
            };
            bg.RunWorkerAsync();


            // Final default units. ClearEntry does not reset units, so these stay until a loaded
            // item or a chosen dimension preset replaces them.
            WeightType = WeightType.POUNDS;
            VolumeUnits = VolumeType.FEET;
            DimensionType = DimensionMeasurementType.INCHES;
        }

        /// <summary>
        /// GUID of the purge request this instance opened; Purge ignores events that carry any
        /// other EventID.
        /// </summary>
        private string _PurgeID;

        /// <summary>
        /// Each click creates a new GUID, resolves a purge popup view model, hands it the GUID and
        /// the current source, and asks for it to be opened through OpenPopupWindow.
        /// SelectedSecuredList must be set, since its ID and type are read directly.
        /// </summary>
        public ICommand PurgeCommand
        {
            get
            {
                if (_PurgeCommand == null)
                {
                    _PurgeCommand = new RelayCommand(param => {

                        _PurgeID = Guid.NewGuid().ToString();
                        PurgeDatabasePopupViewModel p = _container.Resolve<PurgeDatabasePopupViewModel>();
                        p.PurgeID = _PurgeID;
                        p.DatabaseName = "Freight Line Items";
                        p.SetDatabase(SelectedSecuredList.ID, SelectedSecuredList.SelectedType);
                        _eventaggregator.GetEvent<OpenPopupWindow>().Publish(p);

                    }, param => true );
                }
                return _PurgeCommand;
            }
        }

        private RelayCommand _PurgeCommand = null;

        /// <summary>
        /// Runs when a PurgeDatabaseEvent arrives and acts only if its EventID matches _PurgeID.
        /// The scope comes from the payload's DeleteType, not from the current selection. Global,
        /// GlobalUserGroup and any unlisted type purge the global source with both IDs null; Group
        /// passes only GroupId and User passes only UserId. Example: DeleteType Group with ID 12
        /// calls PurgeSource(null, 12, AddressType.none) on the worker.
        /// </summary>
        private void Purge(PurgeDatabasePayload p)
        {
            if (p != null)
            {
                if (p.EventID == _PurgeID)
                {
                    // Purges go through the freight line items provider, cast to its importable interface.
                    IImportableProvider database = (IImportableProvider)_container.Resolve<IFreightLineItemsProvider>();
                    int? UserId = null;
                    int? GroupId = null;
                    bool Global = false;
                    switch (p.DeleteType.SelectedType)
                    {
                        case DatabaseTypes.Global:
                        case DatabaseTypes.GlobalUserGroup:
                        default:
                            Global = true;
                            UserId = null;
                            GroupId = null;
                            break;
                        case DatabaseTypes.Group:
                            GroupId = p.DeleteType.ID;
                            break;
                        case DatabaseTypes.User:
                            UserId = p.DeleteType.ID;
                            break;
                    }

                    // The import progress fields also serve as the purge busy indicator. The
                    // cancel button is hidden because this worker does not support cancellation.
                    ImportInProgress = true;
                    ImportMessage = "Purging Database";
                    CancelCommandVisible = false;

                    // The catch covers only creating and starting the worker; an exception thrown
                    // inside DoWork goes to RunWorkerCompleted instead.
                    try
                    {
                        BackgroundWorker bg = new BackgroundWorker();
                        bg.WorkerReportsProgress = true;
                        bg.WorkerSupportsCancellation = false;
                        // Only one of the two calls runs for a given payload, because Global is
                        // true only in the branch that leaves both IDs null.
                        bg.DoWork += (s, args) =>
                        {
                            if (Global) database.PurgeSource(null, null, AddressType.none);
                            if (UserId != null || GroupId != null) database.PurgeSource(UserId, GroupId, AddressType.none);
                        };
                        // Runs whether or not PurgeSource threw. It restores the busy indicator
                        // and reloads the list for the current selection, and that reload is
                        // deferred if a load is already running.
                        bg.RunWorkerCompleted += (s, args) =>
                        {
                            ImportInProgress = false;
                            ImportMessage = "";
                            CancelCommandVisible = true;
                            LoadItems();
                        };
                        bg.RunWorkerAsync();
                    }
                    catch (Exception e)
                    {
                        ImportInProgress = false;
                        ImportMessage = "Purging Database";
                        CancelCommandVisible = true;
                    }

                }
            }
        }

        /// <summary>
        /// Hidden while a purge runs, so the cancel-import button is not offered during it.
        /// </summary>
        private bool _CancelCommandVisible = true;

        public bool CancelCommandVisible
        {
            get { return _CancelCommandVisible; }
            set { _CancelCommandVisible = value; OnPropertyChanged("CancelCommandVisible"); }
        }

        /// <summary>
        /// Ignores status for other jobs. The message is queued onto the WPF dispatcher with
        /// BeginInvoke, so the payload can be published from any thread.
        /// </summary>
        private void UpdateImportMessage(ImportStatusUpdatePayload p)
        {
            if (p != null)
            {
                if (p.JobID == _ImportGUID)
                {
                    System.Windows.Application.Current.Dispatcher.BeginInvoke((Action)(() =>
                    {
                        ImportMessage = p.Message;
                    }));
                }

            }
        }
        /// <summary>
        /// Marks an import as running only when the started ID is the one this instance requested.
        /// </summary>
        private void EnableImport(string id)
        {
            if (_ImportGUID == id)
            {
                ImportMessage = "Import Started.";
                ImportInProgress = true;
            }
        }
        private void DisableImport(string id)
        {
            ImportMessage = "";
            ImportInProgress = false;
        }

        private string _ImportMessage;
        public string ImportMessage
        {
            set
            {
                _ImportMessage = value;
                OnPropertyChanged("ImportMessage");
            }
            get
            {
                return _ImportMessage;
            }
        }

        private bool _ImportInProgress;
        public bool ImportInProgress
        {
            set
            {
                _ImportInProgress = value;
                OnPropertyChanged("ImportInProgress");
            }
            get
            {
                return _ImportInProgress;
            }
        }

        private RelayCommand _CancelImportCommand;
        /// <summary>
        /// Publishes both a cancel event and a status dialog cancel for the current _ImportGUID. If
        /// no import has been requested yet, the GUID is null and null is what is sent.
        /// </summary>
        public ICommand CancelImportCommand
        {
            get
            {
                if (_CancelImportCommand == null)
                {
                    _CancelImportCommand = new RelayCommand(param => {


                        _eventaggregator.GetEvent<ImportCanceledEvent>().Publish(_ImportGUID);
                        _eventaggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel() { JobGUID = _ImportGUID });

                    }, param => true);
                }
                return _CancelImportCommand;
            }
        }

        /// <summary>
        /// Builds the source list through DatabaseSecurity and selects its first entry, which
        /// starts LoadItems through the setter. The list must hold at least one entry, because
        /// indexing [0] on an empty collection throws.
        /// </summary>
        private void PopulateUserGroupList(IUser u = null)
        {
            SecuredSourceList = DatabaseSecurity.PopulateUserGroupList(_container,u);
            SelectedSecuredList = SecuredSourceList[0];
        }

        /// <summary>
        /// Reloads only for this instance's own import. ImportMessage keeps its last text, and the
        /// indicator is turned off as soon as the reload has started, not when it ends.
        /// </summary>
        private void ImportComplete(string id)
        {
            if (id == _ImportGUID)
            {
                LoadItems();
                ImportInProgress = false;
            }
        }


        /// <summary>
        /// Saved dimension presets loaded alongside the line items; each load's completion handler
        /// assigns a new list.
        /// </summary>
        private List<DimensionItem> _Dimensions;
        public List<DimensionItem> Dimensions
        {
            get
            {
                return _Dimensions;
            }
            set
            {
                _Dimensions = value;
                OnPropertyChanged("Dimensions");
            }
        }

        private DimensionItem _Dimension;
        /// <summary>
        /// Picking a preset copies its three sizes and its units into the entry. Setting null
        /// blanks the sizes but keeps DimensionType, and ClearEntry uses this null case, so
        /// clearing the entry also clears the chosen preset.
        /// </summary>
        public DimensionItem Dimension
        {
            get
            {
                return _Dimension;
            }
            set
            {
                _Dimension = value;
                OnPropertyChanged("Dimension");

                if (value == null)
                {
                    this.Length = null;
                    this.Height = null;
                    this.Width = null;
                }
                else
                {
                    this.Length = value.Length;
                    this.Width = value.Width;
                    this.Height = value.Height;
                    this.DimensionType = value.Units;
                    
                }
            }
        }

        /// <summary>
        /// Reloads Items for the selected source on a worker thread. Providers are resolved again
        /// on every call. A call made while a load is running is remembered and runs once that
        /// load ends.
        /// </summary>
        private void LoadItems(string loadID = "")
        {
            // Calls made during a load are deferred: they only set _ReloadPending, and any number
            // of such calls lead to a single reload.
            if (LoadingDatabase) { _ReloadPending = true; return; }

            // Items is cleared and adding is disabled before the provider and selection checks, so
            // an early return leaves an empty list with CanAdd false.
            Items.Clear();
            CanAdd = false;

            _DimensionsDatabase = _container.Resolve<IDimensionProvider>();
            _FreightProvider = _container.Resolve<IFreightLineItemsProvider>();


            // Only the dimensions provider is checked for null. The message goes out through
            // DisplayMessageEvent, and no load starts.
            if (_DimensionsDatabase == null)
            {
                Message m = new Message();
                m.MessageContents = "The dimensions data provider could not be found.  Please verify that the module exists in the framework.";
                m.Title = "Data Provider Missing?";
                _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(m);
                return;
            }

            if (SelectedSecuredList == null)
            {
                return;// we can't load with no selected list
            }

            // add control for the new "hard coded" freight databse item
                SelectedSecuredItem sItem = DatabaseSecurity.GetItemSecurity(_container, "DimensionsAdmin_1DB2238C08E0_", SelectedSecuredList, SecuredSourceList.ToList());

            // The security lookup for the selection, keyed by a fixed string passed as is, sets
            // the add and edit buttons here. It also supplies the user ID, the groups and the
            // per-row editability used below.
            CanEdit = sItem.CanEdit;
            CanAdd = sItem.CanAdd;

            Items.Clear();

            BackgroundWorker bgLoad = new BackgroundWorker();
            bgLoad.WorkerReportsProgress = true;
            bgLoad.WorkerSupportsCancellation = true;

            // Both lists are declared on the UI thread and reassigned inside DoWork, and the
            // completion handler reads them after the worker has finished. If the worker fails,
            // each keeps whatever was assigned before the failure; the starting value is an empty
            // list.
            List<DimensionItem> dimensionz = new List<DimensionItem>();
            List<PriraVikFreightLineItem> ltlz = new List<PriraVikFreightLineItem>();


            // Set before the worker starts, so any LoadItems call from now until the completion
            // handler finishes is deferred.
            LoadingDatabase = true;
            bgLoad.DoWork += (s, args) =>
            {
                // The switch reads SelectedSecuredList when the worker runs, and each case calls
                // both providers with the same arguments. Global passes no user and an empty group
                // list with true; GlobalUserGroup passes the lookup's user and groups with true.
                // Group passes a one-element list holding the selected group ID with false, and
                // User passes the lookup's user with false. An unlisted type leaves both lists
                // empty.
                switch (SelectedSecuredList.SelectedType)
                {
                    case DatabaseTypes.Global:
                        ltlz = _FreightProvider.Get(null, new List<int>(), true);
                        dimensionz = _DimensionsDatabase.Get(null, new List<int>(), true);
                        break;
                    case DatabaseTypes.GlobalUserGroup:

                        dimensionz = _DimensionsDatabase.Get(sItem.UserID, sItem.Groups, true);
                        ltlz = _FreightProvider.Get(sItem.UserID, sItem.Groups, true);
                        break;
                    case DatabaseTypes.Group:
                        List<int> g = new List<int>();
                        g.Add(_SelectedSecuredList.ID);
                        dimensionz = _DimensionsDatabase.Get(null, g, false);
                        ltlz = _FreightProvider.Get(null, g, false);
                        break;
                    case DatabaseTypes.User:
                        dimensionz = _DimensionsDatabase.Get(sItem.UserID, new List<int>(), false);
                        ltlz = _FreightProvider.Get(sItem.UserID, new List<int>(), false);
                        break;
                }

            };
            bgLoad.RunWorkerCompleted += (s, args) =>
            {
                // A load error is shown, but the rest of the handler still runs. Whatever lists
                // were obtained are applied, and LoadingDatabase is still cleared.
                if (args.Error != null)
                {
                    Message loadError = new Message();
                    loadError.MessageContents = args.Error.Message;
                    loadError.Title = "Database Error";
                    _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(loadError);
                }
                // Return the dimensions
                Dimensions = dimensionz;


                // Now insert into the view
                foreach (PriraVikFreightLineItem i in ltlz)
                {
                    // Per-row editability combines the selected scope with the row's owner IDs
                    // through the security lookup.
                    bool editable = sItem.GlobalUserGroupEditable(SelectedSecuredList.SelectedType, i.UserID, i.GroupID);

                    // Go through the current list and find out which ownser this package type belongs to
                    string owner = "Global";
                    // Owner label rule: a user ID takes precedence over a group ID, and the name
                    // comes from the matching entry in the source list. Example: UserID 7 with a
                    // User entry of ID 7 shows that entry's DisplayName, and with no such entry
                    // the row is labeled "Illegal User Access". A row with neither ID is "Global".
                    if (i.UserID.HasValue)
                    {
                        if (_SecuredSourceList.Where(k => k.SelectedType == DatabaseTypes.User && k.ID == i.UserID.Value).Count() > 0)
                        {
                            owner = _SecuredSourceList.Where(k => k.SelectedType == DatabaseTypes.User && k.ID == i.UserID.Value).ToList()[0].DisplayName;
                        }
                        else
                        {
                            owner = "Illegal User Access";
                        }
                    }
                    else if (i.GroupID.HasValue)
                    {
                        if (_SecuredSourceList.Where(k => k.SelectedType == DatabaseTypes.Group && k.ID == i.GroupID.Value).Count() > 0)
                        {
                            owner = _SecuredSourceList.Where(k => k.SelectedType == DatabaseTypes.Group && k.ID == i.GroupID.Value).ToList()[0].DisplayName;
                        }
                        else
                        {
                            owner = "Illegal Group Access";
                        }
                    }

                    // this is to check to see if we can edit an item, based on what level of admin security is PLUS what level of access we are in.
                    DatabaseItem it = new DatabaseItem(i, editable);
                    it.Owner = owner;
                    Items.Add(it);
                }

                LoadingDatabase = false;
                // The pending flag is cleared before LoadItems is called, and LoadingDatabase is
                // already false, so the call starts a fresh load for whatever selection is current
                // at that moment.
                if (_ReloadPending) { _ReloadPending = false; LoadItems(); }

            };
            bgLoad.RunWorkerAsync();
        }


        // ADMIN PORTION
        public ICommand ImportCommand
        {
            get
            {
                if (_ImportCommand == null)
                {
                    // Builds an ImportEvent for freight line items and publishes ImportRequested;
                    // replies are matched by the GUID saved in _ImportGUID. Global, Group and User
                    // map directly to their level, with the selected ID for Group and User.
                    // GlobalUserGroup imports as the first User entry in the source list and falls
                    // back to GLOBAL when there is none or its ID is empty.
                    _ImportCommand = new RelayCommand(param => {

                        try
                        {

                            // Create the import event
                            ImportEvent ie = new ImportEvent();
                            ie.ImportDataType = typeof(PriraVikFreightLineItem);
                            ie.ImportableDatabase = "Freight Line Item";
                            ie.WaitForExitBlockingMessage = false;
                            switch (_SelectedSecuredList.SelectedType)
                            {
                                case DatabaseTypes.Global:
                                    ie.GroupUserGlobal = ImportSecuirtyLevel.GLOBAL;
                                    break;
                                case DatabaseTypes.GlobalUserGroup:
                                    if (_SecuredSourceList.Where(k => k.SelectedType == DatabaseTypes.User).Count() > 0)
                                    {
                                        ie.GroupUserGlobal = ImportSecuirtyLevel.USER;
                                        ie.GroupUserId = _SecuredSourceList.Where(k => k.SelectedType == DatabaseTypes.User).ToList()[0].ID;
                                        if (!ie.GroupUserId.HasValue) ie.GroupUserGlobal = ImportSecuirtyLevel.GLOBAL;
                                    }
                                    else
                                    {
                                        ie.GroupUserGlobal = ImportSecuirtyLevel.GLOBAL;
                                    }
                                    break;
                                case DatabaseTypes.Group:
                                    ie.GroupUserGlobal = ImportSecuirtyLevel.GROUP;
                                    ie.GroupUserId = _SelectedSecuredList.ID;
                                    break;
                                case DatabaseTypes.User:
                                    ie.GroupUserGlobal = ImportSecuirtyLevel.USER;
                                    ie.GroupUserId = _SelectedSecuredList.ID;
                                    break;
                            }
                            // The freight provider is passed as the storage target through its
                            // importable interface.
                            ie.StorageProvider = (IImportableProvider)_container.Resolve<IFreightLineItemsProvider>();
                            // Saved before publishing, so that any reply to this request matches,
                            // including one raised during Publish.
                            _ImportGUID = ie.ImportGUID;
                            _eventaggregator.GetEvent<ImportRequested>().Publish(ie);

                        }
                        catch (Exception ex)
                        {
                            var msg = ex.Message.ToString();
                        }


                    });
                }
                return _ImportCommand;
            }
        }

        public ICommand ExportCommand
        {
            get
            {
                if (_ExportCommand == null)
                {
                    // Exports the underlying line item of every row currently in Items, in list
                    // order, as an object list. An empty Items list still publishes an export,
                    // with no items.
                    _ExportCommand = new RelayCommand(param => {
                        try
                        {
                            List<object> ll = new List<object>();

                            foreach (DatabaseItem i in _Items)
                            {
                                ll.Add(i.Item);
                            }

                            ExportEvent e = new ExportEvent();
                            e.DataTableToExport = null;
                            e.ExportObjectType = ExportEvent.ExportTypes.ObjectList;
                            e.ExportType = typeof(PriraVikFreightLineItem);
                            e.ItemsToExport = ll;
                            e.ItemToExport = null;
                            // Publish the export event
                            _eventaggregator.GetEvent<ExportRequested>().Publish(e);
                        }
                        catch (Exception e)
                        {
                            var msg = e.Message.ToString();
                        }
                    });
                }
                return _ExportCommand;
            }
        }

        public ICommand AddCommand
        {
            get
            {
                if (_AddCommand == null)
                {
                    // Validation runs on a fresh CurrentItem. A non-empty result string stops the
                    // add or update and is shown as an Invalid Entry message.
                    _AddCommand = new RelayCommand(param => {
                        try
                        {
                            // Make sure we have all of the fields populated
                            var validString = CurrentItem.Validate();
                            if (validString.Length > 0)
                            {
                                Message m = new Message();
                                m.MessageContents = CurrentItem.Validate();
                                m.Title = "Invalid Entry";
                                _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(m);
                                return;
                            }

                            _FreightProvider = _container.Resolve<IFreightLineItemsProvider>();

                            // CanEditName true means a new entry; false means an edit started by
                            // EditCommand.
                            if (CanEditName)
                            {
                                int? userID = null;
                                int? groupID = null;
                                // Owner IDs for a new item follow the selection. Global leaves
                                // both null, User and the combined scope take the first User
                                // entry's ID from the source list if there is one, and Group takes
                                // the selected group's ID. Example: in the combined scope, with a
                                // User entry of ID 7 first among the users, the item is inserted
                                // with userID 7 and groupID null.
                                switch (_SelectedSecuredList.SelectedType)
                                {
                                    case DatabaseTypes.Global:
                                        // Leave them both NULL for global
                                        break;
                                    case DatabaseTypes.User:
                                    case DatabaseTypes.GlobalUserGroup:
                                        // since we are starting at user/group add, set the owner to the user, if we can
                                        if (_SecuredSourceList.Where(k => k.SelectedType == DatabaseTypes.User).Count() > 0) userID = _SecuredSourceList.Where(k => k.SelectedType == DatabaseTypes.User).ToList()[0].ID;
                                        break;
                                    case DatabaseTypes.Group:
                                        groupID = _SelectedSecuredList.ID;
                                        break;
                                }
                                PriraVikFreightLineItem newItem = CurrentItem;
                                _FreightProvider.Insert(newItem, userID, groupID);
                                // The new row is shown as editable without a reload. Its owner
                                // label is "User" in the combined scope and the selection's Name
                                // otherwise.
                                DatabaseItem d = new DatabaseItem(newItem,true);
                                if (_SelectedSecuredList.SelectedType == DatabaseTypes.GlobalUserGroup)
                                {
                                    d.Owner = "User";
                                }
                                else
                                {
                                    d.Owner = _SelectedSecuredList.Name;

                                }
                                Items.Add(d);
                            }
                            else
                            {
                                // Edit path: scans every row for the one whose stored item has the
                                // DatabaseID held in _ID and keeps the index of the last match.
                                int index = 0;
                                foreach (DatabaseItem d in _Items)
                                {
                                    PriraVikFreightLineItem s = (PriraVikFreightLineItem)d.Item;
                                    if (s.DatabaseID.HasValue && s.DatabaseID.Value == _ID.Value)
                                    {
                                        index = _Items.IndexOf(d);
                                    }
                                }

                                // Cache the owner off
                                var owner = "";
                                var edit = _Items[index];
                                owner = edit.Owner;

                                PriraVikFreightLineItem old = (PriraVikFreightLineItem)edit.Item;

                                // The row is replaced at the same index by a new DatabaseItem
                                // built from the entry, keeping the cached owner label, so the
                                // list order is unchanged.
                                _Items.RemoveAt(index);
                                DatabaseItem inserted = new DatabaseItem(CurrentItem,true);
                                inserted.Owner = owner;
                                CurrentItem.DatabaseID = old.DatabaseID;
                                _Items.Insert(index, inserted);


                                // Writes the entry through the provider after the list has been
                                // updated; CurrentItem carries this.ID as its DatabaseID.
                                _FreightProvider.Update(CurrentItem);
                            }
                            // Reached only after a successful insert or update; the entry is reset
                            // to a blank new item.
                            ClearEntry();
                        }
                        catch (Exception ex)
                        {
                            // Provider or lookup failures are reported through DisplayMessageEvent
                            // with the exception text. ClearEntry is skipped, so the entry stays
                            // as it was and can be corrected.
                            Message m = new Message();
                            m.MessageContents = ex.Message.ToString();
                            m.Title = "Database Error";
                            _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(m);
                        }
                    });
                }
                return _AddCommand;
            }
        }

        /// <summary>
        /// Resets the entry to a blank new item. Numbers become null and strings empty; class,
        /// packaging and service upgrade go to fixed defaults; edit mode is turned off and the
        /// button label goes back to "Add". Units are not reset. Setting Dimension to null blanks
        /// the sizes again and clears the chosen preset, and FocusName is set last so focus returns
        /// to the name field.
        /// </summary>
        private void ClearEntry()
        {
            FocusLength = false;
            FocusName = false;
            Length = null;
            Height = null;
            Width = null;
            Weight = null;
            Name = "";
            ID = null;
            NumberOfHandlingUnits = null;
            NMFCClass = NMFCClassType._050;
            NMFCItemNumber = "";
            Packaging = PriraVikFreightPackageTypes.BAG;
            Description = "";
            NumberOfPackages = null;
            HazMatFlag = false;
            ShipmentVolume = null;
            GuaranteedServicesUpgrade = PriraVikFreightGuarnteedServiceTypes.NOT_APPLICABLE;
            CanEditName = true;
            AddCommandButtonName = "Add";
            _EditingID = "";

            Dimension = null;
            FocusName = true;
        }

        /// <summary>
        /// Detaches the four aggregator subscriptions so the aggregator stops calling this
        /// instance, then empties and drops the collections. Clearing Items raises one more Items
        /// notification through the handler before it is detached. Setting Items to null runs the
        /// setter, which removes the handler again; that has no effect once the handler is gone.
        /// </summary>
        public void Dispose()
        {
            _eventaggregator.GetEvent<ImportStatusUpdateEvent>().Unsubscribe(this.UpdateImportMessage);
            _eventaggregator.GetEvent<ImportStarted>().Unsubscribe(this.EnableImport);
            _eventaggregator.GetEvent<ImportCompleted>().Unsubscribe(this.ImportComplete);
            _eventaggregator.GetEvent<PurgeDatabaseEvent>().Unsubscribe(Purge);

            if (Dimensions != null)
                Dimensions.Clear();
            if (DimTypes != null)
                DimTypes.Clear();

            if (Items != null)
                Items.Clear();

            if (SecuredSourceList != null)
                SecuredSourceList.Clear();


            if (_Items != null)
            {
                // Unsubscribe to the old listbox change event
                _Items.CollectionChanged -= _Items_CollectionChanged;
            }


            Dimensions = null;
            DimTypes = null;
            Items = null;
            SecuredSourceList = null;
        }

        public ICommand ClearCommand
        {
            get
            {
                if (_ClearCommand == null)
                {
                    // Only resets the entry; it does not touch the database or the list.
                    _ClearCommand = new RelayCommand(param => {
                        // clear out the current entry
                        try
                        {
                            ClearEntry();
                        }
                        catch (Exception e)
                        {
                            var msg = e.Message.ToString();
                        }
                    });
                }
                return _ClearCommand;
            }
        }

        public ICommand DeleteCommand
        {
            get
            {
                if (_DeleteCommand == null)
                {
                    // Accepts only a DatabaseItem. The stored record is deleted only when it has a
                    // DatabaseID, but the row is removed from Items either way. ClearEntry runs
                    // after the try block, so the entry is reset even when the delete throws.
                    _DeleteCommand = new RelayCommand(param => {
                        // Delete it
                        try
                        {
                            if (param is DatabaseItem)
                            {
                                DatabaseItem item = (DatabaseItem)param;
                                PriraVikFreightLineItem lineItem = (PriraVikFreightLineItem)item.Item;
                                _FreightProvider = _container.Resolve<IFreightLineItemsProvider>();

                                if (lineItem.DatabaseID.HasValue) _FreightProvider.Delete(lineItem.DatabaseID.Value);

                                Items.Remove(item);
                            }
                        }
                        catch (Exception e)
                        {
                            var msg = e.Message.ToString();
                        }

                        ClearEntry();
                    });
                }
                return _DeleteCommand;
            }
        }

        public ICommand EditCommand
        {
            get
            {
                if (_EditCommand == null)
                {
                    // Order matters: assigning CurrentItem runs ClearEntry, which turns edit mode
                    // off, so CanEditName, the focus and the button label are set after it. _ID is
                    // then assigned directly with the same DatabaseID that the setter already put
                    // into ID, without a change notification.
                    _EditCommand = new RelayCommand(param => {
                        // Get the selected item, load it into the window for editing
                        try
                        {
                            if (param is DatabaseItem)
                            {
                                _EditingID = ((DatabaseItem)param).ID;
                                FocusLength = false;
                                PriraVikFreightLineItem l = (PriraVikFreightLineItem)((DatabaseItem)param).Item;
                                CurrentItem = l;
                                CanEditName = false;
                                FocusLength = true;
                                AddCommandButtonName = "Update";
                                this._ID = l.DatabaseID;
                            }
                        }
                        catch (Exception e)
                        {
                            var msg = e.Message.ToString();
                        }
                    });
                }
                return _EditCommand;
            }
        }

        public ICommand DuplicateCommand
        {
            get
            {
                if (_DuplicateCommand == null)
                {
                    // Copies the row's values into the entry fields, leaving the stored item
                    // unchanged, and then blanks ID and Name so the next Add inserts a new record.
                    // CanEditName stays true from the ClearEntry inside the CurrentItem setter,
                    // which selects the insert path.
                    _DuplicateCommand = new RelayCommand(param => {
                        // Get the selected item, duplicate it to the window
                        try
                        {
                            if (param != null && param is DatabaseItem)
                            {
                                DatabaseItem l = (DatabaseItem)param;
                                FocusName = false;
                                FocusLength = false;
                                CurrentItem = (PriraVikFreightLineItem)l.Item;
                                ID = null;
                                Name = "";
                                FocusName = true;


                            }
                        }
                        catch (Exception e)
                        {
                            var msg = e.Message.ToString();
                        }
                    });
                }
                return _DuplicateCommand;
            }
        }
    }
}
