/*
 * Drives the popup where a user configures a flat file provider source: schema file, drop folder,
 * source name and input file type. SetProvider loads a stored ProviderSource by deserializing its
 * XML into ProviderSettings, and the private providerSettings property does the reverse, building
 * a fresh ProviderSource from the current fields on each read. Save validates with CheckSettings,
 * then inserts or updates the source on a background worker behind a status dialog.
 * TestLoadCommand validates the same way and runs a PELVAVIOFlatFileProvider over the unsaved
 * settings, showing the result in the data table popup. _DatabaseID is the shared state that
 * decides insert versus update.
 */
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.ImportExportProviders;
using PriraVik.Client.Infrastructure.Services;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Input;
using System.Xml.Serialization;
using PELVAVIO.Import.FlatFile.Services;
using PELVAVIO.Import.FlatFile.Views;

namespace PELVAVIO.Import.FlatFile.ViewModels
{
    public class FlatFilePopupViewModel : PopupDataSourceViewModelBase, IFlatFilePopupViewModel
    {
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;
        /// <summary>
        /// Resolved once in the constructor and used for every message box this popup shows.
        /// </summary>
        private IApplicationCommands _Commands;

        #region Properties
        private string _Folder;
        private string _SchemaFileName;
        /// <summary>
        /// Null while the form describes a new source; SetProvider sets it, a successful save
        /// resets it, and Save chooses Update or Insert from it.
        /// </summary>
        private int? _DatabaseID = null;
        private string _SourceName;
        /// <summary>
        /// Read only by CheckSettings, which requires an input file type when it is true; it is not
        /// part of the saved settings.
        /// </summary>
        private bool _DoConversion = false;
        private string _InputFileType;

        public bool DoConversion
        {
            get { return _DoConversion; }
            set
            {
                _DoConversion = value;
                OnPropertyChanged("DoConversion");
            }
        }
        public string InputFileType
        {
            get { return _InputFileType; }
            set
            {
                _InputFileType = value;
                OnPropertyChanged("InputFileType");
            }
        }

        public string SourceName
        {
            get { return _SourceName; }
            set
            {
                _SourceName = value;
                OnPropertyChanged("SourceName");
            }
        }

        public string Folder
        {
            get { return _Folder; }
            set
            {
                _Folder = value;
                OnPropertyChanged("Folder");
            }
        }

        public int? DatabaseID
        {
            get { return _DatabaseID; }
            set
            {
                _DatabaseID = value;
            }
        }

        public string SchemaFileName
        {
            get { return _SchemaFileName; }
            set
            {
                _SchemaFileName = value;
                OnPropertyChanged("SchemaFileName");
            }
        }
        #endregion

        public FlatFilePopupViewModel(IFlatFilePopupView view, IEventAggregator eventaggregator, IUnityContainer container,
            ILogger logger, IUserSecurityPermissions securityRegistry) 
            : base(view, container, "PELVAVIO Flat File", "PELVAVIO Flat File Provider", "PELVAVIOFlatFileConfig", PopupWindowState.Min)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
            // Unity's Resolve throws when IApplicationCommands is not registered, so it must be
            // registered before this view model is built; Clear then sets the form's starting
            // values.
            _Commands = _Container.Resolve<IApplicationCommands>();
            Clear();
        }

        #region Commands
        private ICommand _SaveCommand;
        public ICommand SaveCommand
        {
            get
            {
                if (_SaveCommand == null)
                {
                    _SaveCommand = new RelayCommand(param =>
                    {
                        Save();
                    }, param => true);
                }
                return _SaveCommand;
            }
        }
        #endregion

        /// <summary>
        /// A null source leaves the form unchanged.
        /// </summary>
        public override void SetProvider(ProviderSource s)
        {
            if (s != null)
            {
                // Storing the ID makes a later Save update this record instead of inserting a new
                // one.
                _DatabaseID = s.DatabaseID;
                UserID = s.UserID;
                GroupID = s.GroupID;

                // The stored XML is a char array; it is turned back into a string and read as
                // serialized ProviderSettings, so malformed XML makes Deserialize throw out of
                // this method.
                using (var sw = new StringReader(new string(s.XML)))
                {
                    XmlSerializer serializer = new XmlSerializer(typeof(Models.ProviderSettings));
                    Models.ProviderSettings settings = (Models.ProviderSettings)serializer.Deserialize(sw);

                    // Clear runs after deserializing and before the assignments, resetting
                    // DoConversion to false because the settings carry no such value; the stored
                    // values then overwrite the other fields.
                    Clear();

                    SchemaFileName = settings.SchemaFile;
                    Folder = settings.DropFolder;
                    SourceName = s.Name;
                    InputFileType = settings.InputFileType;
                }
                // Setting false then true makes the final write a change to true even when
                // FocusStart was already true.
                FocusStart = false;
                FocusStart = true;
            }
        }

        /// <summary>
        /// Each read serializes the current fields into a new ProviderSource stamped with the
        /// current time, the inverse of SetProvider.
        /// </summary>
        private ProviderSource providerSettings
        {
            get
            {
                Models.ProviderSettings settings = new Models.ProviderSettings();
    
                settings.SchemaFile = SchemaFileName;
                settings.DropFolder = Folder;
                settings.InputFileType = InputFileType;

                var output = new StringBuilder();

                using (var sw = new StringWriter(output))
                {
                    var serializer = new XmlSerializer(typeof(Models.ProviderSettings));
                    serializer.Serialize(sw, settings);
                }
                // ProviderType records the full type name of PELVAVIOFlatFileProvider alongside
                // the source, and the settings XML travels as a char array.
                ProviderSource p = new ProviderSource()
                {
                    CreateDate = DateTime.Now,
                    DatabaseID = _DatabaseID,
                    GroupID = GroupID,
                    Name = SourceName,
                    ProviderType = typeof(PELVAVIOFlatFileProvider).FullName,
                    UserID = UserID,
                    XML = output.ToString().ToCharArray()
                };
                return p;
            }
        }

        /// <summary>
        /// Returns one line per missing field, or an empty string when all are present, and shows
        /// any lines in one message box; no schema file and no folder gives two lines. An input
        /// file type is required only when DoConversion is set.
        /// </summary>
        private string CheckSettings()
        {
            string ret = "";
            if(string.IsNullOrEmpty(_SchemaFileName))
                ret = ret + "Please Enter The PELVAVIO Schema File." + Environment.NewLine;
            if(string.IsNullOrEmpty(_Folder))
                ret = ret + "Please Select The Folder Name." + Environment.NewLine;
            if(string.IsNullOrEmpty(_SourceName))
                ret = ret + "Please Enter The DataSource Name." + Environment.NewLine;
            if(DoConversion && string.IsNullOrEmpty(InputFileType))
                ret = ret + "Please Select The Input File Type." + Environment.NewLine;
            if (!string.IsNullOrEmpty(ret))
            {
                _Commands.DisplayMessage("Save Error", ret);
            }
            return ret;
        }
        /// <summary>
        /// Saves on a background worker behind a status dialog keyed by a new GUID; completion
        /// closes that dialog and, on success, clears the form and minimizes the popup.
        /// </summary>
        private void Save()
        {
            // Any validation text means the user has already seen the message box, so nothing is
            // saved.
            if (!string.IsNullOrEmpty(CheckSettings()))
            { return; }
            
            BackgroundWorker worker = new BackgroundWorker();
            worker.WorkerReportsProgress = true;
            worker.WorkerSupportsCancellation = true;
            // The GUID ties the status dialog opened here to the cancel event published on
            // completion.
            string processID = Guid.NewGuid().ToString();

            OpenStatusEvent es = new OpenStatusEvent()
            {
                AllowCancel = false,
                JobGUID = processID,
                Message = "Saving Connection",
                Title = "Saving: " + SourceName
            };
            _EventAggregator.GetEvent<StatusDialogOpen>().Publish(es);

            // Resolved on the calling thread before the worker starts; DoWork uses this same
            // instance.
            IProviderSourceProvider database = _Container.Resolve<IProviderSourceProvider>();
            // Runs on a thread-pool thread and reads providerSettings there, so the saved values
            // are those the fields hold when the work runs; a non-null _DatabaseID means the
            // record exists and is updated.
            worker.DoWork += (s, args) =>
            {
                //Check update/insert
                if (_DatabaseID != null) { database.Update(providerSettings); }
                else { database.Insert(providerSettings); }
            };
            // Runs after DoWork returns or throws and always closes the status dialog first; on
            // failure it logs, shows the error and leaves the form filled in.
            worker.RunWorkerCompleted += (s, args) =>
            {
                _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel() { JobGUID = processID });
                if (args.Error != null)
                {
                    FlatFilePopupViewModel.ToLog("Error saving " + SourceName + Environment.NewLine + args.Error.Message);
                    _Commands.DisplayMessage("Save Error", args.Error.Message);
                    return;
                }
                // On success the form is reset and _DatabaseID cleared, so the next save from this
                // popup inserts a new source.
                Clear();
                _DatabaseID = null;
                WindowState = PopupWindowState.Min;
            };
            worker.RunWorkerAsync();
            // Runs as soon as the worker starts, before the save finishes and whatever its
            // outcome, dropping every cached file load.
            _Container.Resolve<ITNTFileLoadDetails>().ClearAll();
        }

        /// <summary>
        /// Resets the form to a blank new source; the input type returns to the same UTF-8 text
        /// ProviderSettings defaults to. _DatabaseID is left alone; callers reset it when needed.
        /// </summary>
        private void Clear()
        {
            Folder = "";
            SchemaFileName = "";
            SourceName = "";
            InputFileType = "UTF-8";
            DoConversion = false;
        }

        private ICommand _SelectFolderCommand;
        public ICommand SelectFolderCommand
        {
            get
            {
                if (_SelectFolderCommand == null)
                {
                    _SelectFolderCommand = new RelayCommand(
                        param => SelectFolder(param), param => true);
                }
                return _SelectFolderCommand;
            }
        }

        private ICommand _SelectFileCommand;
        public ICommand SelectFileCommand
        {
            get
            {
                if (_SelectFileCommand == null)
                {
                    _SelectFileCommand = new RelayCommand(
                        param => SelectFile(param), param => true);
                }
                return _SelectFileCommand;
            }
        }
        /// <summary>
        /// Opens the folder dialog rooted at My Computer with folder creation allowed; Folder
        /// changes only when the user picks one, so cancelling keeps the old value.
        /// </summary>
        private void SelectFolder(object param)
        {
            string f = Folder;
            string title = "Select Drop Folder";
            OpenFolder folder = new OpenFolder {
                Title = title,
                CreateFolderAllowed = true,
                RootFolder = Environment.SpecialFolder.MyComputer
            };
            var i = _Container.Resolve<IOpenFolderDialogService>();
            // The service reports the selection through the OpenFolder it receives by reference.
            i.GetSelectedFolder(ref folder);
            if (folder.FolderSelected)
            {
                Folder = folder.SelectedFolder;
            }
        }

        /// <summary>
        /// MultiSelect is off, but the loop assigns every returned name in turn, so the last one
        /// wins; with a single selection it is simply that file.
        /// </summary>
        private void SelectFile(object param)
        {
            IOpenFileDialogService open = _Container.Resolve<IOpenFileDialogService>();
            OpenFile f = new OpenFile();

            // XML schema files are offered first, with all files as the second choice.
            f.Filter = "Schema files (*.xml)|*.xml|All files (*.*)|*.*";
            f.Title = "Select File";
            f.MultiSelect = false;

            open.OpenFileDialog(ref f);
            if (f.FileSelected)
            {
                foreach (string file in f.SelectedFileName) { SchemaFileName = file; }
            }
        }

        private ICommand _TestLoadCommand;
        public ICommand TestLoadCommand
        {
            get
            {
                if (_TestLoadCommand == null)
                {
                    _TestLoadCommand = new RelayCommand(param =>
                    {
                        // The test load shares Save's validation, including its message box, and
                        // loads only when that returns empty.
                        if (string.IsNullOrEmpty(CheckSettings()))
                        {
                            LoadFile();
                        }
                    }, param => true);
                }
                return _TestLoadCommand;
            }
        }
        /// <summary>
        /// Builds a throwaway provider over the current, unsaved settings.
        /// </summary>
        private void LoadFile()
        {
            PELVAVIOFlatFileProvider provider = new PELVAVIOFlatFileProvider(_EventAggregator, _Container, _Logger);
            ProviderSource p = providerSettings;
            // Clearing the ID on this fresh copy leaves the view model's own _DatabaseID
            // unchanged.
            p.DatabaseID = null;
            provider.Provider = p;
            try
            {
                // GetDataSet runs on the calling thread here; any exception from it, or from
                // resolving or opening the display popup, is logged and shown instead of escaping
                // the command.
                var data = provider.GetDataSet();
                DisplayDataTablePopupViewModel m = _Container.Resolve<DisplayDataTablePopupViewModel>();
                // Assigning dataSet puts its first table into the display popup's Table before the
                // popup is published to open.
                m.dataSet = data;
                _EventAggregator.GetEvent<OpenPopupWindow>().Publish(m);
            }
            catch (Exception ex)
            {
                FlatFilePopupViewModel.ToLog("Error loading Schema File " + SchemaFileName + Environment.NewLine + ex.Message);
                _Commands.DisplayMessage("Schema File Error", ex.Message);
            }
        }

        /// <summary>
        /// Static, so the save completion handler and LoadFile put the same prefix on every log
        /// line.
        /// </summary>
        public static void ToLog(string message)
        {
            LogSQL.LogCommand("PELVAVIO Flat File Provider: " + message);
        }
    }
}
