/*
 * Backs an editable list of box definitions (name, dimensions, weight, declared value, code and
 * volume) that come from a box provider and are scoped to the source the user picks in
 * SecuredSourceList. Choosing a source runs LoadItems, which asks DatabaseSecurity for add and
 * edit rights, fetches rows on a BackgroundWorker and wraps each row in a DatabaseItem with an
 * owner label. The entry fields feed CurrentItem, which AddCommand inserts as a new record or,
 * after EditCommand, writes back as an update. The unit setters keep the weight, volume and length
 * units consistent and recompute Volume from the three dimensions. Import, purge and status
 * traffic goes through the event aggregator; the import and purge handlers act only on events
 * carrying the job or purge ID this instance stored, and Dispose removes those subscriptions.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Authentication;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.Databases.Models;
using PriraVik.Desktop.Databases.Views;
using PriraVik.Languages.Resources;
using PriraVik.BusinessObjects;
using PriraVik.BusinessObjects.Enums;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using Microsoft.Practices.Prism.Events;
using Unity;

namespace PriraVik.Desktop.Databases.ViewModels
{
    /// <summary>
    /// View model for the dimensions editor; implements IDisposable so its event subscriptions and
    /// the Items change hook can be released when the view closes.
    /// </summary>
    public class DimensionsViewModel : ViewModelBase, IDimensionsViewModel, IDisposable
    {
        private IEventAggregator _eventaggregator;
        private IUnityContainer _container;
        private ILogger _logger;
        private IUserSecurityPermissions _securityRegistry;

        private ObservableCollection<DatabaseItem> _Items;
        /// <summary>
        /// Resolved again from the container before each load, add, update and delete, so it holds
        /// whichever provider was resolved most recently.
        /// </summary>
        private IBoxProvider _DimensionsDatabase;
        private bool _CanEditName = true;
        private bool _FocusName = false;
        private bool _FocusLength = false;
        /// <summary>
        /// Backing field for LoadingDatabase; it is true from the moment LoadItems starts a worker
        /// until that worker's completion handler has filled Items.
        /// </summary>
        private bool _LoadingDatabase = false;
        /// <summary>
        /// Set when LoadItems is called during a running load; the finishing load clears it and
        /// starts exactly one more load, so several requests made meanwhile collapse into a single
        /// reload.
        /// </summary>
        private bool _ReloadPending;
        /// <summary>
        /// Job ID of the import this view requested; status, start and completion events carrying
        /// any other ID are ignored.
        /// </summary>
        private string _ImportGUID;
        private bool _CanAdd = false;
        private bool _CanEdit = false;
        private string _EditingID;
        /// <summary>
        /// Caption of the add/update button; ClearEntry sets it to "Add" and EditCommand sets it to
        /// "Update".
        /// </summary>
        private string _AddCommandButtonName = Resources.CommandAdd;

        /// <summary>
        /// Items is created before anything else because LoadItems and the Items setter's change
        /// hook depend on it. The first real load does not happen here but when
        /// PopulateUserGroupList selects the first source, whose setter calls LoadItems.
        /// </summary>
        public DimensionsViewModel(IDimensionsView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
            : base(view, container, Resources.Boxes)
        {
            _securityRegistry = securityRegistry;
            _container = container;
            _eventaggregator = eventaggregator;
            _logger = logger;
            Items = new ObservableCollection<DatabaseItem>();
            VolumeTypes = new List<VolumeType>();
            VolumeTypes.Add(VolumeType.Cubic_Inch);
            VolumeTypes.Add(VolumeType.Liter);

            _eventaggregator.GetEvent<ImportCompleted>().Subscribe(ImportComplete);

            // No source is selected yet, so this call only clears Items and CanAdd, resolves the
            // provider (publishing a message if it is missing) and returns before any query runs.
            LoadItems();
            // Besides blanking the fields, ClearEntry applies the locale's default units through
            // SetMetricOrImperial.
            ClearEntry();
            PopulateUserGroupList();

            _eventaggregator.GetEvent<DatabaseUpdateEvent>().Subscribe(DatabaseChange);
            _eventaggregator.GetEvent<ImportStatusUpdateEvent>().Subscribe(UpdateImportMessage);
            _eventaggregator.GetEvent<ImportStarted>().Subscribe(EnableImport);
            _eventaggregator.GetEvent<ImportCompleted>().Subscribe(ImportComplete);
            _eventaggregator.GetEvent<Databases.Events.PurgeDatabaseEvent>().Subscribe(Purge);
            // Currency is set only here and when an item with a positive declared amount is
            // loaded; ClearEntry does not reset it, so the last loaded currency carries over to
            // the next new entry.
            Currency = CurrencyOptions.US;

            FocusName = false;
            // The worker only sleeps 100 ms. Its RunWorkerCompleted handler runs on the context
            // captured by RunWorkerAsync and sets FocusName to true, so the view receives a fresh
            // change from false to true after construction has finished.
            BackgroundWorker bw = new BackgroundWorker();
            bw.WorkerReportsProgress = true;
            bw.WorkerSupportsCancellation = false;
            bw.DoWork += (object s, DoWorkEventArgs args) =>
            {
                System.Threading.Thread.Sleep(100);
            };
            bw.RunWorkerCompleted += (object s, RunWorkerCompletedEventArgs args) =>
            {
                FocusName = true;
            };
            bw.RunWorkerAsync();
        }

        /// <summary>
        /// Picks all three units from the locale's country code: exactly "US" gives pounds, cubic
        /// inches and inches; any other code gives kilograms, liters and centimeters. Because the
        /// unit setters are cross-linked, DimensionType is set last; its setter forces the matching
        /// volume unit and calls SetVolume.
        /// </summary>
        private void SetMetricOrImperial()
        {
            ILocaleService localeService = _container.Resolve<ILocaleService>();

            if (localeService.CountryCode == "US")
            {
                WeightType = WeightType.LBS;
                VolumeType = VolumeType.Cubic_Inch;
                DimensionType = DimensionMeasurementType.IN;
            }
            else
            {
                WeightType = WeightType.KG;
                VolumeType = VolumeType.Liter;
                DimensionType = DimensionMeasurementType.CM;
            }
        }

        private DimensionMeasurementType _DimensionType;

        /// <summary>
        /// Length unit for Width, Height and Length. Setting it cascades: the volume unit is forced
        /// to match, which can in turn flip WeightType, and Volume is recomputed with the new
        /// divisor.
        /// </summary>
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
                // Example: switching to CM sets VolumeType to Liter; if WeightType was LBS, the
                // VolumeType setter then changes it to KG.
                if (value == DimensionMeasurementType.CM)
                    VolumeType = VolumeType.Liter;
                else
                    VolumeType = VolumeType.Cubic_Inch;
               
                SetVolume();
            }
        }

        private int? _ID;

        /// <summary>
        /// Database key of the record being edited; null for a new entry. AddCommand's update path
        /// looks for the row in Items whose DatabaseID equals this value.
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

        private string _Name;

        /// <summary>
        /// Written to BoxItem.ID by CurrentItem, not to DatabaseID; this is the text shown in the
        /// delete confirmation.
        /// </summary>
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

        private CurrencyOptions _Currency;

        public CurrencyOptions Currency
        {
            get
            {
                return _Currency;
            }
            set
            {
                _Currency = value;
                OnPropertyChanged("Currency");
            }
        }

        private double? _Amount;

        /// <summary>
        /// Held as a double for binding; CurrentItem converts it to decimal for Money.Amount and
        /// substitutes 0 when it is null.
        /// </summary>
        public double? Amount
        {
            get
            {
                return _Amount;
            }
            set
            {
                _Amount = value;
                OnPropertyChanged("Amount");
            }
        }

        private WeightType _WeightType;

        /// <summary>
        /// Pounds pair with cubic inches and kilograms pair with liters. The field is assigned
        /// before the check, so when the VolumeType setter looks back at WeightType it already sees
        /// the new value and the two setters do not recurse.
        /// </summary>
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
                // Example: WeightType = KG while VolumeType is Cubic_Inch sets VolumeType to
                // Liter; that setter sees KG, finds no mismatch and stops.
                if ((value == WeightType.LBS) && (VolumeType == VolumeType.Liter))
                    VolumeType = VolumeType.Cubic_Inch;
                else
                    if ((value == WeightType.KG) && (VolumeType == VolumeType.Cubic_Inch))
                    VolumeType = VolumeType.Liter;
            }
        }

        private decimal? _Weight;

        /// <summary>
        /// Decimal in the view model but a double in BoxItem.Weight; CurrentItem converts it and
        /// writes 0 when it is null.
        /// </summary>
        public decimal? Weight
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

        private string _Code;

        public string Code
        {
            get
            {
                return _Code;
            }
            set
            {
                _Code = value;
                OnPropertyChanged("Code");
            }
        }

        private decimal? _Volume;

        public decimal? Volume
        {
            get
            {
                return _Volume;
            }
            set
            {
                _Volume = value;
                OnPropertyChanged("Volume");
            }
        }


        private VolumeType _VolumeType;

        /// <summary>
        /// Mirror of the WeightType rule: cubic inches force pounds and liters force kilograms.
        /// Since the field is stored first, a call coming back from the WeightType setter finds the
        /// pair already consistent.
        /// </summary>
        public VolumeType VolumeType
        {
            get
            {
                return _VolumeType;
            }
            set
            {
                _VolumeType = value;
                OnPropertyChanged("VolumeType");
                if ((value == VolumeType.Cubic_Inch) && (WeightType == WeightType.KG))
                    WeightType = WeightType.LBS;
                else
                    if ((value == VolumeType.Liter) && (WeightType == WeightType.LBS))
                    WeightType = WeightType.KG;
            }
        }

        private List<VolumeType> _VolumeTypes;

        /// <summary>
        /// Choices offered for the volume unit; the constructor fills it with Cubic_Inch and Liter,
        /// and nothing here changes it afterwards.
        /// </summary>
        public List<VolumeType> VolumeTypes
        {
            get
            {
                return _VolumeTypes;
            }
            set
            {
                _VolumeTypes = value;
                OnPropertyChanged("VolumeTypes");
            }
        }

        private int? _Width;

        /// <summary>
        /// Each of the three dimension setters calls SetVolume, so Volume follows edits as soon as
        /// all three dimensions are positive.
        /// </summary>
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
                SetVolume();
            }
        }

        private int? _Height;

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
                SetVolume();
            }
        }

        private int? _Length;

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
                SetVolume();
            }
        }

        /// <summary>
        /// Computes Volume as the product of the three dimensions divided by 1,000,000 for CM or by
        /// 1,728 otherwise, rounded to three decimals. Example: 10 × 20 × 30 in CM gives 6000 /
        /// 1,000,000 = 0.006; 12 × 12 × 12 in inches gives 1728 / 1728 = 1.000. A CM box of 5 × 5 ×
        /// 5 gives 125 / 1,000,000, which rounds to 0.000.
        /// </summary>
        private void SetVolume()
        {
            try
            {
                // A comparison on a null int? is false, so Volume is left at its previous value,
                // not cleared, while any dimension is missing, zero or negative.
                if ((Length > 0) && (Height > 0) && (Width > 0))
                {
                    if (DimensionType == DimensionMeasurementType.CM)
                        Volume = Math.Round((Convert.ToDecimal(Length) * Convert.ToDecimal(Width) * Convert.ToDecimal(Height)) / 1000000, 3);
                    else
                        Volume = Math.Round((Convert.ToDecimal(Length) * Convert.ToDecimal(Width) * Convert.ToDecimal(Height)) / 1728, 3);
                }
            }
            catch (Exception)
            {
            }
        }

        private RelayCommand _PurgeCommand;

        /// <summary>
        /// Opens the purge popup for the currently selected source. The command is created on first
        /// access and then reused, and it is always enabled.
        /// </summary>
        public ICommand PurgeCommand
        {
            get
            {
                if (_PurgeCommand == null)
                {
                    _PurgeCommand = new RelayCommand(
                        param =>
                        {
                            // A new ID is generated on each press and stored, so Purge reacts only
                            // to the confirmation coming back from this particular popup.
                            _PurgeID = Guid.NewGuid().ToString();
                            PurgeDatabasePopupViewModel pdpvm = _container.Resolve<PurgeDatabasePopupViewModel>();
                            pdpvm.PurgeID = _PurgeID;
                            pdpvm.DatabaseName = "Dimensions";
                            pdpvm.SetDatabase(_SelectedSecuredList.ID, _SelectedSecuredList.SelectedType);
                            _eventaggregator.GetEvent<OpenPopupWindow>().Publish(pdpvm);
                        }
                        ,
                        param => true
                        );
                }
                return _PurgeCommand;
            }

        }

        private bool _CancelCommandVisible = true;
        /// <summary>
        /// Hidden while a purge runs and shown again when it ends.
        /// </summary>
        public bool CancelCommandVisible
        {
            get
            {
                return _CancelCommandVisible;
            }
            set
            {
                _CancelCommandVisible = value;
                OnPropertyChanged("CancelCommandVisible");
            }
        }
        /// <summary>
        /// ID of the purge popup opened most recently; Purge compares each incoming event against
        /// it.
        /// </summary>
        private string _PurgeID;

        /// <summary>
        /// Runs the purge confirmed in the popup. It translates the chosen scope into either a
        /// global purge or a purge keyed by one user or group ID, runs it on a BackgroundWorker,
        /// and reloads the list when the worker finishes.
        /// </summary>
        private void Purge(Databases.Events.PurgeDatabasePayload p)
        {
            if ((p != null) && (p.EventID == _PurgeID))
            {
                int? UserId;
                int? GroupId;
                bool Global;

                IImportableProvider database = (IImportableProvider)_container.Resolve<IDimensionProvider>();

                UserId = null;
                GroupId = null;
                Global = false;

                // Global and GlobalUserGroup both map to a purge with null user and group. Group
                // and User pass the selected ID. Any other type leaves all three values unset, and
                // the worker then calls nothing.
                switch (p.DeleteType.SelectedType)
                {
                    case DatabaseTypes.Global:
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
                    case DatabaseTypes.GlobalUserGroup:
                        Global = true;
                        UserId = null;
                        GroupId = null;
                        break;
                }

                // Shares the import banner: ImportInProgress and ImportMessage show the purge
                // status, and the cancel button is hidden because this job has no cancel path.
                ImportInProgress = true;
                ImportMessage = PurgingDatabase;
                CancelCommandVisible = false;
                try
                {
                    BackgroundWorker bw = new BackgroundWorker();
                    bw.WorkerReportsProgress = true;
                    bw.WorkerSupportsCancellation = false;
                    // At most one PurgeSource call happens per purge, because each scope sets
                    // either Global or exactly one of the two IDs.
                    bw.DoWork += (s, args) =>
                    {
                        if (Global)
                            database.PurgeSource(null, null, AddressType.NotSet);
                        if (UserId != null || GroupId != null)
                            database.PurgeSource(UserId, GroupId, AddressType.NotSet);
                    };
                    // Runs after the worker ends, whether it succeeded or not; it restores the
                    // banner and calls LoadItems to show what remains.
                    bw.RunWorkerCompleted += (s, args) =>
                    {
                        ImportInProgress = false;
                        ImportMessage = "";
                        CancelCommandVisible = true;
                        LoadItems();
                    };
                    bw.RunWorkerAsync();

                }
                catch (Exception)
                {
                    // Reached only if creating or starting the worker throws; it clears the busy
                    // flag and brings back the cancel button.
                    ImportInProgress = false;
                    ImportMessage = PurgingDatabase;
                    CancelCommandVisible = true;
                }
            }
        }

        private string PurgingDatabase = Resources.Purging_Database;
        /// <summary>
        /// Updates the banner text only for the import this view started. The assignment is posted
        /// to the application dispatcher, so the bound property changes on the UI thread.
        /// </summary>
        private void UpdateImportMessage(ImportStatusUpdatePayload p)
        {
            if ((p != null) && (p.JobID == _ImportGUID))
            {
                Application.Current.Dispatcher.BeginInvoke((Action)(() =>
                {
                    ImportMessage = p.Message;

                }));
            }
        }

        /// <summary>
        /// Switches the banner to the import-started message, but only when the started job matches
        /// the ID stored by ImportCommand.
        /// </summary>
        private void EnableImport(string id)
        {
            if (_ImportGUID == id)
            {
                ImportMessage = ImportStarted;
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
            get
            {
                return _ImportMessage;
            }
            set
            {
                _ImportMessage = value;
                OnPropertyChanged("ImportMessage");
            }
        }

        private bool _ImportInProgress;

        /// <summary>
        /// Drives the progress banner for both imports and purges; ImportComplete, EnableImport and
        /// Purge all write it.
        /// </summary>
        public bool ImportInProgress
        {
            get
            {
                return _ImportInProgress;
            }
            set
            {
                _ImportInProgress = value;
                OnPropertyChanged("ImportInProgress");
            }
        }

        private RelayCommand _CancelImportCommand;

        /// <summary>
        /// Publishes two events carrying the stored import ID: one to cancel the import job and one
        /// to close its status dialog.
        /// </summary>
        public ICommand CancelImportCommand
        {
            get
            {
                if (_CancelImportCommand == null)
                {
                    _CancelImportCommand = new RelayCommand(
                        param =>
                        {
                            _eventaggregator.GetEvent<ImportCanceledEvent>().Publish(_ImportGUID);
                            _eventaggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel() { JobGUID = _ImportGUID });
                        }
                        ,
                        param => true);
                }
                return _CancelImportCommand;
            }
        }

        private string ImportStarted = Resources.Import_Started;        

        /* Database security - This value determines what databases the current user can access.
                               The list holds the groups the user belongs to, plus
                               Personal and Global.  When the user changes the selection, it
                               changes the database that is being viewed / accessed.
                               Items that do not belong to the selected source are listed
                               but cannot be edited.
        */

        private ObservableCollection<DatabaseType> _SecuredSourceList;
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

        private DatabaseType _SelectedSecuredList;

        /// <summary>
        /// Assigning a source reloads the list immediately, so every selection change in the view
        /// causes a LoadItems call, which is queued if a load is already running.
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
        /// Fills the source list from DatabaseSecurity and selects its first entry, which triggers
        /// the first real load; the list must contain at least one entry, because indexing [0] on
        /// an empty collection throws.
        /// </summary>
        private void PopulateUserGroupList(IUser u = null)
        {
            SecuredSourceList = DatabaseSecurity.PopulateUserGroupList(_container, u);
            SelectedSecuredList = SecuredSourceList[0];
        }

        /// <summary>
        /// Reloads the list and clears the busy flag when the import this view requested completes.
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
        /// Refreshes Items for the selected source. The provider is resolved and the user's rights
        /// are read on the calling thread, the query runs in DoWork, and the rows are wrapped and
        /// added in RunWorkerCompleted so that Items is only changed from the completion handler.
        /// </summary>
        private void LoadItems(string loadID = "")
        {
            // Holds the request while an earlier background load is still running. A selection
            // change made during that time reloads once that load ends.
            if (LoadingDatabase) { _ReloadPending = true; return; }
            Items.Clear();
            CanAdd = false;
            
            // A missing provider stops the load after a message is published; LoadingDatabase is
            // still false at this point, so later loads are not blocked.
            _DimensionsDatabase = _container.Resolve<IBoxProvider>();
            if (_DimensionsDatabase == null)
            {
                Message Response = new Message();
                Response.MessageContents = Resources.DimensionsProviderMissingMessage;
                Response.Title = Resources.DataProviderMissing;
                _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(Response);
                return;
            }

            if (SelectedSecuredList == null) return;

            // The string is a fixed key passed as is to the security lookup. The result supplies
            // the CanEdit and CanAdd rights, the user ID and group list used by the queries, and
            // the per-row edit test.
            SelectedSecuredItem sItem = DatabaseSecurity.GetItemSecurity(_container, "DimensionsAdmin_1DB2238C08E0_", SelectedSecuredList, SecuredSourceList.ToList());

            CanEdit = sItem.CanEdit;
            CanAdd = sItem.CanAdd;

            Items.Clear();

            BackgroundWorker bw = new BackgroundWorker();
            bw.WorkerReportsProgress = true;
            bw.WorkerSupportsCancellation = true;
            // Captured by both lambdas: DoWork replaces it with the provider's result and the
            // completion handler reads it. If the query throws, it stays empty, so no rows are
            // added.
            List<BoxItem> itemz = new List<BoxItem>();
            LoadingDatabase = true;
            // SelectedSecuredList is read when the worker runs, not when LoadItems was called.
            bw.DoWork += (s, args) =>
            {
                // Global: no user and no groups, global rows only. GlobalUserGroup: the user's ID
                // and groups, with global rows included. Group: only the selected group. User:
                // only the user's own rows.
                switch (SelectedSecuredList.SelectedType)
                {
                    case DatabaseTypes.Global:
                        itemz = _DimensionsDatabase.Get(null, new List<int>(), true);
                        break;
                    case DatabaseTypes.GlobalUserGroup:
                        itemz = _DimensionsDatabase.Get(sItem.UserID, sItem.Groups, true);
                        break;
                    case DatabaseTypes.Group:
                        List<int> g = new List<int>();
                        g.Add(_SelectedSecuredList.ID);
                        itemz = _DimensionsDatabase.Get(null, g, false);
                        break;
                    case DatabaseTypes.User:
                        itemz = _DimensionsDatabase.Get(sItem.UserID, new List<int>(), false);
                        break;
                }
            };
            bw.RunWorkerCompleted += (s, args) =>
            {
                // A query failure is reported in a message box, and the handler then continues so
                // that LoadingDatabase is still reset and any pending reload still runs.
                if (args.Error != null)
                {
                    Message loadError = new Message();
                    loadError.MessageContents = args.Error.Message;
                    loadError.Title = "Database Error";
                    _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(loadError);
                }
                foreach (BoxItem di in itemz)
                {
                    // The row's edit right depends on the selected scope and on who owns the row,
                    // which can differ from the list-wide CanEdit set above.
                    bool CanEdit = sItem.GlobalUserGroupEditable(SelectedSecuredList.SelectedType, di.UserID, di.GroupID);
                    string Owner = "Global";
                    // The user is checked first, so a row carrying both IDs takes its owner from
                    // the user. Example: UserID 7 with a User entry of ID 7 in the source list
                    // gives that entry's DisplayName; with no such entry it gives "Illegal User
                    // Access". A row with neither ID is labelled "Global".
                    if (di.UserID != null)
                    {
                        if (_SecuredSourceList.Where(k => k.SelectedType == DatabaseTypes.User).Where(j => j.ID == di.UserID).Count() > 0)
                        {
                            Owner = _SecuredSourceList.Where(k => k.SelectedType == DatabaseTypes.User).Where(j => j.ID == di.UserID).ToList()[0].DisplayName;
                        }
                        else
                        {
                            Owner = "Illegal User Access";
                        }
                    }
                    else if (di.GroupID != null)
                    {
                        if (_SecuredSourceList.Where(k => k.SelectedType == DatabaseTypes.Group).Where(j => j.ID == di.GroupID).Count() > 0)
                        {
                            Owner = _SecuredSourceList.Where(k => k.SelectedType == DatabaseTypes.Group).Where(j => j.ID == di.GroupID).ToList()[0].DisplayName;
                        }
                        else
                        {
                            Owner = "Illegal Group Access";
                        }
                    }
                    // Each row wraps the original BoxItem; ExportCommand and the edit, delete and
                    // duplicate commands later read it back through Item.
                    DatabaseItem ed = new DatabaseItem(di, CanEdit);
                    ed.Owner = Owner;
                    Items.Add(ed);
                }
                // Cleared only here and never on the early returns, because LoadingDatabase is set
                // to true only after those returns.
                LoadingDatabase = false;
                if (_ReloadPending) { _ReloadPending = false; LoadItems(); }
            };
            bw.RunWorkerAsync();
        }

        /// <summary>
        /// Edit right for the selected source as a whole; each row carries its own flag set in
        /// LoadItems.
        /// </summary>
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
        /// Swapping the collection moves the CollectionChanged hook from the old instance to the
        /// new one; null is allowed, and Dispose relies on that.
        /// </summary>
        public ObservableCollection<DatabaseItem> Items
        {
            get
            {
                return _Items;
            }
            set
            {
                if (_Items != null) {
                    _Items.CollectionChanged -= _Items_CollectionChanged;
                }
                _Items = value;
                OnPropertyChanged("Items");
                if (_Items != null)
                {
                    _Items.CollectionChanged += _Items_CollectionChanged;
                }

            }
        }

        /// <summary>
        /// Raises a change for Items on every add, remove or clear, so bindings watching the
        /// property, not just the collection, refresh too.
        /// </summary>
        void _Items_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            OnPropertyChanged("Items");
        }
        private bool _AddButtonEnabled = true;
        public bool AddButtonEnabled
        {
            get
            {
                return _AddButtonEnabled;
            }
            set
            {
                _AddButtonEnabled = value;
                OnPropertyChanged("AddButtonEnabled");
            }
        }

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
        /// Also acts as the mode flag for AddCommand: true means insert a new record, false means
        /// update the record whose key is in ID. ClearEntry sets it to true and EditCommand sets it
        /// to false.
        /// </summary>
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
        /// Bound to focus the name box; it is set to false and then true again wherever the view
        /// must see a fresh change.
        /// </summary>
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
        /// Each read builds a new BoxItem from the entry fields, so changes made to the returned
        /// object never reach the view model. Null numbers become 0, Name goes to BoxItem.ID and ID
        /// goes to DatabaseID.
        /// </summary>
        public BoxItem CurrentItem
        {
            get
            {

                BoxItem returnitem = new BoxItem();

                returnitem.DatabaseID = ID;
                returnitem.ID = Name;

                returnitem.DeclaredValue = new Money();
                returnitem.Weight = new Weights();

                returnitem.DeclaredValue.Currency = Currency;
                if (Amount != null)
                    returnitem.DeclaredValue.Amount = Convert.ToDecimal(Amount.Value);
                else
                    returnitem.DeclaredValue.Amount = 0;

                returnitem.Units = DimensionType;
                if (Height != null)
                    returnitem.Height = Height.Value;
                else
                    returnitem.Height = 0;
                if (Width != null)
                    returnitem.Width = Width.Value;
                else
                    returnitem.Width = 0;
                if (Length != null)
                    returnitem.Length = Length.Value;
                else
                    returnitem.Length = 0;

                returnitem.Weight.Units = WeightType;
                if (Weight != null)
                    returnitem.Weight.Weight = Convert.ToDouble(Weight.Value);
                else
                    returnitem.Weight.Weight = 0;

                returnitem.Code = Code;

                // The volume object is not created here; Amount and Units are written onto
                // whatever Volume the new BoxItem already holds.
                if (Volume != null)
                    returnitem.Volume.Amount = (double)Volume.Value;
                else
                    returnitem.Volume.Amount = 0;

                returnitem.Volume.Units = VolumeType;

                return returnitem;
            }
            // Loads a BoxItem into the entry fields. It resets everything with ClearEntry first,
            // so any field the item leaves out or sets to zero keeps the locale default or a blank
            // value.
            set
            {
                FocusLength = false;
                FocusName = false;
                ClearEntry();
                OnPropertyChanged("CurrentItem");
                if (value != null)
                {
                    ID = value.DatabaseID;
                    Name = value.ID;
                    // Only positive dimensions are copied; a 0 stays null, which keeps SetVolume
                    // from running on it.
                    if (value.Height > 0)
                        Height = value.Height;
                    if (value.Length > 0)
                        Length = value.Length;
                    if (value.Width > 0)
                        Width = value.Width;
                    // Set after the dimensions so that its setter's SetVolume sees all three; the
                    // stored volume assigned below then replaces the computed one.
                    DimensionType = value.Units;
                    // Currency and amount are taken only for a positive amount; otherwise the
                    // fields stay as ClearEntry left them.
                    if (value.DeclaredValue != null)
                    {
                        if (value.DeclaredValue.Amount > 0)
                        {
                            Currency = value.DeclaredValue.Currency;
                            Amount = Convert.ToDouble(value.DeclaredValue.Amount);
                        }
                    }
                 
                    // A missing weight shows as 0 while a present zero weight stays blank, and the
                    // weight unit is copied only when the weight is positive.
                    if (value.Weight == null)
                        Weight = new decimal();
                    else if (value.Weight.Weight > 0)
                    {
                        Weight = Convert.ToDecimal(value.Weight.Weight);
                        WeightType = value.Weight.Units;
                    }

                    Code = value.Code;
                    // Stored values win over derived ones: Volume replaces the value SetVolume
                    // computed, and VolumeType can flip WeightType, so an item with Liter volume
                    // and LBS weight is shown in KG.
                    Volume = Convert.ToDecimal(value.Volume.Amount);
                    VolumeType = value.Volume.Units;

                    // Focuses the length field when the name is blank and the name field
                    // otherwise.
                    if ((Name == null) || (Name.Trim() == ""))
                        FocusLength = true;
                    else
                        FocusName = true;
                }
            }
        }

            private RelayCommand _ImportCommand;

        /// <summary>
        /// Builds an import request for BoxItem data scoped to the selected source, hands over the
        /// box provider as the storage target, and keeps the request's ImportGUID so later status
        /// events can be matched.
        /// </summary>
        public ICommand ImportCommand
        {
            get
            {
                if (_ImportCommand == null)
                {
                    _ImportCommand = new RelayCommand(
                        param =>
                        {
                            try
                            {
                                ImportEvent p = new ImportEvent();
                                p.ImportDataType = typeof(BoxItem);
                                p.ImportableDatabase = Resources.Boxes;
                                p.WaitForExitBlockingMessage = false;
                                // Global, Group and User map directly. GlobalUserGroup imports as
                                // the first User entry in the source list when one exists and has
                                // an ID, and as Global otherwise.
                                switch (_SelectedSecuredList.SelectedType)
                                {
                                    case DatabaseTypes.Global:
                                        p.GroupUserGlobal = ImportSecuirtyLevel.Global;
                                        break;
                                    case DatabaseTypes.GlobalUserGroup:
                                        if (_SecuredSourceList.Where(k => k.SelectedType == DatabaseTypes.User).Count() > 0)
                                        {
                                            p.GroupUserGlobal = ImportSecuirtyLevel.User;
                                            p.GroupUserId = _SecuredSourceList.Where(k => k.SelectedType == DatabaseTypes.User).ToList()[0].ID;
                                            if (p.GroupUserId == null)
                                                p.GroupUserGlobal = ImportSecuirtyLevel.Global;
                                        }
                                        else
                                        {
                                            p.GroupUserGlobal = ImportSecuirtyLevel.Global;
                                        }
                                        break;
                                    case DatabaseTypes.Group:
                                        p.GroupUserGlobal = ImportSecuirtyLevel.Group;
                                        p.GroupUserId = _SelectedSecuredList.ID;
                                        break;
                                    case DatabaseTypes.User:
                                        p.GroupUserGlobal = ImportSecuirtyLevel.User;
                                        p.GroupUserId = _SelectedSecuredList.ID;
                                        break;
                                }

                                p.StorageProvider = (IImportableProvider)_container.Resolve<IBoxProvider>();
                                // Must be stored before publishing, because ImportStarted and
                                // status events for this job can only be matched once _ImportGUID
                                // holds the ID.
                                _ImportGUID = p.ImportGUID;
                                _eventaggregator.GetEvent<ImportRequested>().Publish(p);
                            }
                            catch (Exception ex)
                            {
                                // Errors while building or publishing the request end the command
                                // with no message shown.
                                string Error = ex.Message.ToString();
                            }
                        }
                        );
                }
                return _ImportCommand;
            }
        }

        private RelayCommand _ExportCommand;

        /// <summary>
        /// Exports exactly the rows currently loaded in Items, so the result depends on the
        /// selected source; it sends the wrapped BoxItem objects, not a table.
        /// </summary>
        public ICommand ExportCommand
        {
            get
            {
                if (_ExportCommand == null)
                {
                    _ExportCommand = new RelayCommand(
                        param =>
                        {
                            try
                            {
                                List<object> lio = new List<object>();
                                foreach (DatabaseItem bi in _Items)
                                {
                                    lio.Add(bi.Item);
                                }

                                ExportEvent p = new ExportEvent();
                                p.DataTableToExport = null;
                                p.ExportObjectType = ExportEvent.ExportTypes.Object;
                                p.ExportType = typeof(PriraVik.BusinessObjects.BoxItem);
                                p.ItemsToExport = lio;
                                p.ItemToExport = null;
                                _eventaggregator.GetEvent<ExportRequested>().Publish(p);
                            }
                            catch (Exception ex)
                            {
                                string Error = ex.Message.ToString();
                            }
                        }
                        );
                }
                return _ExportCommand;
            }
        }

        private RelayCommand _AddCommand;

        /// <summary>
        /// Validates the entry, then either inserts a new record under the selected source or, when
        /// CanEditName is false, updates the record being edited and replaces its row in place. It
        /// finishes with ClearEntry, and any exception is shown as an error message.
        /// </summary>
        public ICommand AddCommand
        {
            get
            {
                if (_AddCommand == null)
                {
                    _AddCommand = new RelayCommand(
                        param =>
                        {
                            try
                            {
                                // Validate returns the error text, and an empty string means the
                                // entry is valid; the text is read again to fill the message.
                                if (CurrentItem.Validate().Length > 0)
                                {
                                    Message Response = new Message();
                                    Response.MessageContents = CurrentItem.Validate();
                                    Response.Title = Resources.ValidationError;
                                    _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(Response);
                                    return;
                                }
                                _DimensionsDatabase = _container.Resolve<IBoxProvider>();
                                if (CanEditName)
                                {

                                    int? UserID = null;
                                    int? GroupID = null;

                                    // Global stores neither ID; Group stores the selected group.
                                    // User and GlobalUserGroup both store the first User entry's
                                    // ID from the source list, or nothing if there is none.
                                    switch (_SelectedSecuredList.SelectedType)
                                    {
                                        case DatabaseTypes.Global:
                                            break;
                                        case DatabaseTypes.User:
                                        case DatabaseTypes.GlobalUserGroup:
                                            if (_SecuredSourceList.Where(k => k.SelectedType == DatabaseTypes.User).Count() > 0)
                                                UserID = _SecuredSourceList.Where(k => k.SelectedType == DatabaseTypes.User).ToList()[0].ID;
                                            break;
                                        case DatabaseTypes.Group:
                                            GroupID = _SelectedSecuredList.ID;
                                            break;
                                    }
                                    // The new record is passed to the provider here. Items is not
                                    // touched in this branch.
                                    _DimensionsDatabase.Insert(CurrentItem, UserID, GroupID);
                                    DatabaseItem ed = new DatabaseItem(CurrentItem, true);
                                    if (_SelectedSecuredList.SelectedType == DatabaseTypes.GlobalUserGroup)
                                    {
                                        ed.Owner = "User";
                                    }
                                    else
                                    {
                                        ed.Owner = _SelectedSecuredList.Name;
                                    }
                                }
                                else
                                {
                                    int Sequence = 0;
                                    string Owner;
                                    DatabaseItem di;
                                    BoxItem item;
                                    DatabaseItem i;

                                    // Finds the row whose DatabaseID equals ID; a later match
                                    // overwrites an earlier one. Example: DatabaseIDs 4, 9 and 12
                                    // with ID 9 give Sequence 1. If nothing matches, Sequence
                                    // stays 0.
                                    foreach (DatabaseItem n in _Items)
                                    {
                                        BoxItem ms = (BoxItem)n.Item;
                                        if ((ms.DatabaseID != null) && (ms.DatabaseID.Value == _ID.Value))
                                        {
                                            Sequence = _Items.IndexOf(n);
                                        }
                                    }

                                    Owner = "";
                                    di = _Items[Sequence];
                                    Owner = di.Owner;

                                    item = (BoxItem)di.Item;

                                    // Replaces the row at the same index, keeping the old owner
                                    // label and marking the new row editable.
                                    Items.RemoveAt(Sequence);
                                    i = new DatabaseItem(CurrentItem, true);
                                    i.Owner = Owner;
                                    CurrentItem.DatabaseID = item.DatabaseID;
                                    Items.Insert(Sequence, i);
                                    _DimensionsDatabase.Update(CurrentItem);
                                }
                                // Returns the form to add mode, since ClearEntry resets
                                // CanEditName, the button caption and ID.
                                ClearEntry();
                            }
                            catch (Exception ex)
                            {
                                Message Response = new Message();
                                Response.MessageContents = ex.Message.ToString();
                                Response.Title = Resources.Error;
                                _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(Response);
                                return;
                            }
                        }
                        );
                }
                return _AddCommand;
            }
        }

        /// <summary>
        /// Appends a row for each Update action on the "DIMENSIONS" database. The owner comes from
        /// the selected source, and the row's item is the payload item. Errors are swallowed.
        /// </summary>
        private void DatabaseChange(DatabaseUpdatePayload p)
        {
            try
            {
                if ((p != null)
                    && (p.DatabaseName == "DIMENSIONS")
                    && (p.Action == DatabaseAction.Update))
                {
                    BoxItem di = (BoxItem)p.Item;
                    // The row is built from the current entry only to get a DatabaseItem; its Item
                    // is then replaced by the payload item below.
                    DatabaseItem ed = new DatabaseItem(CurrentItem, true);

                    if (_SelectedSecuredList.SelectedType == DatabaseTypes.GlobalUserGroup)
                    {
                        ed.Owner = "User";
                    }
                    else
                    {
                        ed.Owner = _SelectedSecuredList.Name;
                    }
                    ed.Item = p.Item;
                    Items.Add(ed);
                }
            }
            catch(Exception)
            {
            }
        }

        /// <summary>
        /// Blanks every entry field and returns the form to add mode. Setting the dimensions to
        /// null first means SetVolume does nothing before Volume is nulled, and SetMetricOrImperial
        /// puts back the locale default units.
        /// </summary>
        private void ClearEntry()
        {
            FocusLength = false;
            FocusName = false;
            Length = null;
            Height = null;
            Width = null;
            Weight = null;
            Amount = null;
            Name = "";
            ID = null;
            Code = "";
            Volume = null;
            SetMetricOrImperial();
            CanEditName = true;
            AddCommandButtonName = "Add";
            AddButtonEnabled = true;
            _EditingID = "";
            // FocusName was set to false at the top, so this assignment raises a real change from
            // false to true.
            FocusName = true;
        }

        /// <summary>
        /// Clears the rows, detaches the change hook and drops the collection, then removes every
        /// subscription the constructor added, including the second ImportCompleted subscription.
        /// </summary>
        public void Dispose()
        {
            if (Items != null)
                Items.Clear();
            if (_Items != null)
                {
                    _Items.CollectionChanged -= _Items_CollectionChanged;
                }
            Items = null;
            _eventaggregator.GetEvent<ImportCompleted>().Unsubscribe(ImportComplete);

            _eventaggregator.GetEvent<DatabaseUpdateEvent>().Unsubscribe(DatabaseChange);
            _eventaggregator.GetEvent<ImportStatusUpdateEvent>().Unsubscribe(UpdateImportMessage);
            _eventaggregator.GetEvent<ImportStarted>().Unsubscribe(EnableImport);
            _eventaggregator.GetEvent<ImportCompleted>().Unsubscribe(ImportComplete);
            _eventaggregator.GetEvent<Databases.Events.PurgeDatabaseEvent>().Unsubscribe(Purge);
        }

        private RelayCommand _ClearCommand;

        /// <summary>
        /// Resets the entry form; any error from ClearEntry is swallowed.
        /// </summary>
        public ICommand ClearCommand
        {
            get
            {
                if (_ClearCommand == null)
                {
                    _ClearCommand = new RelayCommand(
                        param =>
                        {
                            try
                            {
                                ClearEntry();
                            }
                            catch (Exception ex)
                            {
                                string Error = ex.Message.ToString();
                            }
                        }
                        );
                }
                return _ClearCommand;
            }
        }

        private RelayCommand _DeleteCommand;

        /// <summary>
        /// Asks for confirmation and then deletes the given row from the provider and from Items.
        /// The dialog is shown from DoWork, and the delete runs in the completion handler only when
        /// the answer is Yes.
        /// </summary>
        public ICommand DeleteCommand
        {
            get
            {
                if (_DeleteCommand == null)
                {
                    _DeleteCommand = new RelayCommand(
                        param =>
                        {
                            try
                            {
                                if (param is DatabaseItem)
                                {
                                    DatabaseItem item = (DatabaseItem)param;
                                    BoxItem di = (BoxItem)item.Item;
                                    _DimensionsDatabase = _container.Resolve<IBoxProvider>();
                                    // The confirmation text shows the box's name (BoxItem.ID), not
                                    // its database key.
                                    DialogBox db = new DialogBox { Title = Resources.ClickOKToConfirm, Message = Resources.AreYouSureYouWishToDelete + di.ID + "?" };
                                    db.Buttons.Yes = true;
                                    db.Buttons.No = true;
                                    DialogBoxStatus status = DialogBoxStatus.Cancel;
                                    BackgroundWorker bw = new BackgroundWorker();
                                    bw.WorkerReportsProgress = true;
                                    bw.WorkerSupportsCancellation = false;
                                    // The dialog result is written to a captured local variable
                                    // that the completion handler reads; it starts as Cancel, so a
                                    // dialog that fails to return a result leaves the row
                                    // untouched.
                                    bw.DoWork += (s, args) =>
                                    {
                                        var dr = _container.Resolve<DialogBoxService>();
                                        status = dr.Show(db);
                                    };
                                    bw.RunWorkerCompleted += (s, args) =>
                                    {
                                        if (status == DialogBoxStatus.Yes)
                                        {
                                            try
                                            {
                                                // A row without a database key is removed only from
                                                // the list.
                                                if (di.DatabaseID != null)
                                                    _DimensionsDatabase.Delete(di.DatabaseID.Value);
                                                Items.Remove(item);
                                            }
                                            catch (Exception)
                                            {
                                            }
                                        }
                                    };
                                    bw.RunWorkerAsync();
                                }
                            }
                            catch (Exception ex)
                            {
                                string Error = ex.Message.ToString();
                            }

                            // Runs as soon as the worker has started, before the user answers, and
                            // also when param is not a DatabaseItem.
                            ClearEntry();
                        }
                        );
                }
                return _DeleteCommand;
            }
        }

        private RelayCommand _EditCommand;

        /// <summary>
        /// Loads the chosen row into the form and switches AddCommand to update mode.
        /// </summary>
        public ICommand EditCommand
        {
            get
            {
                if (_EditCommand == null)
                {
                    _EditCommand = new RelayCommand(
                        param =>
                        {
                            try
                            {
                                if (param is DatabaseItem)
                                {
                                    _EditingID = ((DatabaseItem)param).ID;
                                    FocusLength = false;
                                    BoxItem bi = (BoxItem)((DatabaseItem)param).Item;
                                    // The CurrentItem setter runs ClearEntry, which resets
                                    // CanEditName, the button caption and AddButtonEnabled, so the
                                    // update-mode settings below must come after this line.
                                    CurrentItem = bi;
                                    CanEditName = false;
                                    FocusLength = true;
                                    AddButtonEnabled = false;
                                    AddCommandButtonName = "Update";
                                }
                            }
                            catch (Exception ex)
                            {
                                string Error = ex.Message.ToString();
                            }
                        }
                        );
                }
                return _EditCommand;
            }
        }

        private RelayCommand _DuplicateCommand;

        /// <summary>
        /// Copies a row into the form as a new entry: the setter fills every field, and clearing ID
        /// and Name makes AddCommand insert a new record, because CanEditName is still true from
        /// ClearEntry.
        /// </summary>
        public ICommand DuplicateCommand
        {
            get
            {
                if (_DuplicateCommand == null)
                {
                    _DuplicateCommand = new RelayCommand(
                        param =>
                        {
                            try
                            {
                                if (param != null)
                                {
                                    if (param is DatabaseItem)
                                    {
                                        DatabaseItem di = (DatabaseItem)param;
                                        FocusName = false;
                                        FocusLength = false;
                                        CurrentItem = (BoxItem)di.Item;
                                        // Clearing the key means a later Add cannot match the
                                        // original row, and the blank name has to be entered
                                        // before the copy passes validation.
                                        ID = null;
                                        Name = "";
                                        FocusName = true;
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                string Error = ex.Message.ToString();
                            }
                        }
                        );
                }
                return _DuplicateCommand;
            }
        }
    }
}
