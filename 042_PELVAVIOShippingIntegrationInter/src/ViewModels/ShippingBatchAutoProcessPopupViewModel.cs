/*
 * Lets a user configure an automatic shipping-batch action. The user picks a batch mapping and,
 * for file-based batches, a source file or watch folder plus an output folder, or fills in
 * parameter values. The constructor resolves services from the container and calls LoadBatches,
 * which fills Batches and selects the first entry. That selection runs the SelectedBatch setter,
 * which loads the mapping and prefills file settings or parameter keys. Item turns the current
 * state into a BatchAutoProcessSettings and restores state from one. SaveCommand validates,
 * inserts or updates the action sub-item under EventParentID, publishes saved events and minimizes
 * the popup.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.DataSource;
using PriraVik.Client.Infrastructure.Integration;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.Client.Infrastructure.IntegrationWizard.DataProviders;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.Integration.GUI.Models;
using PriraVik.Integration.Business.DataProviders;
using PriraVik.Languages.Resources;
using Microsoft.Practices.Prism.Events;
using Unity;
using PELVAVIO.Shipping.BusinessObjects;
using PELVAVIO.Shipping.IntegrationInteraction.Actions;
using PELVAVIO.Shipping.IntegrationInteraction.Views;
using PriraVik.Integration.Business;
using System.IO;


namespace PELVAVIO.Shipping.IntegrationInteraction.ViewModels
{
  
    public class ShippingBatchAutoProcessPopupViewModel : PopupViewModelBase, IShippingBatchAutoProcessPopupViewModel
    {
        #region === Member Variables ===
        /// <summary>
        /// Services either passed into the constructor or resolved from the container once while it
        /// runs.
        /// </summary>
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;
        private IApplicationCommands _Commands;
        private IDispatcher _Dispatcher;

        /// <summary>
        /// Id of the saved action sub-item: null makes SaveCommand insert a new row, a value makes
        /// it update that row.
        /// </summary>
        private int? _DatabaseID = null;
        /// <summary>
        /// Id of the wizard event that owns the action; SaveCommand reads it with .Value, so it
        /// must be set before saving.
        /// </summary>
        private int? _EventParentID;

        RelayCommand _SaveCommand;
        RelayCommand _CancelCommand;

        /// <summary>
        /// Parameter name/value pairs. They are filled only when the selected mapping uses a
        /// parameterized data source rather than a file source.
        /// </summary>
        private ObservableCollection<KeyValue> _Keys;

        /// <summary>
        /// Set to true by the constructor; Item's setter later makes it the inverse of the restored
        /// SingleFile.
        /// </summary>
        private bool _Directory = false;
        private bool _FileEnabled = false;
        /// <summary>
        /// Filter for the open-file dialog. Selecting a batch replaces it according to the
        /// mapping's file type or the file data source.
        /// </summary>
        private string _FileFilter = Resources.Link_FileFormat_Text;
        private string _DefaultFileName = "";
        private string _SearchFilter;
        private string _FolderName = "";
        private string _OutputFolderName = "";
        /// <summary>
        /// Mapping loaded for the currently selected batch; replaced on every non-null selection.
        /// </summary>
        private IntegrationChildMapping _Mapping;
        /// <summary>
        /// True means one fixed source file; false means a watch folder with a search filter.
        /// SelectedBatch resets it to false and sets it back to true only for simple file formats.
        /// </summary>
        private bool _SingleFile =true;

        #endregion

        #region ==== Constructors ====

        /// <summary>
        /// Keys and _Container must be assigned before LoadBatches: selecting the first batch calls
        /// Keys.Clear() and resolves providers from the container.
        /// </summary>
        public ShippingBatchAutoProcessPopupViewModel(IShippingBatchAutoProcessPopupView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
            : base(view, container, "Auto Process Shipping Batch", "PELVAVIO.Shipping.IntegrationInteraction", "LinkShipInteractionsAutoProcessShippingBatch", PopupWindowState.Minimized)
        {

            Caption = Resources.Link_PELVAVIOAutoBatchName;
            Keys = new ObservableCollection<KeyValue>();
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;

            _Commands = _Container.Resolve<IApplicationCommands>();
            _Dispatcher = _Container.Resolve<IDispatcher>();

            Directory = true;
            // Fills Batches and selects the first one, which loads that batch's mapping and
            // prefills the file or parameter fields.
            LoadBatches();

        }

        #endregion

        #region === Properties ===

        public int? DatabaseID
        {
            get
            {
                return _DatabaseID;
            }
            set
            {
                _DatabaseID = value;
            }
        }

        public int? EventParentID
        {
            get
            {
                return _EventParentID;
            }
            set
            {
                _EventParentID = value;
            }
        }

        /// <summary>
        /// Moves the CollectionChanged handler from the old collection to the new one, so
        /// KeysVisible notifications follow whichever collection is current and the old one stops
        /// raising them.
        /// </summary>
        public ObservableCollection<KeyValue> Keys
        {
            get
            {
                return _Keys;
            }
            set
            {
                if (_Keys != null)
                {
                    _Keys.CollectionChanged -= _Keys_CollectionChanged;
                }

                _Keys = value;
                OnPropertyChanged("Keys");

                if (_Keys != null)
                {
                    _Keys.CollectionChanged += _Keys_CollectionChanged;
                }
            }
        }

        /// <summary>
        /// Any add, remove or clear on Keys re-raises KeysVisible so bound controls can show or
        /// hide the parameter list.
        /// </summary>
        private void _Keys_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            OnPropertyChanged("KeysVisible");
        }

        /// <summary>
        /// True only when Keys exists and holds at least one entry.
        /// </summary>
        public bool KeysVisible
        {
            get
            {
                if (Keys == null) return false;
                if (Keys.Count < 1) return false;
                return true;
            }
        }

        /// <summary>
        /// Created on first read and cached; it can always execute.
        /// </summary>
        public ICommand SaveCommand
        {
            get
            {
                if (_SaveCommand == null) { _SaveCommand = new RelayCommand(param =>
                {
                    // Normalizes paths before validating: null folder names become empty,
                    // whitespace is trimmed and doubled backslashes collapse. For example,
                    // "C:\\Data\\" becomes "C:\Data\". DefaultFileName is trimmed without a null
                    // check.
                    if (OutputFolderName == null) OutputFolderName = "";
                    if (FolderName == null) FolderName = "";
                    OutputFolderName = OutputFolderName.Trim();
                    FolderName = FolderName.Trim();
                    DefaultFileName = DefaultFileName.Trim();

                    FolderName = FolderName.Replace("\\\\", "\\");
                    OutputFolderName = OutputFolderName.Replace("\\\\", "\\");

                    // Reading ValidationErrors also hits the file system and may create the output
                    // folder. On any error the combined newline-separated message is shown and the
                    // popup stays open.
                    if (ValidationErrors.Length > 0)
                    {
                        _Commands.DisplayMessage(Resources.Error, ValidationErrors);
                    }
                    else
                    {

                        IIntegrationWizardEventProvider _EventProvider = _Container.Resolve<IIntegrationWizardEventProvider>();
                        IIntegrationWizardEventSubItemProvider _EventSubItemProvider = _Container.Resolve<IIntegrationWizardEventSubItemProvider>();

                        WizardEventSubItem action = new WizardEventSubItem();
                        action.ItemType = SubItemType.Action;
                        // The Item getter builds the settings from current state and resolves a
                        // wizard instance; validation has already made sure SelectedBatch is not
                        // null.
                        action.Item = Item;
                        action.Name = Resources.Link_Action_AutoBatch;
                        action.EventID = _EventParentID.Value;

                        // A previously saved action is updated in place under its existing id.
                        if (_DatabaseID.HasValue)
                        {
                            action.DatabaseID = _DatabaseID.Value;
                            _EventSubItemProvider.Update(action);
                        }
                        else
                        {
                            // On insert the new id is stored in DatabaseID, so a later save
                            // updates this action and the events below publish its id.
                            int temp = _EventSubItemProvider.Insert(action);
                            _DatabaseID = temp;
                        }

                        // Both the action and the logic saved events carry the sub-item id so
                        // listeners can refresh the item.
                        if (DatabaseID.HasValue)
                        {
                            _EventAggregator.GetEvent<ActionItemSavedEvent>().Publish(DatabaseID.Value);
                            _EventAggregator.GetEvent<LogicItemSavedEvent>().Publish(DatabaseID.Value);
                        }
                        else
                        {
                            _EventAggregator.GetEvent<ActionItemSavedEvent>().Publish(-1);
                            _EventAggregator.GetEvent<LogicItemSavedEvent>().Publish(-1);
                        }

                        // The popup is minimized only after a successful save.
                        WindowState = PopupWindowState.Minimized;
                    }
                }, param => true); }
                return _SaveCommand;
            }
        }

        /// <summary>
        /// Builds one line per problem; an empty string means the input is valid. File checks run
        /// only when FileEnabled is true: single-file mode needs the file to exist, folder mode
        /// needs the watch folder to exist. A missing output folder is created, and any creation
        /// failure is swallowed; it is then reported only if it still does not exist. An empty
        /// output folder name therefore adds both the empty and the missing message.
        /// </summary>
        public string ValidationErrors
        {
            get
            {
                string temp = "";
                if (SelectedBatch == null) temp += Resources.Link_AutoBatch_Error_BatchSelection + Environment.NewLine;
                if (FileEnabled)
                {
                    if (SingleFile)
                    {
                        if (!File.Exists(DefaultFileName)) temp += Resources.Link_AutoBatch_Error_FileMissing + Environment.NewLine;
                    }
                    else
                    {
                        if (!System.IO.Directory.Exists(FolderName)) temp += Resources.Link_AutoBatch_Error_WatchFolderMissing + Environment.NewLine;
                    }

                    if (OutputFolderName == null || OutputFolderName.Trim()=="") temp += Resources.Link_AutoBatch_Error_OutputFolderEmpty + Environment.NewLine;
                    else
                    {
                        if (!System.IO.Directory.Exists(OutputFolderName))
                        {
                            try
                            {
                                System.IO.Directory.CreateDirectory(OutputFolderName);
                            }
                            catch (Exception)
                            {

                            }
                        }

                    }

                    if (!System.IO.Directory.Exists(OutputFolderName)) temp += Resources.Link_AutoBatch_Error_OutputFolderMissing + Environment.NewLine;
                }
                return temp;
            }
        }

        /// <summary>
        /// Minimizes the popup without saving or resetting any field.
        /// </summary>
        public ICommand CancelCommand
        {
            get
            {
                if (_CancelCommand == null) { _CancelCommand = new RelayCommand(param =>
                {
                    WindowState = PopupWindowState.Minimized;
                }, param => true); }
                return _CancelCommand;
            }
        }

        /// <summary>
        /// Builds the settings that are stored as the action's Item. When FileEnabled is true, only
        /// the fields for the chosen mode are filled: the file name for single-file mode, or the
        /// watch folder and filter otherwise. Otherwise all file fields are blanked and
        /// FileBasedBatch is false.
        /// </summary>
        public object Item
        {
            get
            {
                BatchAutoProcessSettings settings = new BatchAutoProcessSettings();
                settings.BatchID = SelectedBatch.DatabaseID;
                if (FileEnabled)
                {
                    if (SingleFile)
                        settings.DefaultFileName = DefaultFileName;
                    else 
                    {
                        settings.WatchFolder = FolderName;
                        settings.SearchFilter = SearchFilter;
                    }

                    settings.OutputFolder = OutputFolderName;
                    settings.FileBasedBatch = true;

                }
                else
                {
                    settings.DefaultFileName = "";
                    settings.WatchFolder = "";
                    settings.OutputFolder = "";
                    settings.FileBasedBatch = false;
                    settings.SearchFilter = "";
                }

                // Each read asks the wizard engine for a fresh integration instance of the batch's
                // parent; its ImportMappingTypeGUID becomes UniqueID.
                IIntegrationWizardEngine engine = _Container.Resolve<IIntegrationWizardEngine>();
                var wizardengine = engine.GetNewIntegrationInstance(SelectedBatch.ParentID);

                settings.UniqueID = wizardengine.ImportMappingTypeGUID;

                settings.ParentID = SelectedBatch.ParentID;
                // Each current key/value pair is copied into the settings' Parameters.
                if (Keys != null)
                {
                    foreach (KeyValue key in Keys)
                    {
                        settings.Parameters.Add(key);
                    }
                }
                return settings;
            }
            // Restores state from saved settings. The batch is selected first because the
            // SelectedBatch setter clears Keys and resets every file field from the mapping;
            // setting file values before it would wipe them.
            set
            {
                if (value != null && value is BatchAutoProcessSettings)
                {
                    BatchAutoProcessSettings settings = (BatchAutoProcessSettings)value;
                    // If several batches match, the last one wins. If none match, the batch chosen
                    // by LoadBatches stays selected.
                    foreach (BatchItem item in Batches)
                    {
                        if (item.DatabaseID == settings.BatchID)
                        {
                            SelectedBatch = item;
                        }
                    }

                    // For a non-file batch, the values the SelectedBatch setter derived from the
                    // mapping are left as they are.
                    if (settings.FileBasedBatch)
                    {
                        FileEnabled = true;
                        DefaultFileName = settings.DefaultFileName;
                        OutputFolderName = settings.OutputFolder;
                        FolderName = settings.WatchFolder;
                        Directory = !settings.SingleFile;
                        SingleFile = settings.SingleFile;
                        SearchFilter = settings.SearchFilter;
                    }

                    // Only keys the mapping already produced get values; saved parameters whose
                    // key is gone are dropped. Example: Keys {A, B} and saved {A=1, C=3} give A=1,
                    // B unchanged, C ignored.
                    if (Keys != null && settings.Parameters != null)
                    {
                        foreach (KeyValue kv in settings.Parameters)
                        {
                            if (Keys.Count(k => k.Key == kv.Key) > 0)
                            {
                                Keys.First(k => k.Key == kv.Key).Value = kv.Value;
                            }
                        }
                    }
                    

                }
                else
                {
                    // With null or a value of another type, the first batch is selected, which
                    // again prefills from its mapping.
                    if (Batches.Count > 0)
                    {
                        SelectedBatch = Batches[0];
                    }
                }
            }
        }

        /// <summary>
        /// The settings type this view model produces from Item and accepts back into it.
        /// </summary>
        public Type ItemType
        {
            get
            {
                return typeof(BatchAutoProcessSettings);
            }
        }

        /// <summary>
        /// Always returns a fixed resource string; assigned values are ignored.
        /// </summary>
        public string Name
        {
            get
            {
                return Resources.Link_AutoBatch_Setup;
            }
            set
            {
            }
        }

        /// <summary>
        /// Publishes the OpenPopupWindow event with this view model as its payload.
        /// </summary>
        public void Show()
        {
            if (this != null)
            {
                _EventAggregator.GetEvent<PriraVik.Client.Infrastructure.Events.OpenPopupWindow>().Publish(this);
            }
        }

        /// <summary>
        /// Matches the ItemType that SaveCommand stamps on the saved sub-item.
        /// </summary>
        public SubItemType SubItemType
        {
            get
            {
                return SubItemType.Action;
            }
        }

        /// <summary>
        /// This and the following simple properties store the value and raise PropertyChanged under
        /// their own name on every assignment, with no equality check.
        /// </summary>
        public bool SingleFile
        {
            get
            {
                return _SingleFile;
            }
            set
            {
                _SingleFile = value;
                OnPropertyChanged("SingleFile");
            }
        }

        public bool Directory
        {
            get
            {
                return _Directory;
            }
            set
            {
                _Directory = value;
                OnPropertyChanged("Directory");
            }
        }

        public string OutputFolderName
        {
            get
            {
                return _OutputFolderName;
            }
            set
            {
                _OutputFolderName = value;
                OnPropertyChanged("OutputFolderName");
            }
        }

        public string FolderName
        {
            get
            {
                return _FolderName;
            }
            set
            {
                _FolderName = value;
                OnPropertyChanged("FolderName");
            }
        }

        public string DefaultFileName
        {
            get
            {
                return _DefaultFileName;
            }
            set
            {
                _DefaultFileName = value;
                OnPropertyChanged("DefaultFileName");
            }
        }

        public bool FileEnabled
        {
            get
            {
                return _FileEnabled;
            }
            set
            {
                _FileEnabled = value;
                OnPropertyChanged("FileEnabled");
            }
        }

        public string SearchFilter
        {
            get
            {
                return _SearchFilter;
            }
            set
            {
                _SearchFilter = value;
                OnPropertyChanged("SearchFilter");
            }
        }



        private ObservableCollection<BatchItem> _Batches;
        /// <summary>
        /// The setter replaces the whole collection; LoadBatches reuses and clears the existing
        /// one.
        /// </summary>
        public ObservableCollection<BatchItem> Batches
        {
            get
            {
                return _Batches;
            }
            set
            {
                _Batches = value;
                OnPropertyChanged("Batches");
            }
        }

        private BatchItem _SelectedBatch;
        /// <summary>
        /// For a non-null batch, clears Keys, turns file mode off, loads the mapping by the batch's
        /// DatabaseID and then takes one of three paths. Simple file format: single-file mode with
        /// derived folders and a filter. File-import provider: file mode with the provider's
        /// default file and filter. Any other provider: one key per parameter name. A null value is
        /// only stored and announced.
        /// </summary>
        public BatchItem SelectedBatch
        {
            get
            {
                return _SelectedBatch;
            }
            set
            {
                _SelectedBatch = value;
                OnPropertyChanged("SelectedBatch");
                if (value != null)
                {
                    Keys.Clear();
                    FileEnabled = false;

                    IIntegrationMappingProvider _MappingProvider = _Container.Resolve<IIntegrationMappingProvider>();
                    IProviderSourceProvider _ProviderSourceProvider = _Container.Resolve<IProviderSourceProvider>();
                    _Mapping = _MappingProvider.Get(value.DatabaseID);

                    // Clears the previous batch's paths so nothing stale survives when the new
                    // mapping supplies none.
                    DefaultFileName = "";
                    FolderName = "";
                    OutputFolderName = "";
                    SingleFile = false;

                    if (_Mapping.SimpleFileFormat.Enabled)
                    {
                        FileEnabled = true;
                        SingleFile = true;
                        DefaultFileName = _Mapping.SimpleFileFormat.DefaultFileName;
                        // Example: "C:\Ship\in.csv" gives FolderName "C:\Ship\" and
                        // OutputFolderName "C:\Ship\Processed\". For "C:\in.csv", the root "C:\"
                        // plus "\Processed\" collapses from "C:\\Processed\" to "C:\Processed\".
                        if (!String.IsNullOrEmpty(DefaultFileName))
                        {
                            FolderName = System.IO.Path.GetDirectoryName(DefaultFileName) + "\\";
                            OutputFolderName = System.IO.Path.GetDirectoryName(DefaultFileName);
                            OutputFolderName = (OutputFolderName + "\\Processed\\").Replace("\\\\", "\\").Trim();
                        }
                        // Delimited files get the text filter when the name ends in .txt and the
                        // CSV filter otherwise. Other file types get the modern Excel filter for
                        // .xlsx and the legacy one otherwise. The extension check ignores case.
                        if (_Mapping.SimpleFileFormat.FileType == ImportFileType.Delimited)
                        {
                            if (_Mapping.SimpleFileFormat.DefaultFileName.ToUpper().EndsWith(".TXT"))
                            {
                                _FileFilter = Resources.Link_FileFormat_Text;
                            }
                            else
                            {
                                _FileFilter = Resources.Link_FileFormat_CSV;
                            }
                        }
                        else
                        {
                            if (_Mapping.SimpleFileFormat.DefaultFileName.ToUpper().EndsWith(".XLSX"))
                            {
                                _FileFilter = Resources.Link_FileFormat_Excel;
                            }
                            else
                            {
                                _FileFilter = Resources.Link_FileFormat_ExcelLegacy;
                            }
                        }
                    }
                    else
                    {
                        // If the provider source has no id, no branch runs: file mode stays off
                        // and there are no keys.
                        if (_Mapping.ProviderSource.DatabaseID.HasValue)
                        {
                            // Replaces the mapping's provider source reference with the full
                            // record loaded by id.
                            _Mapping.ProviderSource = _ProviderSourceProvider.Get(_Mapping.ProviderSource.DatabaseID.Value);
                                

                            Type ProviderType = GetTypes.ReturnType(_Mapping.ProviderSource.ProviderType);
                            Type[] FoundInterfaces = ProviderType.GetInterfaces();

                            // File mode is chosen only when the provider type implements
                            // IFileImportDataSource; any other provider falls through to the
                            // parameter keys.
                            if (FoundInterfaces.Contains(typeof(IFileImportDataSource)))
                            {
                                IDataSourceProviderService _DataSourceProviderService = _Container.Resolve<IDataSourceProviderService>();
                                PriraVik.BusinessObjects.DataSource DataSource = null;
                                // The registered data source whose provider type has the same full
                                // name is used; if several match, the last one wins.
                                foreach (PriraVik.BusinessObjects.DataSource Provider in _DataSourceProviderService.DataSourceProviders)
                                {
                                    if (Provider.ProviderType.FullName == ProviderType.FullName)
                                    {
                                        DataSource = Provider;
                                    }
                                }

                                // This exception leaves the setter. When the selection comes from
                                // LoadBatches, LoadBatches' own catch absorbs it.
                                if (DataSource == null) throw new Exception("Integration unable to resolve the data provider needed by the mapping.  Please ensure the library is loaded into the framework.");
                                IDataSource DataSourceProvider = (IDataSource)_Container.Resolve(DataSource.ProviderType);
                                DataSourceProvider.Provider = _Mapping.ProviderSource;
                                IFileImportDataSource FileDataSource = (IFileImportDataSource)DataSourceProvider;
                                FileEnabled = true;

                                // If reading the default file or filter fails, file mode stays on
                                // with the empty file name and the earlier filter.
                                try
                                {
                                    DefaultFileName = FileDataSource.DefaultFile;
                                    _FileFilter = FileDataSource.FileFilter;
                                }
                                catch
                                {
                                    // do nothing
                                }
                            }
                            else
                            {
                                Keys.Clear();

                                // Each parameter name becomes a key with no value; Item's setter
                                // later fills in saved values by name.
                                if (_Mapping.DataSourceRelationships != null && _Mapping.DataSourceRelationships.ParameterizedStrings != null && _Mapping.DataSourceRelationships.ParameterizedStrings.Parameters != null)
                                {
                                    foreach (string key in _Mapping.DataSourceRelationships.ParameterizedStrings.Parameters)
                                    {
                                        Keys.Add(new KeyValue { Key = key });
                                    }
                                }

                                OnPropertyChanged("KeysVisible");
                            }
                        }	
                    }                  
                }
            }

            
        }

        private RelayCommand _SelectFileCommand;
        /// <summary>
        /// Opens a file dialog seeded with the current file name and filter; only a confirmed
        /// choice replaces DefaultFileName.
        /// </summary>
        public ICommand SelectFileCommand
        {
            get
            {
                if (_SelectFileCommand == null)
                {
                    _SelectFileCommand = new RelayCommand(param =>
                    {

                        var fileDialog = new OpenFileDialog();
                        fileDialog.Title = "Select batch file";
                        fileDialog.FileName = DefaultFileName;
                        fileDialog.Filter = _FileFilter;

                        bool? userClickedOK = fileDialog.ShowDialog();
                        if (userClickedOK.HasValue && userClickedOK.Value)
                        {
                            DefaultFileName = fileDialog.FileName;
                        }
                    }, param => true);
                }
                return _SelectFileCommand;
            }
        }

        private RelayCommand _SelectFolderCommand;
        public ICommand SelectFolderCommand
        {
            get
            {
                if (_SelectFolderCommand == null)
                {
                    _SelectFolderCommand = new RelayCommand(param =>
                    {
                        // Because && binds tighter than ||, the folder is taken from
                        // DefaultFileName's directory when FolderName is null, or when it is blank
                        // and a file name exists.
                        if (FolderName == null || FolderName.Trim() == "" && !String.IsNullOrEmpty(DefaultFileName)) FolderName = System.IO.Path.GetDirectoryName(DefaultFileName);

                        // The cleaned name is written back to FolderName before the dialog opens,
                        // so it changes even if the dialog is cancelled.
                        FolderName = String.IsNullOrEmpty(FolderName)? "" : FolderName.Replace("\\\\", "\\").Trim();
                        string initialFolder = FolderName;
                        string title = "Select Folder";
                        OpenFolder folder = new OpenFolder
                        {
                            Title = title,
                            CreateFolderAllowed = true,
                            RootFolder = Environment.SpecialFolder.MyComputer,
                            SelectedFolder = initialFolder
                        };
                        IOpenFolderDialogService svc = _Container.Resolve<IOpenFolderDialogService>();
                        // The dialog service fills the folder object passed by ref; its result is
                        // used only when FolderSelected is true.
                        svc.GetSelectedFolder(ref folder);
                        if (folder.FolderSelected)
                        {
                            FolderName = folder.SelectedFolder;
                        }
                    }, param => true);
                }
                return _SelectFolderCommand;
            }
        }

        private RelayCommand _SelectOutputCommand;
        public ICommand SelectOutputCommand
        {
            get
            {
                if (_SelectOutputCommand == null)
                {
                    _SelectOutputCommand = new RelayCommand(param =>
                    {
                        // & also binds tighter than ||, giving the same grouping as in
                        // SelectFolderCommand. This command can change FolderName as a side
                        // effect.
                        if (FolderName == null || FolderName.Trim() == "" & !String.IsNullOrEmpty(DefaultFileName)) FolderName = System.IO.Path.GetDirectoryName(DefaultFileName);
                        if (String.IsNullOrEmpty(FolderName)) FolderName = "C:\\Temp";
                        // A blank output folder defaults to a Processed subfolder. Example:
                        // FolderName "C:\Ship\" gives "C:\Ship\\Processed\", which the next line
                        // collapses to "C:\Ship\Processed\".
                        if (OutputFolderName == null || OutputFolderName.Trim() == "") OutputFolderName = FolderName + "\\Processed\\";
                        OutputFolderName = OutputFolderName.Replace("\\\\", "\\").Trim();

                        string initialFolder = OutputFolderName;
                        string title = "Select Output Folder";
                        OpenFolder folder = new OpenFolder
                        {
                            Title = title,
                            CreateFolderAllowed = true,
                            RootFolder = Environment.SpecialFolder.MyComputer,
                            SelectedFolder = initialFolder
                        };
                        IOpenFolderDialogService svc = _Container.Resolve<IOpenFolderDialogService>();
                        svc.GetSelectedFolder(ref folder);
                        if (folder.FolderSelected)
                        {
                            OutputFolderName = folder.SelectedFolder;
                        }

                    }, param => true);
                }
                return _SelectOutputCommand;
            }
        }



        #endregion

        #region === Methods ===

        /// <summary>
        /// Rebuilds Batches from the wizard engine. Each wizard registered for the shipping batch
        /// import type contributes one BatchItem per batch mapping: the mapping key becomes
        /// DatabaseID, the value becomes TypeGUID and the wizard id becomes ParentID. The items are
        /// sorted by description and the first is selected. Exceptions are swallowed: the inner
        /// catch keeps items gathered so far, the outer catch leaves Batches as far as it got.
        /// </summary>
        private void LoadBatches()
        {
            try
            {
                if (Batches == null) Batches = new ObservableCollection<BatchItem>();
                Batches.Clear();

                List<PriraVik.Client.Infrastructure.Integration.IntegrationServiceItem> converters = new List<PriraVik.Client.Infrastructure.Integration.IntegrationServiceItem>();
                var et = _Container.Resolve<IIntegrationService>();
                if (et != null)
                {
                    // Only integration services with a Batch process type are kept; they are used
                    // to add descriptions to the batch names.
                    foreach (PriraVik.Client.Infrastructure.Integration.IntegrationServiceItem i in et.IntegrationItems)
                    {
                        if (i.ProcessType == IntegrationProcessType.Batch) converters.Add(i);
                    }
                }


                string rawFileGUID = System.Guid.NewGuid().ToString();
                IIntegrationWizardEngine wizardEngine = _Container.Resolve<IIntegrationWizardEngine>();
                List<BatchItem> batchCollection = new List<BatchItem>();
                try
                {
                    if (wizardEngine != null)
                    {
                        List<string> validGUIDList = new List<string>();
                        List<string> returnList = new List<string>();
                        validGUIDList.Add("PELVAVIO_Shipping_BatchImport");

                        List<PriraVik.Client.Infrastructure.Integration.IntegrationWizardItem> items = wizardEngine.GetWizardBatches(validGUIDList);
                        if (items != null)
                        {
                            foreach (PriraVik.Client.Infrastructure.Integration.IntegrationWizardItem wizard in items)
                            {
                                foreach (KeyValuePair<int, string> item in wizard.BatchMappings)
                                {

                                    BatchItem newItem = new BatchItem();
                                    // Assumes each returned wizard has a DatabaseID; a null id
                                    // throws and ends the inner try.
                                    newItem.ParentID = wizard.DatabaseID.Value;
                                    newItem.DatabaseID = item.Key;
                                    newItem.TypeGUID = item.Value;
                                    newItem.Description = wizard.Name;
                                    // Example: wizard "Carrier Import" with a matching converter
                                    // described as "CSV" gives the description "Carrier Import
                                    // CSV".
                                    if (converters.Count(l => l.IntegrationGUID == item.Value) > 0)
                                    {
                                        PriraVik.Client.Infrastructure.Integration.IntegrationServiceItem localConverter = converters.FirstOrDefault(l => l.IntegrationGUID == item.Value);
                                        newItem.Description = wizard.Name + " " + localConverter.Description;
                                    }
                                    if (!returnList.Contains(item.Value)) batchCollection.Add(newItem);
                                }
                            }
                        }

                    }
                }
                catch (Exception e)
                {
                    string error = e.Message.ToString();
                }
                
                // Items are added to Batches sorted by description.
                foreach (BatchItem item in batchCollection.OrderBy(k=>k.Description))
                {
                    Batches.Add(item);
                }
                if (Batches.Count > 0)
                {
                    // Selecting the first batch runs the SelectedBatch setter, which loads its
                    // mapping and prefills the fields.
                    SelectedBatch = Batches[0];
                }
            }
            catch (Exception e)
            {
                string message = e.Message.ToString();
            }
        }

        #endregion




    }
}
