/*
 * Edits one file-translation record, which pairs one saved import mapping with one saved export
 * mapping and adds a name, an owner and an append-date flag. LoadMapping reads the record and
 * calls LoadImport and LoadExport. Each of these fetches its mapping by the stored ID and builds
 * the description text shown for it, and a loaded import also starts a background load of sample
 * rows into Data. The edit commands open the import or export mapping popups. Saved-mapping events
 * whose DataType matches ImportFileTranslator reload that mapping and save the record on a worker
 * thread. Save inserts the record while DatabaseID is null or below zero and updates it
 * afterwards, and the test command saves before translating a file.
 */
using ImportItem = PriraVik.Desktop.File.Translator.Models.ImportItem;
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using Microsoft.Practices.Prism.Events;
using Unity;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.File.Translator.Views;
using PriraVik.Desktop.File.Translator.Models;
using PriraVik.Desktop.File.Translator.Events;
using PriraVik.Desktop.Export.GUI.Events;
using PriraVik.Desktop.ImportWizard.GUI.Events;
using PriraVik.Desktop.ImportWizard.GUI.ViewModels;
using PriraVik.Desktop.Export.GUI.Services;
using PriraVik.Desktop.ImportWizard.GUI.Services;
using System.ComponentModel;
using PriraVik.DataSourceTranslation.BusinessObjects;
using PriraVik.DataSourceTranslation.BusinessObjects.DataProviders;
using PriraVik.Desktop.File.Translator.Services;
using PriraVik.Desktop.Export.GUI.ViewModels;

namespace PriraVik.Desktop.File.Translator.ViewModels
{
    /// <summary>
    /// EditMappingPopupViewModel
    /// </summary>
    public class EditMappingPopupViewModel : PopupViewModelBase, IEditMappingPopupViewModel
    {
        #region Fields

        /// <summary>
        /// Shared by the constructor's subscriptions, every message popup, the save notification
        /// and the popups opened by the edit commands.
        /// </summary>
        private IEventAggregator _EventAggregator;
        /// <summary>
        /// Used as a service locator: the load services, the translation provider, the translator,
        /// the import service and the other popups' view models are all resolved from it when
        /// needed, not in the constructor.
        /// </summary>
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;

        /// <summary>
        /// _AdditionalKeys
        /// </summary>
        public Dictionary<string, object> AdditionalKeys
        {
            get { return _AdditionalKeys; }
            set { _AdditionalKeys = value; OnPropertyChanged("AdditionalKeys"); }
        }

        /// <summary>
        /// Paired with _ImportMappingDatabaseID and passed as the basic flag to LoadImportMapping
        /// and to the import popup. It becomes true when the record or the saved payload says the
        /// import is simple.
        /// </summary>
        bool _ImportBasicMapping;

        /// <summary>
        /// _Owner
        /// </summary>
        public string Owner
        {
            get { return _Owner; }
            set { _Owner = value; OnPropertyChanged("Owner"); }
        }

        /// <summary>
        /// Holds the sample rows from the last successful LoadSampleData. It is passed as the table
        /// to export when the export popup is opened.
        /// </summary>
        System.Data.DataTable _Data;

        /// <summary>
        /// _SelectedExportItem
        /// </summary>
        ImportItem _SelectedExportItem;

        /// <summary>
        /// _Exports
        /// </summary>
        System.Collections.ObjectModel.ObservableCollection<ImportItem> _Exports;
        /// <summary>
        /// Null means no import mapping has been chosen yet. LoadImport then skips the service call
        /// and leaves _Import null.
        /// </summary>
        int? _ImportMappingDatabaseID;

        /// <summary>
        /// Non-null only after a load succeeds. Save, TestCommand and the sample-data loader all
        /// use this null check to tell whether an import mapping exists.
        /// </summary>
        PriraVik.Desktop.ImportWizard.GUI.Models.ImportMappingModel _Import;

        /// <summary>
        /// Non-null only after LoadExport loads a mapping. Save writes ExportID as null and an
        /// error marker when it is null.
        /// </summary>
        PriraVik.Desktop.Export.GUI.Models.ExportTemplate _Export;

        string _ExportMappingDescription;

        /// <summary>
        /// Null means no export mapping is set. LoadExport then never calls the service, and
        /// _Export stays null.
        /// </summary>
        int? _ExportMappingDatabaseID;
        bool _ExportBasicMapping;

        bool _AppendDate;
        /// <summary>
        /// _AppendDate
        /// </summary>
        public bool AppendDate
        {
            get { return _AppendDate; }
            set { _AppendDate = value; OnPropertyChanged("AppendDate"); }
        }

        /// <summary>
        /// Starts at -1, which Save treats as not yet stored and answers with an insert. The ID
        /// returned by the insert replaces it, so later saves from the same popup become updates.
        /// </summary>
        int? _DatabaseID = -1;
        /// <summary>
        /// _DatabaseID
        /// </summary>
        public int? DatabaseID
        {
            get { return _DatabaseID; }
            set { _DatabaseID = value; OnPropertyChanged("DatabaseID"); }
        }

        /// <summary>
        /// Validate trims this value and cuts it to 40 characters, and the setter raises a property
        /// change each time.
        /// </summary>
        string _Name = "";
        public string Name
        {
            get { return _Name; }
            set { _Name = value; OnPropertyChanged("Name"); }
        }

        /// <summary>
        /// Default owner copied into every saved record unless LoadMapping replaces it with the
        /// stored owner.
        /// </summary>
        string _Owner = "Core";

        /// <summary>
        /// Shown until LoadImport runs. LoadImport replaces it with a failure text before it tries
        /// to load anything.
        /// </summary>
        string _ImportMappingDescription = "Not created.";

        /// <summary>
        /// _ImportMappingDescription
        /// </summary>
        public string ImportMappingDescription
        {
            get { return _ImportMappingDescription; }
            set { _ImportMappingDescription = value; OnPropertyChanged("ImportMappingDescription"); }
        }

        /// <summary>
        /// ExportMappingDescription
        /// </summary>
        public string ExportMappingDescription
        {
            get { return _ExportMappingDescription; }
            set { _ExportMappingDescription = value; OnPropertyChanged("ExportMappingDescription"); }
        }

        Dictionary<string, object> _AdditionalKeys;
        
        #region Commands
        /// <summary>
        /// _SaveCommand
        /// </summary>
        RelayCommand _SaveCommand;

        /// <summary>
        /// _TestCommand
        /// </summary>
        RelayCommand _TestCommand;

        /// <summary>
        /// _EditExportMappingCommand
        /// </summary>
        RelayCommand _EditExportMappingCommand;

        /// <summary>
        /// _EditImportMappingCommand
        /// </summary>
        RelayCommand _EditImportMappingCommand;

        /// <summary>
        /// _LoadDataCommand
        /// </summary>
        RelayCommand _LoadDataCommand;

        #endregion

        #endregion

        /// <summary>
        /// The base call supplies the popup title, group and key and opens the window in normal
        /// state. Publishing QuickLinksClosed with "FileTranslate" happens as soon as the popup is
        /// built.
        /// </summary>
        public EditMappingPopupViewModel(IEditMappingPopupView view, 
            IEventAggregator eventaggregator, 
            IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
            : base(view, container, "Edit Data Source Translation", "File Translator", "FileTranslatorEditMapping", PopupWindowState.Normal)
        {
            AdditionalKeys = new Dictionary<string, object>();
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
            _EventAggregator.GetEvent<QuickLinksClosed>().Publish("FileTranslate");

            // Assigning through the property raises change notices for both Data and
            // ExportsVisible, so bound views start from an empty table state.
            this.Data = null;

            // Handles this view model's own property changes so that maximizing can reset the
            // focus flag.
            PropertyChanged += new PropertyChangedEventHandler(EditMappingPopupViewModel_PropertyChanged);

            // Both subscriptions live as long as the event aggregator keeps them. They are how
            // mappings saved in the child popups flow back into this record.
            _EventAggregator.GetEvent<PriraVik.Desktop.ImportWizard.GUI.Events.ImportSavedMappingEvent>().Subscribe(UpdateMapping);
            _EventAggregator.GetEvent<ExportSavedMappingEvent>().Subscribe(UpdateExportMapping);
        }

        /// <summary>
        /// Toggles FocusStart from false to true when the window is maximized. The true value is
        /// set after a 50 ms sleep on a worker thread, in the worker's completion handler, so
        /// bindings see two separate changes instead of one unchanged value.
        /// </summary>
        void EditMappingPopupViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "WindowState" && WindowState == PopupWindowState.Maximized)
            {
                FocusStart = false;

                var bgWorker = new BackgroundWorker();
                bgWorker.WorkerReportsProgress = true;
                bgWorker.WorkerSupportsCancellation = false;

                bgWorker.DoWork += (s, args) =>
                {
                    Thread.Sleep(50);
                };

                bgWorker.RunWorkerCompleted += (s, args) =>
                {
                    FocusStart = true;
                };

                bgWorker.RunWorkerAsync();
            }
        }

        /// <summary>
        /// UpdateExportMapping
        /// </summary>
        void UpdateExportMapping(ExportItemSavedPayload p)
        {
            // Ignores saves from other screens: only payloads whose DataType equals the full name
            // of ImportFileTranslator, the type set by EditExportMappingCommand, are handled.
            if (p.DataType == typeof(ImportFileTranslator).FullName)
            {
                _ExportMappingDatabaseID = p.DatabaseID;
                _ExportBasicMapping = p.BasicMapping;
                LoadExport();

                // Saves only when the reload succeeded, so a failed load leaves the stored record
                // as it was.
                if (_Export != null)
                {
                    SaveOnBackgroundThread();
                }
            }
        }

        /// <summary>
        /// UpdateMapping
        /// </summary>
        void UpdateMapping(ImportItemSavedPayload p)
        {
            // Same filter as UpdateExportMapping, for import mappings. A matching payload reloads
            // the import, which also starts a sample-data load, and then saves the record.
            if (p.DataType == typeof(ImportFileTranslator).FullName)
            {
                _ImportMappingDatabaseID = p.DatabaseID;
                _ImportBasicMapping = p.BasicMapping;
                LoadImport();

                if (_Import != null)
                {
                    SaveOnBackgroundThread();
                }
            }
        }

        /// <summary>
        /// Fire-and-forget save. The completion handler is empty, so an exception thrown by Save
        /// here is not reported by this method.
        /// </summary>
        void SaveOnBackgroundThread()
        {
            var bgWorker = new BackgroundWorker();
            bgWorker.WorkerReportsProgress = true;
            bgWorker.WorkerSupportsCancellation = false;

            bgWorker.DoWork += (s, args) =>
            {
                // Runs on a worker thread, so Save and its Validate raise property changes and may
                // publish a validation message off the UI thread. Save(false) leaves the window
                // state alone; Save(true) from the Save command closes the popup.
                Save(false);
            };

            bgWorker.RunWorkerCompleted += (s, args) =>
            {
            };

            bgWorker.RunWorkerAsync();
        }

        /// <summary>
        /// Always resets _Import and the description first. Each call therefore starts from the
        /// failure text, and a failed load cannot leave a previous mapping behind.
        /// </summary>
        void LoadImport()
        {
            try
            {
                _Import = null;

                ImportMappingDescription = "Import mapping is not created or could not be loaded at this time.";

                ILoadImportMappingService s = _Container.Resolve<ILoadImportMappingService>();

                // A failing service call is swallowed and treated the same as having no ID:
                // _Import stays null and the failure text remains.
                try
                {
                    if (_ImportMappingDatabaseID.HasValue)
                    {
                        _Import = s.LoadImportMapping(_ImportMappingDatabaseID.Value, _ImportBasicMapping);
                    }
                }
                catch (Exception)
                {
                }

                // The outer catch swallows any exception raised while building the text. In that
                // case the failure text stays visible even though _Import holds the loaded
                // mapping, and no sample load is started.
                if (_Import != null)
                {
                    string description = "Import: " + _Import.Description + Environment.NewLine;
                    if (_Import.SimpleImport)
                    {
                        description += "Simple Data Source:   ";

                        // Any file type other than Delimited is described as an Excel file. For
                        // example, a delimited mapping with default file name orders.csv adds "
                        // delimited file (orders.csv)".
                        if (_Import.SimpleFileFormat.FileType == PriraVik.Desktop.ImportWizard.GUI.Models.ImportFileType.Delimited)
                        {
                            description += " delimited file (" + _Import.SimpleFileFormat.DefaultFileName + ")" + Environment.NewLine;
                        }
                        else
                        {
                            description += " Excel file (" + _Import.SimpleFileFormat.DefaultFileName + ")" + Environment.NewLine;
                        }
                    }
                    else
                    {
                        description += "Advanced Data Source:   ";
                        description += _Import.DataSourceRelationships.Provider.ToString();
                    }
                    ImportMappingDescription = description;
                    // Sample rows are reloaded whenever an import mapping loads, including during
                    // LoadMapping and after an import save event.
                    LoadSampleBackgroundData();
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Mirrors LoadImport for the export side. There is no outer try here, so an exception from
        /// Resolve or from building the description reaches the caller: LoadMapping, or the event
        /// handler in UpdateExportMapping.
        /// </summary>
        void LoadExport()
        {
                _Export = null;


                ExportMappingDescription = "Export mapping is not created or could not be loaded at this time";

                ILoadExportMappingService s = _Container.Resolve<ILoadExportMappingService>();

                try
                {
                    if (_ExportMappingDatabaseID.HasValue)
                    {
                        _Export = s.LoadExportMapping(_ExportMappingDatabaseID.Value, _ExportBasicMapping);
                    }
                }
                catch (Exception)
                {
                }


                if (_Export != null)
                {
                    string description = "Export: " + _Export.Name + Environment.NewLine;
                    if (_Export.SimpleExport)
                    {
                        description += "Simple Data Source:   ";

                        if (_Export.SimpleFileFormat.FileType == PriraVik.DataHelper.ExportSource.ExportFileType.Delimited)
                        {
                            description += " delimited file (" + _Export.SimpleFileFormat.DefaultFileName + ")" + Environment.NewLine;
                        }
                        else
                        {
                            description += " Excel file (" + _Export.SimpleFileFormat.DefaultFileName + ")" + Environment.NewLine;
                        }
                    }
                    else
                    {
                        description += "Advanced Data Source:   ";

                        // For advanced exports, the provider name is appended only when the
                        // relationship and provider both exist. Otherwise the line ends at the
                        // label.
                        if (_Export != null && _Export.DataSourceRelationships != null && _Export.DataSourceRelationships.Provider != null)
                        {
                            description += _Export.DataSourceRelationships.Provider.Name.ToString();
                        }
                    }
                    ExportMappingDescription = description;
                }
        }

        #region save

        /// <summary>
        /// SaveCommand
        /// </summary>
        public ICommand SaveCommand
        {
            get
            {
                // The command is created once and cached, and it can always run. Save(true) closes
                // the popup only when validation passes.
                return _SaveCommand ?? (_SaveCommand = new RelayCommand(param =>
                {                    
                    Save(true);
                }, param => true));
            }
        }

        /// <summary>
        /// Returns the new ID only when it inserts. An update or a failed validation returns -1,
        /// which is why TestCommand reads DatabaseID afterwards instead of relying on the returned
        /// value.
        /// </summary>
        int Save(bool close)
        {
            int id = -1;
            if (Validate())
            {

                IDataSourceTranslationProvider p = _Container.Resolve<IDataSourceTranslationProvider>();

                // ModifyDate is stamped on every save, and Description is rebuilt from scratch.
                // For example, import "Orders" and export "Ledger" produce "Import From: Orders
                // Export to: Ledger".
                TranslationItem mapping = new TranslationItem();
                mapping.DatabaseID = DatabaseID;
                mapping.Name = Name;
                mapping.ModifyDate = DateTime.Now;
                mapping.Description = "";

                mapping.Owner = Owner;

                // A missing side is still saved, with a null ID, Simple type and the "~Error Not
                // Mapped~" text, so a record can be stored with either mapping or neither.
                if (_Import == null)
                {
                    mapping.ImportID = null;
                    mapping.ImportDatasourceType = ExportType.Simple;
                    mapping.Description += "Import From: ~Error Not Mapped~";
                }
                else
                {
                    mapping.ImportID = _Import.DatabaseID;
                    if (_Import.SimpleImport)
                    {
                        mapping.ImportDatasourceType = ExportType.Simple;
                    }
                    else
                    {
                        mapping.ImportDatasourceType = ExportType.Advanced;
                    }
                    mapping.Description += "Import From: " + _Import.Description;
                }
                if (_Export == null)
                {
                    mapping.ExportDatasourceType = ExportType.Simple;
                    mapping.ExportID = null;
                    mapping.Description += "   Export to: ~Error Not Mapped~";
                }
                else
                {
                    mapping.ExportID = _Export.DatabaseID;
                    if (_Export.SimpleExport)
                    {
                        mapping.ExportDatasourceType = ExportType.Simple;
                    }
                    else
                    {
                        mapping.ExportDatasourceType = ExportType.Advanced;
                    }
                    mapping.Description += "   Export to: " + _Export.Name;
                }

                mapping.AppendDate = AppendDate;

                // Example: with DatabaseID -1, an insert returning 12 sets DatabaseID to 12 and
                // returns 12. The next save sees 12 > -1, calls Update and returns -1.
                if (mapping.DatabaseID.HasValue && mapping.DatabaseID.Value > -1)
                {
                    p.Update(mapping);
                }
                else
                {
                    id = p.Insert(mapping);
                    DatabaseID = id;
                }

                if (close)
                {
                    WindowState = PopupWindowState.Closed;
                }
                // Published after an insert or an update alike, whether or not the window closes.
                _EventAggregator.GetEvent<SaveTranslatorEvent>().Publish("save");
            }
            return id;
        }

        #endregion

        #region on load

        /// <summary>
        /// LoadMapping
        /// </summary>
        public void LoadMapping(int id)
        {
            // Reads the stored record by id and copies its fields in. DatabaseID is not assigned
            // from id here.
            IDataSourceTranslationProvider p = _Container.Resolve<IDataSourceTranslationProvider>();

            TranslationItem mapping = p.Get(id);

            this.Name = mapping.Name;
            AppendDate = mapping.AppendDate;
            Owner = mapping.Owner;
            _ImportMappingDatabaseID = mapping.ImportID;
            // The basic flag is only ever set to true here. For an advanced record it keeps its
            // previous value, which is false on a new instance.
            if (mapping.ImportDatasourceType == ExportType.Simple)
            {
                _ImportBasicMapping = true;
            }
            
            // Import is loaded before the export IDs are copied. An exception escaping LoadExport
            // therefore leaves Name unchanged from the stored value.
            LoadImport();

            _ExportMappingDatabaseID = mapping.ExportID;
            if (mapping.ExportDatasourceType == ExportType.Simple)
            {
                _ExportBasicMapping = true;
            }

            LoadExport();

            // The stored placeholder name is cleared, so Validate rejects the record until the
            // user types a real name.
            if (Name == "New mapping does not have name yet.")
            {
                Name = "";
            }
        }

        #endregion
        
        #region test translation

        /// <summary>
        /// TestCommand
        /// </summary>
        public ICommand TestCommand
        {
            get
            {
                // Both mappings must exist before anything is saved or translated. Each missing
                // one adds a line to a single error message.
                return _TestCommand ?? (_TestCommand = new RelayCommand(param =>
                {
                    string message = "";

                    if (_Export == null)
                    {
                        message += "Export mapping has not been created." + Environment.NewLine;
                    }
                    if (_Import == null)
                    {
                        message += "Import mapping has not been created." + Environment.NewLine;
                    }

                    if (message.Length > 0)
                    {
                        Message m = new Message();
                        m.Title = "Error";
                        m.MessageContents = message;
                        _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(m);
                        return;
                    }

                    // Resolved on the calling thread before the worker starts. Only the save and
                    // the translation run in the background.
                    ITranslatFile translator = _Container.Resolve<ITranslatFile>();

                    var bgWorker = new BackgroundWorker();
                    bgWorker.WorkerReportsProgress = true;
                    bgWorker.WorkerSupportsCancellation = false;

                    bgWorker.DoWork += (s, args) =>
                    {
                        int mappingID = Save(false);
                        // DatabaseID replaces the returned value because Save returns -1 after an
                        // update. Any exception from Save or TranslateFile reaches args.Error and
                        // is shown as an error message.
                        if (this.DatabaseID != null)
                        {
                            mappingID = (int)DatabaseID;
                        }
                        translator.TranslateFile(new TranslateFileData() { DatabaseID = mappingID, Notify = true });
                    };

                    bgWorker.RunWorkerCompleted += (s, args) =>
                    {
                        if (args.Error != null)
                        {
                            Message m = new Message();
                            m.Title = "Error";
                            m.MessageContents = args.Error.Message;
                            _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(m);
                        }
                    };

                    bgWorker.RunWorkerAsync();
                }, param => true));
            }
        }
        #endregion

        #region validation

        /// <summary>
        /// Trimming and the 40-character cut happen even when validation fails. A null Name becomes
        /// an empty string, and a 45-character name keeps its first 40 characters. Each assignment
        /// raises a Name change.
        /// </summary>
        bool Validate()
        {
            string messages = "";
            if (Name == null || Name.Trim() == "")
            {
                messages += "Name must be populated.\n";
            }
            Name = (Name ?? "").Trim();
            if (Name.Length > 40)
            {
                Name = Name.Substring(0, 40);
            }

            if (messages.Length > 0)
            {
                Message m = new Message();
                m.Title = "Mapping Error";
                m.MessageContents = "Please correct the following issues:\n" + messages;
                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(m);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Opens the export mapping popup with the current sample table as the data to export. If
        /// an export mapping is already loaded, its ID is passed so that mapping is edited instead
        /// of a new one being created.
        /// </summary>
        public ICommand EditExportMappingCommand
        {
            get
            {
                return _EditExportMappingCommand ?? (_EditExportMappingCommand = new RelayCommand(param =>
                {
                    ExportEvent evt = new ExportEvent();
                    evt.DataTableToExport = Data;
                    evt.ExportObjectType = ExportEvent.ExportTypes.DataTable;
                    evt.ExportType = typeof(ImportFileTranslator);
                    evt.ItemsToExport = null;
                    evt.ItemToExport = null;
                    //create view model for export                    

                    PriraVik.Desktop.Export.GUI.ViewModels.EditMappingPopupViewModel vm = _Container.Resolve<PriraVik.Desktop.Export.GUI.ViewModels.EditMappingPopupViewModel>();

                    vm.GenerateColumnList = true;

                    vm.AdditionalFields = new List<AdditionalExportField>();
                    // Each opening gets a new GUID as its process ID. The ExportType of
                    // ImportFileTranslator matches the filter in UpdateExportMapping.
                    vm.ExportData = new Client.Infrastructure.Services.ExportData()
                    {
                        AdditionalExportFields = new List<AdditionalExportField>(),
                        BlockingExport = true,
                        DefaultFileName = "",
                        ExportType = typeof(ImportFileTranslator),
                        ExportTypeSubString = "",
                        GenerateColumnList = true,
                        ItemToExport = Data,
                        ItemToExportType = PriraVik.Client.Infrastructure.Services.ExportData.ExportTypes.DataTable,
                        ReportExportResults = true,
                        UniqueProcessID = Guid.NewGuid().ToString()
                    };

                    if (this._Export != null)
                    {
                        vm.DatabaseID = this._Export.DatabaseID;
                    }

                    // Tells the export popup which list of saved mappings to use.
                    vm.SelectedList = new PriraVik.Desktop.Export.GUI.Models.DatabaseType()
                    {
                        SelectedType = PriraVik.Desktop.Export.GUI.Models.DatabasesType.ImportTranslator
                    };

                    _EventAggregator.GetEvent<OpenPopupWindow>().Publish((PopupViewModelBase)vm);

                }, param => true));
            }
        }

        /// <summary>
        /// Opens the import mapping popup with the current import ID, which is null when there is
        /// none, and the current basic flag. It asks for a DataTable result tagged with
        /// ImportFileTranslator, the same type UpdateMapping filters on.
        /// </summary>
        public ICommand EditImportMappingCommand
        {
            get
            {
                return _EditImportMappingCommand ?? (_EditImportMappingCommand = new RelayCommand(param =>
                {
                    ImportEvent evt = new ImportEvent();
                    evt.ImportDataType = typeof(ImportFileTranslator);
                    evt.ImportableDatabase = "File Translation Import";
                    evt.WaitForExitBlockingMessage = false;
                    evt.ReturnDataTable = true;
                    PriraVik.Desktop.ImportWizard.GUI.ViewModels.EditMappingPopupViewModel vm = _Container.Resolve<PriraVik.Desktop.ImportWizard.GUI.ViewModels.EditMappingPopupViewModel>();
                    vm.DatabaseID = _ImportMappingDatabaseID;
                    vm.LoadBasic = _ImportBasicMapping;
                    vm.ImportEventData = evt;
                    _EventAggregator.GetEvent<OpenPopupWindow>().Publish((PopupViewModelBase)vm);
                }, param => true));
            }
        }
        #endregion

        #region load data

        /// <summary>
        /// Reloads the sample rows on demand. The check requires a loaded import that has a
        /// database ID and shows an error message otherwise.
        /// </summary>
        public ICommand LoadDataCommand
        {
            get
            {
                return _LoadDataCommand ?? (_LoadDataCommand = new RelayCommand(param =>
                {
                    if (_Import == null || !_Import.DatabaseID.HasValue)
                    {
                        Message m = new Message();
                        m.Title = "Error";
                        m.MessageContents = "Please create an import mapping prior to attempting to load sample data.";
                        _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(m);
                        return;
                    }

                    LoadSampleBackgroundData();

                }, param => true));
            }
        }

        /// <summary>
        /// LoadSampleBackgroundData
        /// </summary>
        void LoadSampleBackgroundData()
        {
            var bgWorker = new BackgroundWorker();
            bgWorker.WorkerReportsProgress = true;
            bgWorker.WorkerSupportsCancellation = false;

            bgWorker.DoWork += (s, args) =>
            {
                LoadSampleData();
            };

            bgWorker.RunWorkerCompleted += (s, args) =>
            {
            };

            bgWorker.RunWorkerAsync();
        }

        /// <summary>
        /// Repeats the import check because it is also reached from LoadImport without the
        /// command's guard.
        /// </summary>
        void LoadSampleData()
        {
            if (_Import == null || !_Import.DatabaseID.HasValue)
            {
                return;
            }

            string filename = "";

            PriraVik.Client.Infrastructure.Services.IImportService service = _Container.Resolve<PriraVik.Client.Infrastructure.Services.IImportService>();

            // The import runs only to return a table: nothing is purged, errors are not reported,
            // the run does not block, and storage goes to BogusProvider. The mapping type is
            // Simple or Advanced according to the loaded import.
            PriraVik.Client.Infrastructure.Services.RunImport import = new PriraVik.Client.Infrastructure.Services.RunImport();

            import.AdditionalDatasouceDataType = null;
            import.ReturnDataTable = true;
            import.DatabaseID = _Import.DatabaseID;

            import.DefaultFileName = filename;

            import.GroupUserGlobal = PriraVik.Client.Infrastructure.Events.ImportSecuirtyLevel.Core;
            import.GroupUserId = null;
            import.ImportDataType = typeof(ImportFileTranslator);
            import.ImportMappingType = _Import.SimpleImport == true ?
                                                    PriraVik.Client.Infrastructure.Services.ExportType.Simple :
                                                    PriraVik.Client.Infrastructure.Services.ExportType.Advanced;

            import.PurgeDatabaseOnImport = false; //Important for preventing purging of database
            import.ReportErrors = false;
            import.StorageProvider = new BogusProvider();
            import.BlockingImport = false;
            DataTable table = null;

            table = service.ReturnTableOnly(import);

            // Data is assigned on the worker thread, so its change notices are raised off the UI
            // thread.
            Data = table;
        }

        /// <summary>
        /// Every assignment also raises ExportsVisible, so anything bound to that name is re-read
        /// whenever the sample table changes.
        /// </summary>
        public DataTable Data
        {
            get { return _Data; }
            set
            {
                _Data = value;
                OnPropertyChanged("Data");
                OnPropertyChanged("ExportsVisible");
            }
        }

        #endregion
    }
}
