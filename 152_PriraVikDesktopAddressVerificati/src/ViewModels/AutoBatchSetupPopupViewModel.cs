/*
 * Drives a popup where the user sets up an automatic address-checker batch action as a sub-item of
 * an integration wizard event. The constructor starts loading the available batches
 * asynchronously. Choosing a batch reads its integration mapping and decides whether the action is
 * file based (a single default file, or a watch folder plus an output folder) or parameter based
 * (a list of keys to fill in). The Item property converts between these editable fields and a
 * BatchAutoProcessSettings object in both directions, and SaveCommand validates the fields, wraps
 * Item in a WizardEventSubItem, inserts or updates it, and publishes saved events. EventParentID,
 * and DatabaseID for an existing sub-item, are expected to be set before saving.
 */
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.DataSource;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.ActivityItems;
using PriraVik.Client.Infrastructure.Integration;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.Client.Infrastructure.IntegrationWizard.DataProviders;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.AddressVerification.Batch.AsyncOperations;
using PriraVik.Integration.Business;
using PriraVik.Integration.Business.DataProviders;
using Microsoft.Practices.Prism.Events;
using Unity;
using Microsoft.Win32;
using Prop = Microsoft.Practices.Prism.Regions;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.IO;
using PriraVik.Desktop.AddressVerification.Batch.Actions;
using PriraVik.Desktop.AddressVerification.Batch.Models;
using PriraVik.Desktop.AddressVerification.Batch.Utilities;
using PriraVik.Desktop.AddressVerification.Batch.Views;

namespace PriraVik.Desktop.AddressVerification.Batch.ViewModels
{
    public class AutoBatchSetupPopupViewModel : PopupViewModelBase, IAutoBatchSetupPopupViewModel, ISubItemControl
    {
        
        #region Private Attributes
        /// <summary>
        /// Used to publish the message, popup and saved events from every command.
        /// </summary>
        private IEventAggregator _EventAggregator;
        /// <summary>
        /// Container from which every provider, dialog service and async operation is resolved when
        /// it is needed.
        /// </summary>
        private IUnityContainer _Container;
        private ILogger _Logger;
        private PriraVik.Client.Infrastructure.Services.IUserSecurityPermissions _SecurityRegistry;
        private bool _FileEnabled = false;
        private int? _MaxRecordCount;
        /// <summary>
        /// Filter for the open-file dialog. This default lists text files first, and SelectedBatch
        /// replaces it with a filter that suits the mapping's file type.
        /// </summary>
        private string _FileFilter = "Text Files (*.txt)|*.txt|Comma Separated Values (*.csv)|*.csv|All Files (*.*)|*.*";
        private string _DefaultFileName = "";
        private string _FolderName  = "";
        private string _OutputFolderName  = "";
        /// <summary>
        /// When set, Save updates the existing sub-item with this ID instead of inserting a new
        /// one.
        /// </summary>
        private int? _DatabaseID;
        /// <summary>
        /// Wizard event the sub-item belongs to. Save reads its Value, so it must be set before
        /// saving.
        /// </summary>
        private int? _EventParentID;
        private ObservableCollection<KeyValue> _Keys;
        private PriraVik.Client.Infrastructure.RelayCommand _SaveCommand;
        private PriraVik.Client.Infrastructure.RelayCommand _CancelCommand;
        private bool _Directory;
        private bool _SingleFile;
        /// <summary>
        /// Mapping of the currently selected batch, reloaded each time SelectedBatch is set to a
        /// batch.
        /// </summary>
        private IntegrationChildMapping _Mapping;
        private BatchItem _SelectedBatch;
        private ObservableCollection<BatchItem> _Batches;
        private PriraVik.Client.Infrastructure.RelayCommand _SelectFileCommand;
        private PriraVik.Client.Infrastructure.RelayCommand _SelectFolderCommand;
        private PriraVik.Client.Infrastructure.RelayCommand _SelectOutputCommand;
       
        #endregion
        
        #region Constructor
        /// <summary>
        /// The base receives the window title, caption, a key string and an initial closed state,
        /// so the popup stays hidden until Show publishes it.
        /// </summary>
        public AutoBatchSetupPopupViewModel(IAutoBatchSetupPopupView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, PriraVik.Client.Infrastructure.Services.IUserSecurityPermissions securityRegistry)
            : base(view, container, "Auto Process Address Checker Batch", "Batch Address Checker", "LinkAVIntegrationsAutoProcessBatch", PopupWindowState.Closed)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;

            // Keys must exist before LoadBatches runs, because selecting a batch calls
            // Keys.Clear() in the SelectedBatch setter.
            Keys = new ObservableCollection<KeyValue>();
            // LoadBatches is async void, so the constructor goes on without waiting; Batches and
            // SelectedBatch are assigned when the load finishes.
            this.LoadBatches();
            // Default cap on displayed records for a new action; the Item setter overwrites it
            // when stored settings are loaded.
            MaxRecordCount = 20;
            Batches = new ObservableCollection<BatchItem>();
            
            
        }
        #endregion

        #region Public Properties
        public int? MaxRecordCount
        {
            get
            {
                return _MaxRecordCount;
            }
            set
            {
                _MaxRecordCount = value;
                OnPropertyChanged("MaxRecordCount");
            }
        }
        /// <summary>
        /// Null means the sub-item has not been stored yet, and Save inserts it.
        /// </summary>
        public int? DatabaseID
        {
            get { return _DatabaseID; }
            set { _DatabaseID = value; }
        }
        public int? EventParentID
        {
            get { return _EventParentID; }
            set { _EventParentID = value; }
        }
        /// <summary>
        /// Replacing the collection moves the CollectionChanged handler from the old instance to
        /// the new one, so KeysVisible keeps being raised for whichever collection is current.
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
                    _Keys.CollectionChanged -= new System.Collections.Specialized.NotifyCollectionChangedEventHandler(_Keys_CollectionChanged);
                }

                _Keys = value;
                OnPropertyChanged("Keys");

                if (_Keys != null)
                {
                    _Keys.CollectionChanged += new System.Collections.Specialized.NotifyCollectionChangedEventHandler(_Keys_CollectionChanged);
                }
            }
        }

        /// <summary>
        /// KeysVisible is computed from the collection, so its change has to be announced whenever
        /// keys are added, removed or cleared.
        /// </summary>
        void _Keys_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            OnPropertyChanged("KeysVisible");
        }

        /// <summary>
        /// True only when there is at least one key to show; parameter-based batches fill Keys in
        /// SelectedBatch, and file-based ones leave it empty.
        /// </summary>
        public bool KeysVisible
        {
            get
            {
                if (Keys == null) return false;
                else if (Keys.Count < 1) return false;
                else return true;
            }
        }
        public ICommand SaveCommand
        {
            get
            {
                // The command is created on first access and the same instance is returned
                // afterwards.
                _SaveCommand = _SaveCommand ??
                                       new RelayCommand(param =>
                                       {
                                           // Paths are normalized before validation: nulls become
                                           // empty, whitespace is trimmed, and a non-empty folder
                                           // gets a trailing backslash that CollapseSeparators
                                           // reduces if it was doubled. So "C:\Out" and "C:\Out\"
                                           // both end as "C:\Out\", while an empty value stays
                                           // empty.
                                           if (OutputFolderName == null) OutputFolderName = "";
                                           if (FolderName == null) FolderName = "";
                                           OutputFolderName = OutputFolderName.Trim();
                                           FolderName = FolderName.Trim();
                                           DefaultFileName = DefaultFileName.Trim();
                                           if (!string.IsNullOrEmpty(OutputFolderName))
                                           {
                                               OutputFolderName += "\\";
                                           }
                                           if (!string.IsNullOrEmpty(FolderName))
                                           {
                                               FolderName += "\\";
                                           }
                                           FolderName = CollapseSeparators(FolderName);
                                           OutputFolderName = CollapseSeparators(OutputFolderName);

                                           // ValidationErrors is read once here. Any non-empty
                                           // text is shown in a Save Error message, and the popup
                                           // stays open with nothing stored.
                                           if (ValidationErrors.Length > 0)
                                           {
                                               Message msg = new Message();
                                               msg.Title = "Save Error";
                                               msg.MessageContents = ValidationErrors;
                                               _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(msg);
                                           }
                                           else
                                           {
                                               // Item is read while building the sub-item, so the
                                               // current fields are converted to
                                               // BatchAutoProcessSettings at this point.
                                               IIntegrationWizardEventProvider seventprovider = _Container.Resolve<IIntegrationWizardEventProvider>();
                                               IIntegrationWizardEventSubItemProvider ssubitemprovider = _Container.Resolve<IIntegrationWizardEventSubItemProvider>();
                                               WizardEventSubItem subitem = new WizardEventSubItem();
                                               subitem.ItemType = SubItemType.Action;
                                               subitem.Item = this.Item;
                                               subitem.Name = "Auto Process Address Checker";
                                               // Value throws if EventParentID was never set.
                                               subitem.EventID = _EventParentID.Value;
                                               // Existing sub-items are updated by ID and new ones
                                               // are inserted; the ID returned by Insert is not
                                               // written back into DatabaseID.
                                               if (_DatabaseID.HasValue)
                                               {
                                                   subitem.DatabaseID = _DatabaseID.Value;
                                                   ssubitemprovider.Update(subitem);
                                               }
                                               else
                                               {
                                                   int result = ssubitemprovider.Insert(subitem);
                                               }
                                               // Listeners receive the sub-item ID, or -1 after an
                                               // insert, because DatabaseID is still null then.
                                               if (DatabaseID.HasValue)
                                               {
                                                   _EventAggregator.GetEvent<ActionItemSavedEvent>()
                                                                                .Publish(this.DatabaseID.Value);
                                                   _EventAggregator.GetEvent<LogicItemSavedEvent>()
                                                                                   .Publish(this.DatabaseID.Value);
                                               }
                                               else
                                               {
                                                   _EventAggregator.GetEvent<ActionItemSavedEvent>()
                                                                                 .Publish(-1);
                                                   _EventAggregator.GetEvent<LogicItemSavedEvent>()
                                                                                   .Publish(-1);
                                               }

                                               // Closing the window is the last step and is reached
                                               // only when validation found no errors.
                                               this.WindowState = PopupWindowState.Closed;
                                           }
                                       },
                                       param => true);
                return _SaveCommand;
            }
        }

        /// <summary>
        /// Builds one newline-separated message per failed check, and an empty string means the
        /// fields are valid. The path checks apply only when the selected batch is file based.
        /// </summary>
        public string ValidationErrors
        {
            get
            {
                string errors = "";
                if (SelectedBatch == null)
                    errors = errors + "Please select batch to process." + System.Environment.NewLine;
                if (FileEnabled)
                {
                    // In single-file mode the default file must exist; otherwise the watch folder
                    // must exist.
                    if (SingleFile)
                    {
                        if (!System.IO.File.Exists(DefaultFileName))
                            errors = errors + "Default file is empty or does not exist." + System.Environment.NewLine;
                    }
                    else
                    {
                        if (!System.IO.Directory.Exists(FolderName))
                            errors = errors + "Watch folder is empty or does not exist." + System.Environment.NewLine;
                    }
                    if (OutputFolderName == null || OutputFolderName.Trim() == "")
                        errors = errors + "Output folder is empty." + System.Environment.NewLine;
                    else
                    {
                        // Reading this property has a side effect: a missing output folder is
                        // created here. Any failure is ignored, so the existence check below
                        // reports it instead.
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

                    // Runs after the creation attempt, so it reports only folders that are still
                    // missing.
                    if (!System.IO.Directory.Exists(OutputFolderName))
                        errors = errors + "Output folder does not exist." + System.Environment.NewLine;
                }

                return errors;
            }
        }

        /// <summary>
        /// Closes without restoring anything; edits made to the bound properties stay on this
        /// instance.
        /// </summary>
        public ICommand CancelCommand
        {
            get
            {
                _CancelCommand = _CancelCommand ??
                                       new RelayCommand(param =>
                                       {
                                           this.WindowState = PopupWindowState.Closed;
                                       },
                                       param => true);

                return _CancelCommand;

            }

        }

        /// <summary>
        /// The getter converts the current fields into settings. It reads SelectedBatch.DatabaseID,
        /// so a batch must be selected, which Save's validation requires.
        /// </summary>
        public object Item
        {
            get
            {
                PriraVik.Desktop.AddressVerification.Batch.Actions.BatchAutoProcessSettings settings = new PriraVik.Desktop.AddressVerification.Batch.Actions.BatchAutoProcessSettings();
                settings.BatchID = SelectedBatch.DatabaseID;
                // A null cap is stored as 10000000 records.
                if(MaxRecordCount.HasValue)
                settings.MaxDisplayedRecordCount = MaxRecordCount.Value;
                else
                settings.MaxDisplayedRecordCount = 10000000;
                // For file-based batches only one of DefaultFileName and WatchFolder is filled,
                // depending on SingleFile. Batches that are not file based clear all three paths.
                if (FileEnabled)
                {
                    if(SingleFile)
                        settings.DefaultFileName = DefaultFileName;
                    else
                        settings.WatchFolder = FolderName;
                    settings.OutputFolder = OutputFolderName;
                    settings.FileBasedBatch = true;
                }
                else
                {
                    settings.DefaultFileName = "";
                    settings.WatchFolder = "";
                    settings.OutputFolder = "";
                    settings.FileBasedBatch = false;
                }
                // A fresh integration instance for the batch's parent supplies the mapping type
                // GUID that is stored as UniqueID.
                IIntegrationWizardEngine engine = _Container.Resolve<IIntegrationWizardEngine>().GetNewIntegrationInstance(SelectedBatch.ParentID);
                settings.UniqueID = engine.ImportMappingTypeGUID;
                settings.ParentID = SelectedBatch.ParentID;
                if (Keys != null)
                {
                    // The key values the user entered are copied into the settings' parameter
                    // list.
                    foreach (KeyValue kvp in Keys)
                    {
                        settings.Parameters.Add(kvp);
                    }
                }

                return settings;
            }
            set
            {
                // The setter restores a stored action. The matching batch is selected first
                // because the SelectedBatch setter resets the paths and rebuilds Keys, and the
                // stored values below are then written over those defaults.
                if (value != null && value is PriraVik.Desktop.AddressVerification.Batch.Actions.BatchAutoProcessSettings)
                {
                    PriraVik.Desktop.AddressVerification.Batch.Actions.BatchAutoProcessSettings settings = (PriraVik.Desktop.AddressVerification.Batch.Actions.BatchAutoProcessSettings)value;
                    // Matches against whatever Batches holds at this moment. With duplicate IDs
                    // the last match wins, and with no match the current selection is kept.
                    foreach(PriraVik.Desktop.AddressVerification.Batch.Models.BatchItem batch in Batches)
                    {
                        if(batch.DatabaseID == settings.BatchID )
                        {
                            SelectedBatch = batch;
                        }
                        
                    }
                    // The stored cap is applied as it is, including the 10000000 that the getter
                    // writes for a null cap.
                    this.MaxRecordCount = settings.MaxDisplayedRecordCount;
                    // For settings that are not file based, the paths keep the defaults set by the
                    // batch selection.
                    if (settings.FileBasedBatch)
                    {
                        FileEnabled = true;
                        DefaultFileName = settings.DefaultFileName;
                        OutputFolderName = settings.OutputFolder;
                        FolderName = settings.WatchFolder;
                    }
                    // Only keys that the selected batch's mapping already defines receive stored
                    // values; stored keys that the mapping no longer has are dropped.
                    if (Keys != null && settings.Parameters != null)
                    {
                        foreach (KeyValue kvp in settings.Parameters)
                        {
                            if (Keys.Count(k => k.Key == kvp.Key) > 0)
                            {
                                Keys.First(k => k.Key == kvp.Key).Value = kvp.Value;
                            }
                        }
                    }
                }
                else
                {
                    // A null or other value selects the first loaded batch, if there is one, as
                    // the starting point for a new action.
                    if (Batches.Count > 0)
                    {
                        this.SelectedBatch = Batches[0];
                    }
                }
            }
        }
        public Type ItemType
        {
            get { return typeof(PriraVik.Desktop.AddressVerification.Batch.Actions.BatchAutoProcessSettings); }
        }
        /// <summary>
        /// The setter ignores assignments, so the name stays fixed.
        /// </summary>
        public string Name
        {
            get
            {
                return "Auto Process Address Checker Batch";
            }
            set
            {
                
            }
        }
        /// <summary>
        /// Publishing the OpenPopupWindow event with this view model is what shows the popup.
        /// </summary>
        public void Show()
        {
            if (this != null)
            {
              _EventAggregator.GetEvent<OpenPopupWindow>().Publish(this);
            }
        }
        public SubItemType SubItemType
        {
            get { return SubItemType.Action; }
        }

        public bool SingleFile
        {
            get { return _SingleFile; }
            set { _SingleFile = value; OnPropertyChanged("SingleFile"); }
        }

        public bool Directory
        {
            get { return _Directory; }
            set { _Directory = value; OnPropertyChanged("Directory");}
        }
        public string OutputFolderName
        {
            get { return _OutputFolderName; }
            set { _OutputFolderName = value; OnPropertyChanged("OutputFolderName");}
        }
        public string FolderName
        {
            get { return _FolderName; }
            set { _FolderName = value; OnPropertyChanged("FolderName"); }
        }
        public string DefaultFileName
        {
            get { return _DefaultFileName; }
            set { _DefaultFileName = value; OnPropertyChanged("DefaultFileName"); }
        }
        public bool FileEnabled
        {
            get { return _FileEnabled; }
            set { _FileEnabled = value; OnPropertyChanged("FileEnabled"); }
        }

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

        /// <summary>
        /// Setting a non-null batch resets the form and reloads it from that batch's mapping, so
        /// any earlier file paths, filter and keys are discarded. Setting null only updates the
        /// property.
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
                    IIntegrationMappingProvider iProvider = _Container.Resolve<IIntegrationMappingProvider>();
                    IProviderSourceProvider spProvider = _Container.Resolve<IProviderSourceProvider>();
                    _Mapping = iProvider.Get(value.DatabaseID);
                    DefaultFileName = "";
                    FolderName = "";
                    OutputFolderName = "";
                    SingleFile = false;
                    // Simple file format mappings use single-file mode, with paths derived from
                    // the default file. For "C:\Data\in.csv" the folder becomes "C:\Data\" and the
                    // output folder "C:\Data\Processed\". For "C:\in.csv" the directory is "C:\",
                    // so "C:\\Processed\" is collapsed to "C:\Processed\" by the Replace.
                    if (_Mapping.SimpleFileFormat.Enabled)
                    {
                        FileEnabled = true;
                        SingleFile = true;
                        DefaultFileName = _Mapping.SimpleFileFormat.DefaultFileName;
                        FolderName = System.IO.Path.GetDirectoryName(DefaultFileName) + "\\";
                        OutputFolderName = System.IO.Path.GetDirectoryName(DefaultFileName);
                        OutputFolderName = (OutputFolderName + "\\Processed\\").Replace(@"\\", @"\").Trim();
                        // The filter entry that matches the default file's extension comes first,
                        // so the dialog opens on it. A .txt file puts text first and other
                        // delimited files put CSV first; .xlsx puts the newer Excel format first,
                        // and any other extension puts the legacy one first.
                        if (_Mapping.SimpleFileFormat.FileType == ImportFileType.Delimited)
                        {
                            if (_Mapping.SimpleFileFormat.DefaultFileName.ToUpper().EndsWith(".TXT"))
                            {
                                _FileFilter = "Text Files (*.txt)|*.txt|Comma Separated Values (*.csv)|*.csv|All Files (*.*)|*.*";
                            }
                            else
                            {
                                _FileFilter = "Comma Separated Values (*.csv)|*.csv|Text Files (*.txt)|*.txt|All Files (*.*)|*.*";
                            }
                        }
                        else
                        {
                            if (_Mapping.SimpleFileFormat.DefaultFileName.ToUpper().EndsWith(".XLSX"))
                            {
                                _FileFilter = "Excel File 2010+ (*.xlsx)|*.xlsx|Excel Legacy (*.xls)|*.xls|All Files (*.*)|*.*";
                            }
                            else
                            {
                                _FileFilter = "Excel Legacy (*.xls)|*.xls|Excel File 2010+ (*.xlsx)|*.xlsx|All Files (*.*)|*.*";
                            }
                        }
                    }
                    else
                    {
                        // The mapping's provider source is reloaded by ID so that its concrete
                        // type can be tested.
                        if (_Mapping.ProviderSource.DatabaseID.HasValue)
                        {
                            _Mapping.ProviderSource = spProvider.Get(_Mapping.ProviderSource.DatabaseID.Value);
                            // A file import source turns on file mode with its own default file
                            // and filter. SingleFile stays false, so validation checks FolderName
                            // as a watch folder.
                            if (_Mapping.ProviderSource is IFileImportDataSource)
                            {
                                IFileImportDataSource psource = (IFileImportDataSource)_Mapping.ProviderSource;
                                FileEnabled = true;
                                DefaultFileName = psource.DefaultFile;
                                _FileFilter = psource.FileFilter;
                            }
                            else
                            {
                                // Other sources become parameter based: one KeyValue with no value
                                // is added per parameter name from the mapping's parameterized
                                // strings, and nothing is added if any level of that chain is
                                // null.
                                Keys.Clear();
                                if (_Mapping.DataSourceRelationships != null &&
                                    _Mapping.DataSourceRelationships.ParameterizedStrings != null &&
                                    _Mapping.DataSourceRelationships.ParameterizedStrings.Parameters != null)
                                {
                                    foreach (string keyentry in _Mapping.DataSourceRelationships.ParameterizedStrings.Parameters)
                                    {
                                        Keys.Add(new KeyValue() { Key = keyentry });
                                    }
                                }
                                OnPropertyChanged("KeysVisible");
                            }
                        } 
                    }
                }
            }
        }

        /// <summary>
        /// Opens a file dialog seeded with the current default file and the filter chosen for the
        /// batch. DefaultFileName changes only when the user confirms.
        /// </summary>
        public ICommand SelectFileCommand
        {
            get
            {
                _SelectFileCommand = _SelectFileCommand ??
                                       new RelayCommand(param =>
                                       {

                                           OpenFileDialog ofd = new OpenFileDialog();
                                           ofd.Title = "Select batch file";
                                           ofd.FileName = DefaultFileName ;
                                           ofd.Filter = _FileFilter;
                                           bool? result = ofd.ShowDialog();
                                           if (result.HasValue && result.Value)
                                           {
                                               DefaultFileName = ofd.FileName;
                                           }

                                       },
                                       param => true);
                return _SelectFileCommand;
            }
        }

        public ICommand SelectFolderCommand
        {
            get
            {
                _SelectFolderCommand = _SelectFolderCommand ??
                                       new RelayCommand(param =>
                                       {
                                           // With no watch folder yet, the default file's
                                           // directory is offered as the starting folder.
                                           if(FolderName == null || FolderName.Trim() == "")
                                               FolderName = System.IO.Path.GetDirectoryName(DefaultFileName);
                                           FolderName = CollapseSeparators(FolderName).Trim();
                                           string oldFolder = FolderName;
                                           string title = "Select Folder";
                                           OpenFolder folder = new OpenFolder();
                                           folder.Title = title;
                                           folder.CreateFolderAllowed = true;
                                           folder.RootFolder = Environment.SpecialFolder.MyComputer;
                                           folder.SelectedFolder = oldFolder;
                                           IOpenFolderDialogService dialogService = _Container.Resolve<IOpenFolderDialogService>();
                                           // The dialog service fills the passed OpenFolder in
                                           // place, and FolderSelected tells whether the user
                                           // picked a folder.
                                           dialogService.GetSelectedFolder(ref folder);
                                           if (folder.FolderSelected)
                                           {
                                               FolderName  = folder.SelectedFolder;
                                           }

                                       },
                                       param => true);
                return _SelectFolderCommand;
            }
        }
        public ICommand SelectOutputCommand
        {
            get
            {
                _SelectOutputCommand = _SelectOutputCommand ??
                                       new RelayCommand(param =>
                                       {
                                           // Falls back in two steps: an empty watch folder is
                                           // derived from the default file, then an empty output
                                           // folder becomes a Processed subfolder of it. For
                                           // example "C:\Data\" gives "C:\Data\\Processed\", which
                                           // is collapsed to "C:\Data\Processed\".
                                           if(FolderName == null || FolderName.Trim() == "")
                                               FolderName = System.IO.Path.GetDirectoryName(DefaultFileName);
                                           if(OutputFolderName == null || OutputFolderName.Trim() == "")
                                               OutputFolderName = FolderName + "\\Processed\\";
                                           OutputFolderName = CollapseSeparators(OutputFolderName).Trim();
                                           string oldFolder = OutputFolderName;
                                           string title = "Select Output Folder";
                                           OpenFolder folder = new OpenFolder();
                                           folder.Title = title;
                                           folder.CreateFolderAllowed = true;
                                           folder.RootFolder = Environment.SpecialFolder.MyComputer;
                                           folder.SelectedFolder = oldFolder;
                                           IOpenFolderDialogService dialogService = _Container.Resolve<IOpenFolderDialogService>();
                                           dialogService.GetSelectedFolder(ref folder);
                                           if (folder.FolderSelected)
                                           {
                                               OutputFolderName  = folder.SelectedFolder;
                                           }

                                       },
                                       param => true);
                return _SelectOutputCommand;
            }
        }

        #endregion

        #region Methods
        /// <summary>
        /// Collapses doubled backslashes while keeping a leading network share prefix.
        /// </summary>
        private static string CollapseSeparators(string path)
        {
            // A path that starts with two backslashes keeps both: "\\srv\dir\\" becomes "\" plus
            // "\srv\dir\", which is "\\srv\dir\". Replace makes a single pass over non-overlapping
            // pairs, so four backslashes in a row become two, not one.
            if (path.StartsWith(@"\\"))
                return @"\" + path.Substring(1).Replace(@"\\", @"\");
            return path.Replace(@"\\", @"\");
        }

        /// <summary>
        /// Being async void, this cannot be awaited and its exceptions do not reach the caller.
        /// Failures are caught and only the message text is read, which leaves Batches and
        /// SelectedBatch as they were.
        /// </summary>
        private async void LoadBatches()
        {
            try
            {
                string processID = Guid.NewGuid().ToString();
                
                // The async operation performs the load and exposes both the resulting list and a
                // default selection.
                ILoadBatchesAsyncOperation loadBatchesOper = _Container.Resolve<ILoadBatchesAsyncOperation>();
                await loadBatchesOper.LoadBatches();

                Batches = loadBatchesOper.Batches;
                // Assigning SelectedBatch runs its setter, which loads that batch's mapping and
                // resets the form.
                SelectedBatch = loadBatchesOper.SelectedBatch;
            }
            catch (System.Exception ex)
            {
                string msg = ex.Message.ToString();
            }

        }
        #endregion

        
    }
}
