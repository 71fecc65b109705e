/*
 * Backs the Large Batch settings popup, which edits the per-machine module settings named Large
 * Batch Settings. The TaaS job also reads these settings for its export columns. On construction,
 * the stored values are loaded into bindable properties. The commands let the user pick a data
 * folder, reset two fields, cancel, or save. Save creates the data folder if needed and reloads
 * the stored settings. It copies the edited values over them, writes them back at the same level
 * for this machine, closes the popup and publishes SettingsSaved. Errors during the save are shown
 * as a message and are not thrown.
 */
using System;
using PriraVik.Client.Infrastructure;
using Microsoft.Practices.Prism.Events;
using Unity;
using System.Windows.Input;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Events;
using System.IO;
using PriraVik.Desktop.LargeBatch.Views;
using PriraVik.Desktop.LargeBatch.Services;

namespace PriraVik.Desktop.LargeBatch.ViewModels
{
    /// <summary>
    /// Values loaded from storage sit in the backing fields below until SaveCommand writes them
    /// back.
    /// </summary>
    public class SettingsPopupViewModel : PopupViewModelBase, ISettingsPopupViewModel
    {

        #region Local Variables
        
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        IUserSecurityPermissions _SecurityRegistry;
        private bool _Export;
        /// <summary>
        /// Nullable: when the thread count is empty, the stored NumberOfThreads is left unchanged
        /// on save.
        /// </summary>
        private int? _Count;
        private string _Path;
        private int _MaxJobs;

        private string _SPODPath;
        private bool _DownloadSPOD;
        private bool _DownloadDetails;
        private bool _ExportAllColumns;
        private string _CompanyID;
        private string _SAUUID;

        private RelayCommand _PathCommand;
        private RelayCommand _CancelCommand;
        private RelayCommand _SaveCommand;
        private RelayCommand _ClearCommand;
        #endregion

        #region Constructor
        /// <summary>
        /// Settings are loaded during construction, so the popup opens showing the stored values.
        /// </summary>
        public SettingsPopupViewModel(
            ISettingsPopupView view, 
            IEventAggregator eventaggregator, 
            IUnityContainer container,
            ILogger logger, 
            IUserSecurityPermissions securityRegistry)
            : base(view, container, "Large Batch Settings", "Large Batch", "LargeBatchSettings", PopupWindowState.Normal)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;

            
            LoadSettings();
        }

        #endregion

        #region Logic
        /// <summary>
        /// Maps the stored fields onto properties: NumberOfThreads to Count, DataFolder to Path,
        /// ExportMappedColumns to Export, MaxConcurrentJobs to MaxJobs, and the rest by the same
        /// name. Assigning through the properties raises a change notification for each one.
        /// </summary>
        private void LoadSettings()
        {
            SettingsImplementationLevel SettingLevel = SettingsImplementationLevel.Written;
            string Machine = System.Environment.MachineName;

            ModuleSettings settings = _Container.Resolve<ModuleSettings>("Large Batch Settings");
            settings.Load(SettingLevel, Machine);


            if (settings != null)
            {
                Count = settings.NumberOfThreads;
                Path = settings.DataFolder;
                Export = settings.ExportMappedColumns;

                SPODPath = settings.SPODPath;
                DownloadSPOD = settings.DownloadSPOD;
                DownloadDetails = settings.DownloadDetails;
                ExportAllColumns = settings.ExportAllColumns;
                MaxJobs = settings.MaxConcurrentJobs;
            }
        }

        
        
        #endregion

        #region Public Properties

        /// <summary>
        /// The notified name comes from the setter's own method name. Inside the setter that name
        /// is set_Export, and Substring(4) strips set_ to give Export, so a rename keeps the
        /// notification correct. Count and Path work the same way.
        /// </summary>
        public bool Export
        {
            get { return _Export; }
            set
            {
                _Export = value;
                OnPropertyChanged(System.Reflection.MethodInfo.GetCurrentMethod().Name.Substring(4));
            }
        }

        public int? Count
        {
            get { return _Count; }
            set
            {
                _Count = value;
                OnPropertyChanged(System.Reflection.MethodInfo.GetCurrentMethod().Name.Substring(4));
            }
        }

        public string Path
        {
            get { return _Path; }
            set
            {
                _Path = value;
                OnPropertyChanged(System.Reflection.MethodInfo.GetCurrentMethod().Name.Substring(4));
            }
        }

        /// <summary>
        /// From here on, the notified names are literals and must be changed along with any
        /// property rename.
        /// </summary>
        public int MaxJobs
        {
            get { return _MaxJobs; }
            set
            {
                _MaxJobs = value;
                OnPropertyChanged("MaxJobs");
            }
        }

        public string SPODPath
        {
            get { return _SPODPath; }
            set
            {
                _SPODPath = value;
                OnPropertyChanged("SPODPath");
            }
        }

        public bool DownloadSPOD
        {
            get { return _DownloadSPOD; }
            set
            {
                _DownloadSPOD = value;
                OnPropertyChanged("DownloadSPOD");
            }
        }

        public bool DownloadDetails
        {
            get { return _DownloadDetails; }
            set
            {
                _DownloadDetails = value;
                OnPropertyChanged("DownloadDetails");
            }
        }

        public bool ExportAllColumns
        {
            get { return _ExportAllColumns; }
            set
            {
                _ExportAllColumns = value;
                OnPropertyChanged("ExportAllColumns");
            }
        }

        public string CompanyID
        {
            get { return _CompanyID; }
            set
            {
                _CompanyID = value;
                OnPropertyChanged("CompanyID");
            }
        }

        public string SAUUID
        {
            get { return _SAUUID; }
            set
            {
                _SAUUID = value;
                OnPropertyChanged("SAUUID");
            }
        }
        #endregion

        #region RelayCommands
        /// <summary>
        /// Each command is created on first read and then reused. All of them are always enabled.
        /// </summary>
        public ICommand PathCommand
        {
            get
            {
                if (_PathCommand == null)
                {
                    _PathCommand = new RelayCommand(param => ShowFolderDialog(param), param => true);
                }
                return _PathCommand;
            }
        }



        public ICommand CancelCommand
        {
            get
            {
                if (_CancelCommand == null)
                {
                    // Cancel only closes the popup and writes nothing to the stored settings.
                    _CancelCommand = new RelayCommand(param => this.WindowState = PopupWindowState.Closed, param => true);
                }
                return _CancelCommand;
            }
        }

        public ICommand SaveCommand
        {
            get
            {
                if (_SaveCommand == null)
                {
                    _SaveCommand = new RelayCommand(param =>
                    {
                        try
                        {
                            // Runs first, so a Path the file system rejects stops the whole save
                            // before anything is written. An empty or null Path makes
                            // CreateDirectory throw.
                            if (!Directory.Exists(Path))
                                Directory.CreateDirectory(Path);

                            SettingsImplementationLevel SettingLevel = SettingsImplementationLevel.Written;
                            string Machine = System.Environment.MachineName;

                            ModuleSettings settings = _Container.Resolve<ModuleSettings>("Large Batch Settings");
                            if (settings != null)
                            {
                                // Loading before assigning means that stored fields this popup
                                // doesn't edit keep their values.
                                settings.Load(SettingLevel, Machine);

                                if (Count.HasValue)
                                    settings.NumberOfThreads = Count.Value;
                                settings.DataFolder = Path;
                                settings.ExportMappedColumns = Export;

                                settings.SPODPath = SPODPath;
                                settings.DownloadSPOD = DownloadSPOD;
                                settings.DownloadDetails = DownloadDetails;
                                settings.ExportAllColumns = ExportAllColumns;
                                settings.MaxConcurrentJobs = MaxJobs;

                                // Written back at the same level and for the same machine it was
                                // loaded from.
                                settings.Save(SettingLevel, Machine);
                            }

                            // Reached only when nothing above threw, so a failed save leaves the
                            // popup open. Listeners receive SettingsSaved with LGBATCH after the
                            // popup closes.
                            WindowState = PopupWindowState.Closed;

                            _EventAggregator.GetEvent<SettingsSaved>().Publish("LGBATCH");
                        }
                        catch (Exception ex)
                        {
                            // The exception message is shown through DisplayMessageEvent with the
                            // title Error, and nothing is rethrown.
                            PriraVik.Client.Infrastructure.Message m = new Message { Title = "Error", MessageContents = ex.Message };
                            _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(m);
                        }
                    }
                        , param => true);
                }
                return _SaveCommand;
            }
        }

        public ICommand ClearCommand
        {
            get
            {
                if (_ClearCommand == null)
                {
                    _ClearCommand = new RelayCommand(param =>
                    {
                        // Reset changes only the thread count and the data folder, and nothing is
                        // stored until Save. The folder is PriraVikLargeBatch under the user's
                        // Personal folder, with a trailing backslash.
                        Count = 5;
                        Path = System.Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\PriraVikLargeBatch\\";
                    }
                        , param => true);
                }
                return _ClearCommand;
            }
        }
        #endregion

        #region private helpers
        /// <summary>
        /// Opens the folder picker through the container's dialog service, starting at My Computer
        /// and allowing new folders. Path changes only when a folder was actually chosen, so
        /// cancelling keeps the current value.
        /// </summary>
        private void ShowFolderDialog(object param)
        {
            string CurrPath = Path;
            string Title = "Select Folder";
            OpenFolder CurrFolder = new OpenFolder
                                       {
                                           Title = Title,
                                           CreateFolderAllowed = true,
                                           RootFolder = Environment.SpecialFolder.MyComputer
                                       };

            IOpenFolderDialogService service = _Container.Resolve<IOpenFolderDialogService>();
            service.GetSelectedFolder(ref CurrFolder);

            if (CurrFolder.FolderSelected)
            {
                Path = CurrFolder.SelectedFolder;
            }
        }
        #endregion
    }
}
