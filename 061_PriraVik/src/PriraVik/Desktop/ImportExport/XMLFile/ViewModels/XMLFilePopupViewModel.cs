/*
 * Drives the popup in which a user names an XML data source, picks an XML file and an optional
 * stylesheet, test-loads them and saves them. SetProvider fills the fields from a stored
 * ProviderSource by deserializing its ProviderSettings XML. Save serializes the fields back into a
 * new ProviderSource and inserts or updates it on a background worker while a status dialog is
 * shown. TestLoadCommand runs Helper.XMLToTable and opens the result in a
 * DisplayDataTablePopupViewModel. _DatabaseID, which only SetProvider assigns, decides whether
 * Save updates or inserts.
 */
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.ImportExportProviders;
using PriraVik.Client.Infrastructure.Services;
using System;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Text;
using System.Windows;
using System.Windows.Input;
using System.Xml.Serialization;
using Microsoft.Practices.Prism.Events;
using Unity;

namespace PriraVik.Desktop.ImportExport.XMLFile.ViewModels
{
    public class XMLFilePopupViewModel : PopupDataSourceViewModelBase, IXMLPopupViewModel
    {
        private readonly IEventAggregator _EventAggregator;
        private readonly IUnityContainer _Container;
        private readonly ILogger _Logger;
        private readonly IUserSecurityPermissions _SecurityRegistry;
        private readonly IApplicationCommands _Commands;

        /// <summary>
        /// Set only by SelectFolder. Save does not store it.
        /// </summary>
        private String _Folder;
        private string _SchemaFileName;
        /// <summary>
        /// Null for a new source and holds the loaded source's ID after SetProvider. Clear leaves
        /// it untouched, so it keeps deciding Update versus Insert.
        /// </summary>
        private int? _DatabaseID;
        private string _SourceName;
        private string _XMLFile;

        public string SourceName
        {
            get { return _SourceName; }
            set
            {
                _SourceName = value;
                OnPropertyChanged("SourceName");
            }
        }
        public string XMLFile
        {
            get { return _XMLFile; }
            set
            {
                _XMLFile = value;
                OnPropertyChanged("XMLFile");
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

        /// <summary>
        /// Unlike the other properties, this one raises no PropertyChanged.
        /// </summary>
        public int? DatabaseID
        {
            get { return _DatabaseID; }
            set { _DatabaseID = value; }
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


        public XMLFilePopupViewModel(Views.IXMLFilePopupView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
            : base(view, container, "XML File", "XML File Provider", "XMLFileConfig", PopupWindowState.Hidden)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
            // Resolved once and used to show validation and save-error messages.
            _Commands = _Container.Resolve<IApplicationCommands>();
            // Sets every text field to an empty string, so the Trim calls in CanSaveOrTest work
            // before anything is entered.
            Clear();
        }
        #region Command Properties
        private RelayCommand _SaveCommand;
        public ICommand SaveCommand
        {
            get
            {
                if (_SaveCommand == null)
                {
                    // The command is always enabled. Save runs its own validation and returns
                    // early when it fails.
                    _SaveCommand = new RelayCommand(
                        param => { Save(); },
                        param => { return true; }
                        );
                }
                return _SaveCommand;
            }
        }

        public override void SetProvider(ProviderSource s)
        {
            if (s != null)
            {
                this._DatabaseID = s.DatabaseID;
                this.UserID = s.UserID;
                this.GroupID = s.GroupID;
                // The source keeps its settings as a char array. It becomes a string that the
                // XmlSerializer reads as the ProviderSettings type written by Save.
                using (StringReader reader = new StringReader(new string(s.XML)))
                {
                    XmlSerializer serializer = new XmlSerializer(typeof(Models.ProviderSettings));
                    Models.ProviderSettings settings = (Models.ProviderSettings)serializer.Deserialize(reader);
                    // Runs after deserialization, so a malformed settings XML throws before any
                    // field is cleared.
                    Clear();
                    this.SchemaFileName = settings.SchemaFile;
                    this.XMLFile = settings.XMLFile;
                    // The source name comes from the ProviderSource itself, not from the
                    // serialized settings.
                    this.SourceName = s.Name;
                }
                // Going false and then true makes FocusStart change from false to true on every
                // load, even when it was already true.
                FocusStart = false;
                FocusStart = true;
            }
        }

        private void Save()
        {
            // Save requires both an XML file and a source name. On failure a message is shown and
            // nothing is written.
            if (!(CanSaveOrTest(false))) { return; }

            Models.ProviderSettings settings = new Models.ProviderSettings();
            settings.SchemaFile = SchemaFileName;
            settings.XMLFile = XMLFile;
            StringBuilder strb = new StringBuilder();

            using (StringWriter writer = new StringWriter(strb))
            {
                // Uses the same serializer type as SetProvider, so saved settings can be read back
                // there.
                XmlSerializer serializer = new XmlSerializer(typeof(Models.ProviderSettings));
                serializer.Serialize(writer, settings);
            }

            BackgroundWorker bw = new BackgroundWorker();
            bw.WorkerReportsProgress = true;
            bw.WorkerSupportsCancellation = true;

            // The same ID is sent with the status-open event and the later cancel event, so that
            // both refer to one dialog.
            string processID = Guid.NewGuid().ToString();
            OpenStatusEvent openstatus = new OpenStatusEvent();
            openstatus.AllowCancel = false;
            openstatus.JobGUID = processID;
            openstatus.Message = "Saving Connection";
            openstatus.Title = "Saving: " + SourceName;
            _EventAggregator.GetEvent<StatusDialogOpen>().Publish(openstatus);
            // The provider and the ProviderSource are set up on the calling thread, before the
            // worker starts.
            IProviderSourceProvider database = (IProviderSourceProvider)_Container.Resolve<IProviderSourceProvider>();

            ProviderSource source = new ProviderSource();
            // CreateDate gets the current time on both insert and update.
            source.CreateDate = DateTime.Now;
            source.DatabaseID = _DatabaseID;
            source.GroupID = GroupID;
            source.Name = SourceName;
            // Stores the full type name of XMLFileProvider as the source's provider type.
            source.ProviderType = typeof(XMLFileProvider).FullName;
            source.UserID = UserID;
            source.XML = strb.ToString().ToCharArray();

            bw.DoWork += new DoWorkEventHandler(
                delegate(object s, DoWorkEventArgs args)
                {
                    // Runs on the worker thread. An exception thrown by Update or Insert reaches
                    // the completed handler as args.Error.
                    if (_DatabaseID.HasValue) { database.Update(source); }
                    else { database.Insert(source); }
                });

            bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(
                delegate(object s, RunWorkerCompletedEventArgs args)
                {
                    // The status dialog always closes; the fields clear and the popup hides only
                    // when the database call succeeded.
                    _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel() { JobGUID = processID });
                    // On error the source name and message are logged and the message is shown.
                    // Returning here keeps the entered values in the popup.
                    if (args.Error != null)
                    {
                        ToLog("Error saving " + SourceName + Environment.NewLine + args.Error.Message);
                        _Commands.DisplayMessage("Save Error", args.Error.Message);
                        return;
                    }
                    Clear();
                    this.WindowState = PopupWindowState.Hidden;
                });

            // Starts the worker. Save returns at once, and the completed handler finishes the work
            // later.
            bw.RunWorkerAsync();
        }

        /// <summary>
        /// Resets only the three text fields. Folder and _DatabaseID keep their values.
        /// </summary>
        private void Clear()
        {
            XMLFile = "";
            SchemaFileName = "";
            this.SourceName = "";
        }

        private RelayCommand _SelectFolderCommand;
        /// <summary>
        /// Opens a folder picker that sets Folder.
        /// </summary>
        public ICommand SelectFolderCommand
        {
            get
            {
                if (_SelectFolderCommand == null)
                {
                    _SelectFolderCommand = new RelayCommand(
                        param => { SelectFolder(param); },
                        param => { return true; } );
                }
                return _SelectFolderCommand;
            }
        }

        RelayCommand _SelectFileCommand;
        /// <summary>
        /// Opens a file picker for the stylesheet, which sets SchemaFileName.
        /// </summary>
        public ICommand SelectFileCommand
        {
            get
            {
                if (_SelectFileCommand == null)
                {
                    _SelectFileCommand = new RelayCommand(
                        param => { SelectFile(param); },
                        param => { return true; } );
                }
                return _SelectFileCommand;
            }
        }

        RelayCommand _SelectFileCommand2;
        /// <summary>
        /// Opens a file picker for the XML file, which sets XMLFile.
        /// </summary>
        public ICommand SelectFileCommand2
        {
            get
            {
                if (_SelectFileCommand2 == null)
                {
                    _SelectFileCommand2 = new RelayCommand(
                        param => { SelectFile2(param); },
                        param => { return true; } );
                }
                return _SelectFileCommand2;
            }
        }

        RelayCommand _TestLoadCommand;
        public ICommand TestLoadCommand
        {
            get
            {
                if (_TestLoadCommand == null)
                {
                    // The test needs only an XML file, not a source name. Loading then runs on the
                    // calling thread.
                    _TestLoadCommand = new RelayCommand(
                     param => { if (!CanSaveOrTest(true)) return; LoadFile(); },
                     param => { return true; });
                }
                return _TestLoadCommand;
            }
        }

        #endregion
        /// <summary>
        /// Collects one line per missing field and shows them together under an empty title. On
        /// save with both fields blank, both lines appear. On a test with XMLFile set to "  ", only
        /// "Please Choose an XML File" appears, and false is returned. Trim requires both values to
        /// be non-null.
        /// </summary>
        private bool CanSaveOrTest(bool isTest = false)
        {
            string message = "";
            message += String.IsNullOrEmpty(this.XMLFile.Trim()) ? "Please Choose an XML File" + Environment.NewLine : "";
            message += String.IsNullOrEmpty(SourceName.Trim()) && !isTest ? "Please Choose a data source Name" + Environment.NewLine : "";

            if(!String.IsNullOrEmpty(message))
            {
                _Commands.DisplayMessage("", message);
                return false;
            }
            return true;
        }
        private void LoadFile()
        {
            Models.Helper helper = new Models.Helper();
            ToLog("Loading Schema " + SchemaFileName);
            // Trimming makes a stylesheet path of only spaces count as empty, so Helper reads the
            // file without a transform.
            DataSet data = helper.XMLToTable(XMLFile, SchemaFileName.Trim());
            DisplayDataTablePopupViewModel ViewModel = _Container.Resolve<DisplayDataTablePopupViewModel>();
            // Assigning the DataSet also switches the popup's Table to the first table, if there
            // is one.
            ViewModel.dataSet = data;
            // The popup is opened by publishing the view model on the OpenPopupWindow event.
            _EventAggregator.GetEvent<OpenPopupWindow>().Publish(ViewModel);
        }

        /// <summary>
        /// Prefixes each message with the module name, in the same form as Helper.ToLog.
        /// </summary>
        public static void ToLog(string message)
        {
            LogSQL.LogCommand(Models.ModuleName.Name + ": " + message);
        }
        private void SelectFolder(object param)
        {
            string startFolder = this.Folder;

            string dialogTitle = "Select Drop Folder";

            OpenFolder dialogInfo = new OpenFolder()
            {
                Title = dialogTitle,
                CreateFolderAllowed = true,
                RootFolder = Environment.SpecialFolder.MyComputer
            };

            IOpenFolderDialogService service = (IOpenFolderDialogService)_Container.Resolve<IOpenFolderDialogService>();
            // The dialog info is passed by reference, and the service fills in FolderSelected and
            // SelectedFolder. Folder changes only when a folder was chosen.
            service.GetSelectedFolder(ref dialogInfo);

            if (dialogInfo.FolderSelected)
            {
                this.Folder = dialogInfo.SelectedFolder;
            }
        }

        private void SelectFile(object param)
        {
            IOpenFileDialogService service = (IOpenFileDialogService)_Container.Resolve<IOpenFileDialogService>();
            OpenFile dialogInfo = new OpenFile();
            // The "*.xs?" pattern matches any extension of xs plus one character, such as .xsl or
            // .xsd.
            dialogInfo.Filter = "Schema Files|*.xs?|All files (*.*)|*.*";
            dialogInfo.Title = "Select File";
            dialogInfo.MultiSelect = false;
            service.OpenFileDialog(ref dialogInfo);
            // Cancelling leaves SchemaFileName unchanged. If several names come back, the last one
            // wins.
            if (dialogInfo.FileSelected)
                foreach (String file in dialogInfo.SelectedFileName)
                {
                    this.SchemaFileName = file;
                }
        }
        private void SelectFile2(object param)
        {
            IOpenFileDialogService service = (IOpenFileDialogService)_Container.Resolve<IOpenFileDialogService>();
            OpenFile dialogInfo = new OpenFile();
            dialogInfo.Filter = "XML files (*.xml)|*.xml|All files (*.*)|*.*";
            dialogInfo.Title = "Select XML File";
            dialogInfo.MultiSelect = false;
            service.OpenFileDialog(ref dialogInfo);
            // Cancelling leaves XMLFile unchanged. If several names come back, the last one wins.
            if (dialogInfo.FileSelected)
                foreach (String file in dialogInfo.SelectedFileName)
                {
                    this.XMLFile = file;
                }
        }
    }
}
