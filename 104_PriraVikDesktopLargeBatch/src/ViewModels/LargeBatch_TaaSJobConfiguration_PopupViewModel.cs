/*
 * Backs a popup where a user sets up a large-batch job by choosing an input file, a batch from a
 * list sorted by description, and optional export settings. The settings are not kept as a
 * separate object. The private _Settingz property builds a fresh LargeBatch_TaaSJobSettings from
 * the bound fields on each read and copies a given settings object back into those fields on
 * write. LoadXML, SavedXML and Settings all go through that property, so the batch list must be
 * loaded before a saved batch selection can be restored. Validate gathers its problems into one
 * exception.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.ServiceJobs;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Services.LocalCredentials;
using PriraVik.Desktop.LargeBatch.TaaSJob;
using PriraVik.Desktop.LargeBatch.Models;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using PriraVik.Desktop.LargeBatch.Services;
using PriraVik.Desktop.LargeBatch.ViewModels;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Commands;
using Unity;
using System.Windows;
using System.Windows.Input;
using System.Linq;
using PriraVik.Desktop.LargeBatch.Views;
using System.ComponentModel;
using System.Security.Authentication;
using System.Xml.Serialization;
using System.Text;

namespace PriraVik.Desktop.LargeBatch.ViewModels
{
    public class LargeBatch_TaaSJobConfiguration_PopupViewModel : PopupViewModelBase, ILargeBatch_TaaSJobConfiguration_PopupViewModel, IServiceConfigurationScreen
    {
        /// <summary>
        /// The container is kept so the batch loader and the file and folder dialog services are
        /// resolved when they are used, not at construction.
        /// </summary>
        IEventAggregator _EventAggregator;
        IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;

        #region View Properties
        private string _InputFileName;
        public string InputFileName
        {
            get { return _InputFileName; }
            set
            {
                _InputFileName = value;
                OnPropertyChanged("InputFileName");
            }
        }

        private ExportFileFormat _ExportFile;
        public ExportFileFormat ExportFile
        {
            get { return _ExportFile; }
            set { _ExportFile = value; OnPropertyChanged("ExportFile"); }
        }

        private bool _ExportFileEnabled;

        public bool ExportFileEnabled
        {
            get { return _ExportFileEnabled; }
            set { _ExportFileEnabled = value; OnPropertyChanged("ExportFileEnabled"); }
        }

        private BatchItem _SelectedBatch;
        public BatchItem SelectedBatch
        {
            get { return _SelectedBatch; }
            set
            {
                _SelectedBatch = value;
                OnPropertyChanged("SelectedBatch");
            }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public LargeBatch_TaaSJobConfiguration_PopupViewModel(ILargeBatch_TaaSJobConfiguration_PopupView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
            : base(view, container, "LargeBatch_TaaSJob Configuration", "Large Batch", "LargeBatch_TaaSJob Configuration", PopupWindowState.SizeToContent)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;

            // ExportFile starts as a new format object so the export section has something to bind
            // to even while export is off.
            ExportFile = new ExportFileFormat();
            InputFileName = "";
            ExportFileEnabled = false;
            SelectedBatch = null;
            // Batches is filled here so a later LoadXML or Settings assignment can match a saved
            // BatchDatabaseID against the list.
            LoadBatches();
        }

        private ObservableCollection<BatchItem> _Batches;

        public ObservableCollection<BatchItem> Batches
        {
            get { return _Batches; }
            set { _Batches = value; OnPropertyChanged("Batches"); }
        }

        /// <summary>
        /// An existing collection is cleared and refilled rather than replaced, so bindings keep
        /// the same instance after the first load.
        /// </summary>
        private void LoadBatches(string callerName = "")
        {
            if (Batches == null)
                Batches = new ObservableCollection<BatchItem>();

            Batches.Clear();
            IGetBatches getBatches = _Container.Resolve<IGetBatches>();
            List<BatchItem> list = new List<BatchItem>();
            list = getBatches.LoadBatches();
            // Items are added in description order, so descriptions "Payroll" and "Accounts" are
            // listed as Accounts, then Payroll.
            foreach (BatchItem batch in list.OrderBy(k => k.Description))
                Batches.Add(batch);
        }
        #endregion View Properties

        #region IServiceConfigurationScreen
        public void LoadXML(string s)
        {
            // The result goes through the _Settingz setter, which copies it into the view fields;
            // a null result leaves the fields as they are.
            _Settingz = ConfigurationSerialization<LargeBatch_TaaSJobSettings>.Deserialize(s);
        }

        public string SettingsTypeName { get => typeof(LargeBatch_TaaSJobSettings).FullName; }

        public string SavedXML
        {
            get
            {
                // Serialises a snapshot built from the current fields, so the XML includes edits
                // made in the popup.
                return ConfigurationSerialization<LargeBatch_TaaSJobSettings>.Serialize(_Settingz);
            }
        }

        public object Settings
        {
            get { return _Settingz; }
            set
            {
                // Null values and objects of any other type are ignored without error.
                if (value != null && value is LargeBatch_TaaSJobSettings)
                    _Settingz = (LargeBatch_TaaSJobSettings)value;
            }
        }

        /// <summary>
        /// Gets sets the settings of the form.
        /// Get the form fields and create a new settings object with the values.
        /// Set from the valus in the settings object.
        /// </summary>
        private LargeBatch_TaaSJobSettings _Settingz
        {
            get
            {
                // A new object is built on every read, so a settings object handed out earlier
                // does not follow later edits.
                LargeBatch_TaaSJobSettings returnValue = new LargeBatch_TaaSJobSettings();
                returnValue.InputFileName = InputFileName ?? "";
                // With export off, the stored ExportFile is null, but the view keeps its own
                // format object, so turning export back on restores the earlier directory.
                if (ExportFileEnabled)
                {
                    returnValue.ExportFile = ExportFile;
                    returnValue.ExportEnabled = true;
                }
                else
                {
                    returnValue.ExportFile = null;
                    returnValue.ExportEnabled = false;
                }
                // Null when no batch is selected.
                returnValue.BatchDatabaseID = SelectedBatch?.DatabaseID;
                return returnValue;
            }
            set
            {
                if (value != null)
                {
                    InputFileName = value.InputFileName ?? "";
                    // A missing export format is replaced with a new one, so ExportFile stays
                    // non-null.
                    ExportFile = value.ExportFile ?? new ExportFileFormat();
                    // This can only switch export on; settings with ExportEnabled false leave
                    // ExportFileEnabled at its current value.
                    if (value.ExportEnabled) ExportFileEnabled = true;
                    
                    // A saved ID with no match clears the selection through FirstOrDefault. For
                    // example, ID 7 not in the list gives a null SelectedBatch, and Validate then
                    // reports "Select Batch Type". A missing ID keeps the current selection.
                    if (Batches != null && value.BatchDatabaseID.HasValue)
                        SelectedBatch = Batches.FirstOrDefault(k => k.DatabaseID == value.BatchDatabaseID);
                }
            }
        }
        #endregion IServiceConfigurationScreen

        #region Commands
        private RelayCommand _SelectFileCommand;
        public ICommand SelectFileCommand
        {
            get
            {
                if (_SelectFileCommand == null)
                {
                    // The command is created once on first access, cached, and can always execute.
                    _SelectFileCommand = new RelayCommand(param =>
                    {
                        // The current path is passed in as the preselected name; an empty result,
                        // as on cancel, leaves InputFileName unchanged.
                        string fileName = SelectFile(InputFileName);
                        if (!String.IsNullOrEmpty(fileName)) InputFileName = fileName; 

                    }, param => true);
                }
                return _SelectFileCommand;
            }
        }

        private string SelectFile(string f)
        {
            IOpenFileDialogService svc = _Container.Resolve<IOpenFileDialogService>();
            OpenFile of = new OpenFile();
            // Each filter is a label and pattern pair separated by "|", giving four choices with
            // All files last.
            of.Filter = "Text files (*.txt)|*.txt|Excel File (*.xlsx)|*.xlsx|Comma Separated Values (*.CSV)|*.csv|All files (*.*)|*.*";
            of.Title = "Select File";
            of.MultiSelect = false;
            of.SelectedFileName = new List<string>() { f };
            svc.OpenFileDialog(ref of);

            // Returns the first selected name, or "" when nothing was selected.
            if (of.FileSelected)
            {
                foreach (string fileName in of.SelectedFileName)
                {
                    return fileName;
                }
            }
            return "";
        }

        /// <summary>
        /// Starts from the model's current directory and applies the chosen folder only if it
        /// exists on disk; otherwise Directory keeps its old value.
        /// </summary>
        private void SelectDirectory(ExportFileFormat m)
        {
            if (m == null) return;
            string fileExport = m.Directory;
            //Display Open Folder Dialog
            string tle = "Select Export Folder";
            OpenFolder sd = new OpenFolder()
            {
                Title = tle,
                CreateFolderAllowed = true,
                RootFolder = Environment.SpecialFolder.MyComputer
            };
            IOpenFolderDialogService od = _Container.Resolve<IOpenFolderDialogService>();
            od.GetSelectedFolder(ref sd);
            if (sd.FolderSelected)
            {
                fileExport = sd.SelectedFolder;
            }

            //Update Model
            if (System.IO.Directory.Exists(fileExport)) m.Directory = fileExport;
           
            // Raised even when nothing changed, so bindings on ExportFile re-read an object that
            // may have been modified in place.
            OnPropertyChanged("ExportFile");
        }

        private RelayCommand _SelectDirectoryCommand;
        public ICommand SelectDirectoryCommand
        {
            get
            {
                if (_SelectDirectoryCommand == null)
                {
                    _SelectDirectoryCommand = new RelayCommand(param =>
                    {
                        // The command parameter must be an ExportFileFormat; anything else throws.
                        if (param!= null && param is ExportFileFormat)
                        {
                            ExportFileFormat vm = (ExportFileFormat)param;
                            SelectDirectory(vm);
                        }
                        else
                        {
                            throw new Exception("Invalid param mapping.");
                        }
                    }, param => true);
                }
                return _SelectDirectoryCommand;
            }
        }
        #endregion Commands
        
        public void Validate()
        {
            var cfg = _Settingz;
            StringBuilder sb = new StringBuilder();
            // A batch with a negative DatabaseID counts as no selection, so -1 fails and 0 passes.
            bool hasBatchType = SelectedBatch != null && SelectedBatch?.DatabaseID >= 0;
            if (!hasBatchType) sb.AppendLine("Select Batch Type");
            // The file must exist on disk at the time of validation, not only have a name.
            if (string.IsNullOrEmpty(InputFileName) || !System.IO.File.Exists(InputFileName)) sb.AppendLine("Import file is missing");
            // Export rules are checked only when export is enabled, and the format's own
            // Validation text is reported as given.
            if (ExportFileEnabled && !ExportFile.Valid)
            {
                sb.AppendLine(ExportFile.Validation);
            }
            
            
            // All messages arrive one per line in a single exception; returning normally means the
            // configuration passed.
            if (sb.Length > 0) throw new Exception(sb.ToString());
        }
    }

}
